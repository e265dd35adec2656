/*
 * Reward kinds for an ad, held by the request and reward type properties of IAdService and
 * IAdServiceInternal.
 */
namespace Assets.Scripts.Service.Ad.Interfaces
{
	public enum AdRewardType
	{
		None,
		CheckPoint,
		ExtraTime,
        Coin
	}
}
