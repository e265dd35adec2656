/*
 * Asks the player to confirm quitting by filling the shared screen model with a localized quit
 * prompt and opening the confirm panel. Only the confirm callback actually quits.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using SmartLocalization;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Base
{
    public class QuitCommand : EventCommand
    {
        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            // Without an injected screen model nothing is shown and the application keeps running.
            if (screenModel != null)
            {
                screenModel.PanelName = PanelName.QuitAppInfo;
                // Earlier callbacks are cleared before OnConfirm is attached, so a handler left by
                // a previous panel cannot fire along with the quit.
                screenModel.ClearCallbacks();
                screenModel.OnConfirm = onConfirmCallback; 
                screenModel.Icon = "errorIcon";
                screenModel.Title = LanguageManager.Instance.GetTextValue("QuitGame");
                screenModel.Description = LanguageManager.Instance.GetTextValue("Sure");
                screenModel.ButtonLabel = LanguageManager.Instance.GetTextValue("ConfirmButton");
                screenModel.CancelButtonLabel = LanguageManager.Instance.GetTextValue("CancelButton");
                dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.ConfirmPanel);
            }
        }
        private void onConfirmCallback()
        {
            // Application.Quit is ignored when running inside the Unity editor.
            Application.Quit();
        }
    }
}
