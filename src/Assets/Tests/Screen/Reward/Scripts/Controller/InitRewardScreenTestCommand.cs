/*
 * Shows the reward panel in a test scene. After requesting the loading screen, it sets the shared
 * screen model's description to "150" and a confirm callback that only logs. It then requests the
 * reward panel.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using UnityEngine;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Reward.Scripts.Controller
{
    public class InitRewardScreenTestCommand : EventCommand
    {
        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            // These model values are written before the reward panel is requested.
            screenModel.Description = "150";
            screenModel.OnConfirm = delegate { Debug.Log("ok"); };
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.RewardPanel);
        }
    }
}
