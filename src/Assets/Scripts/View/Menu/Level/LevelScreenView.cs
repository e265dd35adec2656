/*
 * Shows the details of the selected level (name, best time, the player's time and three coin
 * counts) and turns its buttons and the Escape key into events for its mediator. Setting YourTime
 * also makes that row visible, while Hide removes it.
 */
using System;
using SmartLocalization;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu.Level
{
    public class LevelScreenView : EventView
    {
        private TimeSpan _timespan;
        public Text LevelLabel;
        public Text BestTimeLabel;
        public Text YourTimeLabel;
        public Text CoinCountLabel, BonusCountLabel, SuccessCountLabel;

        public float BestTime
        {
            set
            {
                BestTimeLabel.text = ToTime(value);
            }
        }

        private string ToTime(float value)
        {
            _timespan = TimeSpan.FromSeconds(value);
            // Formats as minutes:seconds.milliseconds; for example, 75.5 s gives 01:15.500. Whole
            // hours are not part of the text.
            return string.Format("{0:D2}:{1:D2}.{2:D3}", _timespan.Minutes, _timespan.Seconds, _timespan.Milliseconds);
        }

        public float YourTime
        {
            set
            {
                Show();
                YourTimeLabel.text = ToTime(value);
            }
        }

        public int Level
        {
            set
            {
                // Prefixes the number with the localized text for the key Level from the active
                // language.
                LevelLabel.text = LanguageManager.Instance.GetTextValue("Level") + " " + value;
            }
        }

        public void OnGarageClick()
        {
            dispatcher.Dispatch(LevelScreenEvent.Garage);
        }

        public void OnNextClick()
        {
            dispatcher.Dispatch(GarageScreenEvent.Next);
        }

        public void OnSettingsClick()
        {
            dispatcher.Dispatch(GarageScreenEvent.Settings);
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape behaves like the garage button.
                dispatcher.Dispatch(LevelScreenEvent.Garage);
            }
        }

        public void Hide()
        {
            // Hides the label's parent object, so the whole row disappears and not just the text.
            YourTimeLabel.transform.parent.gameObject.SetActive(false);
        }

        public void Show()
        {
            YourTimeLabel.transform.parent.gameObject.SetActive(true);
        }
    }
}
