/*
 * Public parameterless callback signature for interstitial ad bridge events.
 */
namespace AudienceNetwork
{
    public delegate void FBInterstitialAdBridgeCallback();
}
