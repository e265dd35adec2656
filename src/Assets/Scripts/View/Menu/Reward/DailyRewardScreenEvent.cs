/*
 * Daily reward screen events: Like, Follow and Download actions, reward claim, time ready, and
 * close.
 */
namespace Assets.Scripts.View.Menu.Reward
{
    public enum DailyRewardScreenEvent
    {
        Like,
        Follow,
        Download,
        GetReward,
        TimeReady,
        Close
    }
}
