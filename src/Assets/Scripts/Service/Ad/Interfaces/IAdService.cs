/*
 * Public ad contract with separate count, duration and write-only zone id settings for rewarded
 * and interstitial ads, availability checks for each, show calls that take an AdShowType, request
 * and reward type values, Init and FlushCallbacks.
 */
using Assets.Scripts.Service.Ad.Enums;

namespace Assets.Scripts.Service.Ad.Interfaces
{
	public interface IAdService
	{
        bool ShowRewardBasedVideo(AdShowType type);
        int RewardedDuration { get; set; }
        int RewardedCount { get; set; }
        string RewardedZoneId { set; }
        AdRewardType RequestType { get; set; }
        AdRewardType RewardType { get; set; }
        bool IsInterstitialAdAvailable();
        bool IsRewardedAdAvailable();

        bool ShowInterstitial(AdShowType type);
        int InterstitialCount { get; set; }
        int InterstitialDuration { get; set; }
        string InterstitialZoneId { set; }

        void Init();
		void FlushCallbacks();
	}
}
