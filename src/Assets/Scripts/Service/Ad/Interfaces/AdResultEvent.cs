/*
 * Result of a rewarded ad for each reward kind, watched or skipped, or None.
 */
namespace Assets.Scripts.Service.Ad.Interfaces
{
	public enum AdResultEvent
	{
		CheckPointSkipped,
		CheckPointWatched,
		ExtraTimeSkipped,
		ExtraTimeWatched,
        CoinSkipped,
        CoinWatched,
        None
	}
}
