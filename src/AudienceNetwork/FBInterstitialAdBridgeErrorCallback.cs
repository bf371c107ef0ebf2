/*
 * Public interstitial bridge callback that receives an error string.
 */
namespace AudienceNetwork
{
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
}
