/*
 * Callback type with no parameters for interstitial ad bridge events.
 */
namespace AudienceNetwork
{
    public delegate void FBInterstitialAdBridgeCallback();
}
