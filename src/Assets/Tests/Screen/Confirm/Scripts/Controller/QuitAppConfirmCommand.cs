/*
 * Shows a quit confirmation. It requests the loading screen, fills the screen model with the
 * QuitGame title, the shared "Sure" description, the confirm and cancel labels and two callbacks,
 * and then requests the confirm panel.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using SmartLocalization;
using Assets.Scripts.Enum;
using UnityEngine;

namespace Assets.Tests.Screen.Confirm.Scripts.Controller {
    public class QuitAppConfirmCommand : EventCommand {
        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        public override void Execute() {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            screenModel.Title = LanguageManager.Instance.GetTextValue("QuitGame");
            // The description key "Sure" is the same one the car purchase sample uses.
            screenModel.Description = LanguageManager.Instance.GetTextValue("Sure");
            screenModel.ButtonLabel = LanguageManager.Instance.GetTextValue("ConfirmButton");
            screenModel.CancelButtonLabel = LanguageManager.Instance.GetTextValue("CancelButton");
            // Both callbacks only write a line to the log; nothing here ends the application.
            screenModel.OnConfirm = delegate {
                Debug.Log("Buy.");
            };
            screenModel.OnCancel = delegate {
                Debug.Log("Cancel.");
            };
            
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.ConfirmPanel);
        }
    }
}
