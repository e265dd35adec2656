/*
 * Container for the reward table: the daily reward list plus single like, follow and download
 * rewards, filled by RewardModel.LoadData.
 */
using Assets.Scripts.Service;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Model.Reward
{
    [Serializable]
    public class RewardData
    {
        public RewardData()
        {
        }

        public List<RewardVo> List { get; set; }

        public RewardVo LikeReward { get; set; }
        public RewardVo FollowReward { get; set; }
        public RewardVo DownloadReward { get; set; }
    }
}
