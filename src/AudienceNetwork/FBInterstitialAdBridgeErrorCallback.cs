/*
 * Callback type for interstitial ad bridge errors; it receives the error message as a string.
 */
namespace AudienceNetwork
{
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
}
