/*
 * Callback type with no parameters for rewarded video ad bridge events.
 */
namespace AudienceNetwork
{
    public delegate void FBRewardedVideoAdBridgeCallback();
}
