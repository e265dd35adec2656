/*
 * Runs startup once saved data is available. It records the first-login day or logs the days since
 * it, and creates the ad service. It copies the back end's PlayerModel into the injected player
 * model and links the reward data. It then applies language, quality, current level and selected
 * vehicle from that data. It finishes by dispatching reverse-camera setup, Inited, car loading and
 * garage loading, in that order.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Service.BackEnd;
using SmartLocalization;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using System;
using System.Collections.Generic;
using System.Globalization;
using NordeTia;
using UnityEngine;

namespace Assets.Scripts.Controller.Init
{
    public class InitMainCommand : EventCommand
    {

        [Inject]
        public ISceneModel sceneModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IRewardModel rewardModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IBackEndService backEndService { get; set; }

        [Inject]
        public IApplicationLogger applicationLogger { get; set; }

        public override void Execute()
        {
            // Only the date part is kept, so the retention difference counts whole calendar days:
            // a first login three days ago gives 3.
            DateTime _currentTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            if (PlayerPrefs.HasKey("FirstLogin"))
            {
                // Kept as yyyy-MM-dd; an older save keeps the device culture's short date.
                DateTime _firstLogin;
                if (!DateTime.TryParseExact(PlayerPrefs.GetString("FirstLogin"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _firstLogin))
                {
                    // This fallback parses with the current culture and throws if the stored text
                    // fits neither format.
                    _firstLogin = DateTime.Parse(PlayerPrefs.GetString("FirstLogin"));
                }
                int _diff = (_currentTime - _firstLogin).Days;
                applicationLogger.RetentionConversion(_diff);
            }
            else
            {
                // The day is stored in the invariant yyyy-MM-dd form so the exact parse above
                // reads it back whatever the device culture.
                PlayerPrefs.SetString("FirstLogin", _currentTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            }

            Ads.instance = new AdService(GameObject.Find("ScreenContainer"));


            dispatcher.Dispatch(GameEvent.CheckCamera);

            // The loaded save replaces player fields one by one; a null inventory or null reward
            // data falls back to a fresh instance, and other fields are copied as loaded.
            PlayerModel _data = backEndService.GetData<PlayerModel>();

            playerModel.LastLevelIndex = _data.LastLevelIndex;
            playerModel.NextLevelIndex = _data.NextLevelIndex;
            playerModel.Coin = _data.Coin;
            playerModel.LastPlayedLevel = _data.LastPlayedLevel;
            playerModel.Results = _data.Results;
            playerModel.Settings = _data.Settings;
            playerModel.VehicleMap = _data.VehicleMap;
            playerModel.SelectedCarId = _data.SelectedCarId;
            playerModel.Inventory = _data.Inventory ?? new Inventory();
            playerModel.Settings.IsReverseCameraOn = false; // Always set default false;
            playerModel.NeverShowRate = _data.NeverShowRate;

            // The player model and the reward model end up sharing one RewardUserData instance
            // before the session is recorded.
            rewardModel.UserData = _data.RewardData ?? new RewardUserData();

            playerModel.RewardData = rewardModel.UserData;
            rewardModel.RecordSession();

            Config.GameConfig.LoadDefaultValues();

            // The language stays as it is when no supported language code matches the saved one.
            List<SmartCultureInfo> _supportedLanguages = LanguageManager.Instance.GetSupportedLanguages();
            foreach (SmartCultureInfo item in _supportedLanguages)
            {
                if (item.languageCode == playerModel.Settings.Language)
                {
                    LanguageManager.Instance.ChangeLanguage(item);
                    break;
                }
            }
            QualitySettings.SetQualityLevel(playerModel.Settings.Quality, true);

            // A NextLevelIndex of 0 falls back to LastLevelIndex as the current level.
            if (playerModel.NextLevelIndex == 0)
            {
                levelModel.CurrentLevelIndex = playerModel.LastLevelIndex;
            }
            else
            {
                levelModel.CurrentLevelIndex = playerModel.NextLevelIndex;
            }

            vehicleModel.SetById(playerModel.SelectedCarId);

            vehicleModel.CameraMode = playerModel.Settings.CameraMode;
            vehicleModel.IsReverseCameraOn = playerModel.Settings.IsReverseCameraOn;
            // The reverse-camera flag was forced to false above, so SetReverseCamera applies that
            // false value here.
            dispatcher.Dispatch(GameEvent.SetReverseCamera);
            dispatcher.Dispatch(GameEvent.Inited);
            dispatcher.Dispatch(GameEvent.LoadAllCars);
            dispatcher.Dispatch(GameEvent.LoadGarage);
        }
    }
}
