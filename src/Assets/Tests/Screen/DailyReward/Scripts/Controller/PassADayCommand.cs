using System;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Reward;
using strange.extensions.command.impl;
using Event = Assets.Scripts.Event;

namespace Assets.Tests.Screen.DailyReward.Scripts.Controller
{
    public class PassADayCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IRewardModel rewardModel { get; set; }


        public override void Execute()
        {
            // A day passes: the last claim is a day older and the wait for the next reward is over.
            rewardModel.UserData.LastSessionTime -= 86400;
            rewardModel.UserData.NextRewardTime = DateTime.UtcNow;
            // Reading the remaining time brings the model's ready flag up to date before the day buttons read it.
            _ = rewardModel.RemainingTime;

            dispatcher.Dispatch(Event.ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            dispatcher.Dispatch(Event.ScreenEvent.ChangeScreen, GameElement.DailyRewardScreen);
        }

        public int GetTime()
        {
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (int)(DateTime.UtcNow - dt).TotalSeconds;
        }
    }
}
