/*
 * Internal ad view callback taking a uniqueId and an error string.
 */
namespace AudienceNetwork
{
    internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
}
