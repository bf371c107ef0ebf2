/*
 * Internal interstitial bridge callback taking only a uniqueId integer.
 */
namespace AudienceNetwork
{
    internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
}
