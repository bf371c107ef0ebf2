/*
 * Internal native ad callback taking a uniqueId and an error string.
 */
namespace AudienceNetwork
{
    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
}
