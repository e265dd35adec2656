/*
 * Keeps the language selector in step with the supported language list. On registration it finds
 * the player's stored language code in that list and shows its native name, falling back to the
 * first entry. Each view click moves the index back or forward with wrap-around and logs the
 * change against the game state. It then updates the label, the stored setting and the active
 * language, in that order.
 */
using System.Collections.Generic;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using SmartLocalization;

namespace Assets.Scripts.View.Base
{
    public class LanguageSelectorMediator : EventMediator
    {
        [Inject]
        public LanguageSelectorView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IApplicationLogger applicationLogger { get; set; }

        /// <summary>
        /// Fetched on registration and cleared on removal; currentLanguageIndex indexes into this
        /// list.
        /// </summary>
        private List<SmartCultureInfo> availableLanguages;
        private int currentLanguageIndex;

        public override void OnRegister()
        {
            view.dispatcher.AddListener(LanguageSelectorEvent.Update, OnLanguage);

            availableLanguages = LanguageManager.Instance.GetSupportedLanguages();
            currentLanguageIndex = 0;
            // Linear search: the index stops at the first matching code, or ends at Count when no
            // code matches.
            foreach (SmartCultureInfo ci in availableLanguages)
            {
                if (ci.languageCode == playerModel.Settings.Language)
                    break;

                currentLanguageIndex++;
            }
            // An unknown or unset stored code therefore shows the first language. With three
            // languages and no match, the loop leaves 3, which is reset to 0.
            if (currentLanguageIndex >= availableLanguages.Count)
            {
                currentLanguageIndex = 0;
            }
            view.Language = availableLanguages[currentLanguageIndex].nativeName;
        }

        private void OnLanguage(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

            // Payload 0 steps back and 1 steps forward. Any other value leaves the index unchanged
            // but still logs and reapplies the current language.
            if ((int)payload.data == 0)
            {
                currentLanguageIndex--;
                if (currentLanguageIndex < 0)
                {
                    // With three languages, stepping back from 0 wraps to 2.
                    currentLanguageIndex = availableLanguages.Count - 1;
                }
            }
            else if ((int)payload.data == 1)
            {
                currentLanguageIndex++;
                if (currentLanguageIndex > availableLanguages.Count - 1)
                {
                    currentLanguageIndex = 0;
                }
            }
            // Pause and Playing count as in-game; every other state is logged as a main-menu
            // change. The logger receives the list index, not the language code.
            if (gameModel.State == Assets.Scripts.Enum.GameState.Pause || gameModel.State == Assets.Scripts.Enum.GameState.Playing)
            {
                applicationLogger.LanguageSettingsChangedInGame(currentLanguageIndex);
            }
            else
            {
                applicationLogger.LanguageSettingsChangedMainMenu(currentLanguageIndex);
            }
            view.Language = availableLanguages[currentLanguageIndex].nativeName;
            playerModel.Settings.Language = availableLanguages[currentLanguageIndex].languageCode;
            // The active language is switched last, after the label and the stored setting are
            // updated.
            LanguageManager.Instance.ChangeLanguage(availableLanguages[currentLanguageIndex]);
        }

        public override void OnRemove()
        {
            availableLanguages = null;

            view.dispatcher.RemoveListener(LanguageSelectorEvent.Update, OnLanguage);
        }
    }
}
