/*
 * Shows a sample alert. It requests the loading screen, then fills the screen model with localized
 * title, description and button text plus a confirm action, and finally requests the alert panel.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using SmartLocalization;
using UnityEngine;

namespace Assets.Tests.Screen.Alert.Scripts.Controller {
    public class InitAlertScreenTestCommand : EventCommand {
        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute() {
            // The model is written between the two screen changes, so every field already holds
            // this alert's text when AlertPanel is requested.
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            
            screenModel.Title = LanguageManager.Instance.GetTextValue("TryLaterTitle");
            screenModel.Description = LanguageManager.Instance.GetTextValue("TryLaterDescription");
            screenModel.ButtonLabel = LanguageManager.Instance.GetTextValue("ConfirmButton");
            // The confirm action only writes a line to the log.
            screenModel.OnConfirm = delegate {
                Debug.Log("Ok.");
            };
            
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.AlertPanel);
        }
    }
}
