/*
 * Public parameterless callback signature for native ad bridge events.
 */
namespace AudienceNetwork
{
    public delegate void FBNativeAdBridgeCallback();
}
