/*
 * Callback type for ad view bridge errors; it receives the error message as a string.
 */
namespace AudienceNetwork
{
    public delegate void FBAdViewBridgeErrorCallback(string error);
}
