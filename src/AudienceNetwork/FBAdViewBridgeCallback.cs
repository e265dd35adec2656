/*
 * Callback type with no parameters for ad view bridge events.
 */
namespace AudienceNetwork
{
    public delegate void FBAdViewBridgeCallback();
}
