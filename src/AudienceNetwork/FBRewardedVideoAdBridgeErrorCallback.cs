/*
 * Callback type for rewarded video ad bridge errors; it receives the error message as a string.
 */
namespace AudienceNetwork
{
    public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
}
