/*
 * Public parameterless callback signature for ad view bridge events.
 */
namespace AudienceNetwork
{
    public delegate void FBAdViewBridgeCallback();
}
