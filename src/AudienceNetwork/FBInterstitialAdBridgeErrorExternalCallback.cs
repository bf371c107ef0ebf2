/*
 * Internal interstitial callback taking a uniqueId and an error string.
 */
namespace AudienceNetwork
{
    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
}
