/*
 * Internal native ad bridge callback taking only a uniqueId integer.
 */
namespace AudienceNetwork
{
    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
}
