/*
 * Public ad view bridge callback that receives an error string.
 */
namespace AudienceNetwork
{
    public delegate void FBAdViewBridgeErrorCallback(string error);
}
