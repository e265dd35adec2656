/*
 * Ad events: an ad opening, an ad closing, or a request to show a rewarded ad.
 */
namespace Assets.Scripts.Service.Ad.Enums
{
	public enum AdEvent
	{
		AdClosed,
		AdOpening,
        ShowRewardedAd,
	}
}
