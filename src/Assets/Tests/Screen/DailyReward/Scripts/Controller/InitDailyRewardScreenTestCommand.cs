/*
 * Prepares the reward model when the daily reward test scene starts, without changing screens. It
 * checks the network, then calls LoadData, Reset and RecordSession on the reward model in that
 * order.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Service.NetConnection;
using strange.extensions.command.impl;
using System;

namespace Assets.Tests.Screen.DailyReward.Scripts.Controller
{
    public class InitDailyRewardScreenTestCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IRewardModel rewardModel { get; set; }

        [Inject]
        public INetConnectionService ncService { get; set; }

        public override void Execute()
        {
            ncService.Check();

            // LoadData runs before Reset and RecordSession, so those two calls act on the loaded
            // model.
            rewardModel.LoadData();
            rewardModel.Reset();
            rewardModel.RecordSession();
        }

        /// <summary>
        /// Returns whole seconds since 1970-01-01 UTC. For example, at 00:01:40 UTC on that day it
        /// returns 100.
        /// </summary>
        public int GetTime()
        {
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (int)(DateTime.UtcNow - dt).TotalSeconds;
        }
    }
}
