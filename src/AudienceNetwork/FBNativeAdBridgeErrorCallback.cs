/*
 * Callback type for native ad bridge errors; it receives the error message as a string.
 */
namespace AudienceNetwork
{
    public delegate void FBNativeAdBridgeErrorCallback(string error);
}
