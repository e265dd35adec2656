/*
 * Callback type with no parameters for native ad bridge events.
 */
namespace AudienceNetwork
{
    public delegate void FBNativeAdBridgeCallback();
}
