/*
 * Shows the loading screen, then installs a confirm handler on the screen model that only logs,
 * and switches to the watch-ad panel.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Tests.Screen.WatchAd.Scripts.Controller
{
    public class InitWatchAdScreenTestCommand : EventCommand
    {
        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            // Callbacks are cleared and OnConfirm is set before the WatchAdPanel dispatch, so the
            // panel opens with this handler already in place.
            screenModel.ClearCallbacks();
            screenModel.OnConfirm = OnConfirm;
            
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.WatchAdPanel);
        }

        private void OnConfirm()
        {
            Debug.Log("show rewarded ad");
        }
    }
}
