/*
 * Internal ad view bridge callback taking only a uniqueId integer.
 */
namespace AudienceNetwork
{
    internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
}
