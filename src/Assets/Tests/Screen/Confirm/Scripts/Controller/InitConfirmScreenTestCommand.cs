/*
 * Shows a tire upgrade confirmation with random numbers. It requests the loading screen, then
 * builds the title and description from localized format strings using a random level and price.
 * It sets button labels and logging callbacks, and then requests the confirm panel. Each run can
 * show different numbers.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using SmartLocalization;
using UnityEngine;

namespace Assets.Tests.Screen.Confirm.Scripts.Controller {
    public class InitConfirmScreenTestCommand : EventCommand {
        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute() {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            // The int overload of Random.Range excludes its upper bound, so level is 1, 2 or 3 and
            // the price below is 20 to 1999.
            int level = Random.Range(1, 4);
            // The localized text is a format string. UpgradeType.Tires prints as its enum name.
            // For example, with level 2 and price 750 the description receives Tires, 2 and 750
            // for {0}, {1} and {2}.
            screenModel.Title = string.Format(
                LanguageManager.Instance.GetTextValue("UpgradeBuyTitle"), UpgradeType.Tires, level);
            screenModel.Description = string.Format(
                LanguageManager.Instance.GetTextValue("UpgradeBuyDescription"), 
                UpgradeType.Tires, level, Random.Range(20, 2000));
            screenModel.ButtonLabel = LanguageManager.Instance.GetTextValue("ConfirmButton");
            screenModel.CancelButtonLabel = LanguageManager.Instance.GetTextValue("CancelButton");
            // Both callbacks only write a line to the log.
            screenModel.OnConfirm = delegate {
                Debug.Log("Buy.");
            };
            screenModel.OnCancel = delegate {
                Debug.Log("Cancel.");
            };
            
            // All fields are set before this dispatch, so the panel is requested only after the
            // model holds the upgrade texts.
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.ConfirmPanel);
        }
    }
}
