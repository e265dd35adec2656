using Assets.Scripts.Service.Ad.Enums;
using Assets.Scripts.Service.Ad.Interfaces;

namespace Assets.Scripts.Core.Testing
{
    public class TestAdService : IAdService
    {
        public bool ShowRewardBasedVideo(AdShowType type)
        {
            // Reports that nothing was shown, even though IsRewardedAdAvailable says an ad is
            // ready.
            return false;
        }

        public int RewardedDuration { get; set; }
        public int RewardedCount { get; set; }
        public string RewardedZoneId { get; set; }
        public AdRewardType RequestType { get; set; }
        public AdRewardType RewardType { get; set; }

        public bool ShowInterstitial(AdShowType type)
        {
            return false;
        }

        public int InterstitialCount { get; set; }
        public int InterstitialDuration { get; set; }
        public string InterstitialZoneId { get; set; }

        public void Init()
        {
        }

        public void FlushCallbacks()
        {
        }

        public bool IsInterstitialAdAvailable()
        {
            return true;
        }

        public bool IsRewardedAdAvailable()
        {
            return true;
        }
    }
}
