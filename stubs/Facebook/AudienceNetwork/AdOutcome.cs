/*
 * Stand-in for Facebook's Audience Network: what the user (or the network) does with the next ads,
 * set by a host or a test through InterstitialAd.Outcome and RewardedVideoAd.Outcome.
 */
namespace AudienceNetwork
{
    public enum AdOutcome
    {
        /// <summary>Ads load; a shown ad is watched to the end, then closed.</summary>
        Watched,
        /// <summary>Ads load; a shown ad is closed early (a rewarded video earns nothing).</summary>
        Closed,
        /// <summary>No ad is to be had: every load fails.</summary>
        FailedToLoad
    }
}
