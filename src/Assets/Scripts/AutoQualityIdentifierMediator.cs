/*
 * Runs a frame-rate test to pick graphics quality 0, 1 or 2. The test starts when the view asks,
 * or when a level starts with no saved "QualityIdentifier" preference. An alert with a loading
 * indicator opens, quality drops to 0 and the view begins sampling. The view then reports one
 * average per level in order. On the level 2 report this picks the highest level whose average
 * clears its threshold, saves and applies it, and closes the alert.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using UnityEngine;
using Assets.Scripts.View.Base;

namespace Assets.Scripts
{
    public class AutoQualityIdentifierMediator : EventMediator<AutoQualityIdentifierView>
    {
        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        /// <summary>
        /// These hold the average frames per second measured at each level; each stays 0 until its
        /// report arrives.
        /// </summary>
        float AverageFPSOnLow = 0;
        float AverageFPSOnMedium = 0;
        float AverageFPSOnHigh = 0;

        /// <summary>
        /// This is set once level 2 has been reported, and nothing here resets it.
        /// </summary>
        bool mIsIdentified = false;

        public override void OnRegister()
        {
            view.dispatcher.AddListener(AutoQualityIdentifierEvents.IdentifiyQualityLevel, OnIdentifyQuality);
            view.dispatcher.AddListener(AutoQualityIdentifierEvents.QualityLevelChanged, OnQualityLevelChanged);
            dispatcher.AddListener(GameEvent.StartLevel, OnLevelStart);
        }

        void OnQualityLevelChanged(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload) {
            QualityData data = (QualityData)payload.data;
            switch (data.QualityLevel)
            {
                case 0:
                    // This is the mean of the per-frame FPS samples: a sum of 900 over 30 samples
                    // gives 30.
                    AverageFPSOnLow = (data.SampleSum / data.SampleCount);
                    Debug.Log("AverageFPSOnLow = " + AverageFPSOnLow);
                    break;
                case 1:
                    AverageFPSOnMedium = (data.SampleSum / data.SampleCount);
                    Debug.Log("AverageFPSOnMedium = " + AverageFPSOnMedium);
                    break;
                case 2:
                    AverageFPSOnHigh = (data.SampleSum / data.SampleCount);
                    Debug.Log("AverageFPSOnHigh = " + AverageFPSOnHigh);

                    // Level 2 is the last level sampled, so sampling stops here.
                    view.IsSampling = false;
                    mIsIdentified = true;
                    break;
                default:
                    break;
            }

            if (mIsIdentified)
            {
                // Above 18 FPS on high picks high, else above 15 on medium picks medium, else low.
                // For example, 17 on high and 20 on medium picks medium.
                if (AverageFPSOnHigh > 18f)
                {
                    // Saving this key stops OnLevelStart from starting the test again.
                    PlayerPrefs.SetInt("QualityIdentifier", 2);
                    playerModel.Settings.Quality = 2;
                    QualitySettings.SetQualityLevel(playerModel.Settings.Quality, true);

                    // These calls tell quality selector listeners the new level and close the
                    // alert opened in OnIdentifyQuality.
                    dispatcher.Dispatch(QualitySelectorEvent.Update, playerModel.Settings.Quality);
                    dispatcher.Dispatch(View.Panel.AlertPanelEvent.Close);
                }    
                else if (AverageFPSOnMedium > 15f)
                {
                    PlayerPrefs.SetInt("QualityIdentifier", 1);
                    playerModel.Settings.Quality = 1;
                    QualitySettings.SetQualityLevel(playerModel.Settings.Quality, true);

                    dispatcher.Dispatch(QualitySelectorEvent.Update, playerModel.Settings.Quality);
                    dispatcher.Dispatch(View.Panel.AlertPanelEvent.Close);
                }
                else
                {
                    PlayerPrefs.SetInt("QualityIdentifier", 0);
                    playerModel.Settings.Quality = 0;
                    QualitySettings.SetQualityLevel(playerModel.Settings.Quality, true);

                    dispatcher.Dispatch(QualitySelectorEvent.Update, playerModel.Settings.Quality);
                    dispatcher.Dispatch(View.Panel.AlertPanelEvent.Close);
                }
            }
        }

        void OnLevelStart(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload) {
            // The test runs on each level start until a result has been saved.
            if (!PlayerPrefs.HasKey("QualityIdentifier"))
            {
                OnIdentifyQuality();
            }
        }

        void OnIdentifyQuality()
        {
            // Panel content goes into the screen model before OpenPanel is dispatched, with the
            // texts taken from localization keys.
            screenModel.PanelName = PanelName.IdentifyQuality;
            screenModel.Icon = "infoIcon";
            screenModel.Title = SmartLocalization.LanguageManager.Instance.GetTextValue("IdentifyQualityTitle");
            screenModel.Description = SmartLocalization.LanguageManager.Instance.GetTextValue("IdentifyQualityDescription");
            screenModel.ButtonLabel = SmartLocalization.LanguageManager.Instance.GetTextValue("ConfirmButton");
            screenModel.ClearCallbacks();

            dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.AlertPanel);

            // Sampling starts at level 0 because the view counts levels up from zero after Reset.
            playerModel.Settings.Quality = 0;
            QualitySettings.SetQualityLevel(playerModel.Settings.Quality, true);
            dispatcher.Dispatch(QualitySelectorEvent.Update, playerModel.Settings.Quality);

            dispatcher.Dispatch(View.Panel.AlertPanelEvent.EnableLoadingIndicator);

            // Reset turns sampling off, so IsSampling must be set after it.
            view.Reset();
            view.IsSampling = true;
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(AutoQualityIdentifierEvents.IdentifiyQualityLevel, OnIdentifyQuality);
            view.dispatcher.RemoveListener(AutoQualityIdentifierEvents.QualityLevelChanged, OnQualityLevelChanged);
            dispatcher.RemoveListener(GameEvent.StartLevel, OnLevelStart);
        }
    }
}
