/*
 * A daily reward button has a single event, GetReward.
 */
namespace Assets.Scripts.View.Menu.Reward
{
    public enum DailyRewardButtonEvent
    {
        GetReward,
    }
}
