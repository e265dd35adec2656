/*
 * Starts data loading behind the loading screen: it loads vehicle, level and reward data, checks
 * the connection, then initialises the Facebook SDK. The command stays retained until the SDK is
 * ready. It is released directly when the SDK was already initialised, and from InitCallback
 * otherwise.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service.NetConnection;
using Facebook.Unity;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace Assets.Scripts.Controller.Load
{
    public class LoadDataCommand : EventCommand
    {

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IRewardModel rewardModel { get; set; }

        [Inject]
        public INetConnectionService netConnectionService { get; set; }

        public override void Execute()
        {
            Retain();
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            vehicleModel.LoadData("CarData");
            netConnectionService.Check();
            // BundleVersion is the second dot-separated part of the app version, so "1.7.3" gives
            // 7; the version needs at least two parts, with a number in the second.
            Config.GameConfig.BundleVersion = int.Parse(Application.version.Split('.')[1]);

            levelModel.LoadData();
            rewardModel.LoadData();

            if (!FB.IsInitialized)
            {
                // Initialize the Facebook SDK
                FB.Init(InitCallback, null);
            }
            else
            {
                // Already initialized, signal an app activation App Event
                FB.ActivateApp();
                Release();
            }
        }

        /// <summary>
        /// FB
        /// </summary>
        private void InitCallback()
        {
            // FB.Init calls this when it finishes; Release runs whether or not initialisation
            // succeeded, so the command is released either way.
            if (FB.IsInitialized)
            {
                UnityEngine.Debug.Log("Facebook Initialized...");
                // Signal an app activation App Event
                FB.ActivateApp();
            }
            else
            {
                UnityEngine.Debug.Log("Failed to Initialize the Facebook SDK");
            }
            Release();
        }
    }
}
