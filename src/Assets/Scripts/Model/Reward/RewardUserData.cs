/*
 * Per-player reward state: streak count, last claim in epoch seconds, next claim time in UTC, and
 * three boolean reward states.
 */
using System;

namespace Assets.Scripts.Model.Reward
{
    [Serializable]
    public class RewardUserData
    {
        public int LastSessionTime { get;set; }
        public int SuccessiveSessionCount { set; get; }

        public bool LikeRewardState { set; get; }
        public bool FollowRewardState { set; get; }
        public bool DownloadRewardState { set; get; }

        public DateTime NextRewardTime { get; set; }
    }
}
