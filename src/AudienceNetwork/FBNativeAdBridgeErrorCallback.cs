/*
 * Public native ad bridge callback that receives an error string.
 */
namespace AudienceNetwork
{
    public delegate void FBNativeAdBridgeErrorCallback(string error);
}
