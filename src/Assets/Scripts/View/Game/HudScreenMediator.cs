/*
 * Runs the in-game HUD: it counts down the level timer, starts the time-up failure, toggles the
 * camera, and feeds coin values to HudScreenView. OnRegister wires view and global events, pushes
 * initial level, controller type, time and coin values into the view, and forces the follow
 * camera. The timer counts only after the timer start and complete events have both cleared the
 * static timerPaused and set the game's time scale back to 1. Update then subtracts frame time,
 * starts the hurry alerts at about ten seconds left, and at zero dispatches failure and logs it.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using EVP;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Game {

    public class HudScreenMediator : EventMediator {
        [Inject]
        public HudScreenView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public IApplicationLogger applicationLogger { get; set; }

        /// <summary>
        /// Counts Playing frames so the time label is rewritten only on every second frame.
        /// </summary>
        private int currentTimeDecimator = 0;
        private int _counter = 3;
        /// <summary>
        /// Static, so it is shared by all instances and keeps its value after this mediator is
        /// removed. Only the two timer handlers set it, and both set it to false.
        /// </summary>
        public static bool timerPaused = true;
        private bool isFreeCameraOn;


        public override void OnRegister() {
            view.dispatcher.AddListener(HudScreenEvent.ChangeCamera, OnChangeCamera);
            view.dispatcher.AddListener(HudScreenEvent.Settings, OnSettings);
            view.dispatcher.AddListener(HudScreenEvent.Pause, OnPause);
            dispatcher.AddListener(GameEvent.CoinChanged, OnCoinChanged);
            dispatcher.AddListener(GameEvent.TimerPickUpCollected, OnTimerPickedUp);

            SetInitialCoin();

            dispatcher.AddListener(TimerEvents.RSGTimerComplete, OnRSGTimerComplete);
            dispatcher.AddListener(TimerEvents.RSGTimerStart, OnRSGTimerStart);

            view.Level = levelModel.CurrentLevelIndex.ToString();

            view.Type = playerModel.Settings.ControllerType;

            Time.timeScale = 1f;

            view.Time = gameModel.RemainingTime;

            isFreeCameraOn = false;

            vehicleModel.CameraMode = CameraMode.Follow;
            vehicleModel.SetCamera(vehicleModel.CameraMode);
        }

        private void OnRSGTimerStart(IEvent payload)
        {
            timerPaused = false;
            // Time scale 0 keeps Update's countdown stopped while the start timer runs, even
            // though timerPaused is already false.
            gameModel.CurrentTimeScale = 0;
        }

        private void OnRSGTimerComplete(IEvent payload)
        {
            timerPaused = false;
            gameModel.CurrentTimeScale = 1;
        }

        private void OnTimerPickedUp(IEvent payload)
        {
            // Stops the hurry audio and animation only if the pickup has brought the time back
            // above ten seconds. The addition animation plays in either case.
            if (gameModel.RemainingTime > 10.0f)
            {
                dispatcher.Dispatch(GameEvent.StopAudio, AudioClipType.Time_Is_Up);
                view.StopHurryAnimation();
            }
            
            view.PlayTimerAddAnimation();
        }

        private void OnSettings(IEvent payload) {
            dispatcher.Dispatch(GameEvent.Pause);
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SettingsScreen);
            // The HUD object is destroyed after the settings screen is requested; OnPause does the
            // same.
            Object.Destroy(gameObject);
        }

        private void OnChangeCamera(IEvent payload) {

            // Toggles between Top and Follow and tints the button red while Top is active. The
            // chosen mode is copied into player settings.
            if (!isFreeCameraOn) {
                isFreeCameraOn = true;
                vehicleModel.CameraMode = CameraMode.Top;
                view.ChangeCameraButton.targetGraphic.color = Color.red;
            }
            else {
                isFreeCameraOn = false;
                vehicleModel.CameraMode = CameraMode.Follow;
                view.ChangeCameraButton.targetGraphic.color = Color.white;
            }

            vehicleModel.SetCamera(vehicleModel.CameraMode);

            playerModel.Settings.CameraMode = vehicleModel.CameraMode;
        }

        private void OnPause(IEvent payload){
            dispatcher.Dispatch(GameEvent.Pause);
            Object.Destroy(gameObject);
        }

        [UsedImplicitly]
        void Update()
        {
            if (gameModel.State != GameState.Playing)
            {
                return;
            }

            // Both conditions are needed. Time.deltaTime is scaled by Time.timeScale, which
            // OnRegister sets to 1.
            if(!timerPaused && gameModel.CurrentTimeScale != 0)
            { 
                gameModel.RemainingTime -= Time.deltaTime;
                gameModel.CurrentTime += Time.deltaTime;
            }

            // Dispatched on every frame at or below the threshold. The view's hurry animation
            // starts only when its minutes animation is not already playing.
            if (gameModel.RemainingTime <= 10.01f)
            {
                dispatcher.Dispatch(GameEvent.PlayAudioLoop, AudioClipType.Time_Is_Up);
                view.PlayHurryAnimation();
            }

            // Clamps to zero and shows 00:00.000, stops the car exhaust, fails the level with
            // TimeisUp and logs it. The early return skips the throttled label refresh below.
            if (gameModel.RemainingTime <= 0)
            {
                gameModel.RemainingTime = 0;
                view.Time = 0;

                dispatcher.Dispatch(CarExhaustEvents.RequestImmediateExit);
                dispatcher.Dispatch(CarExhaustEvents.RequestStopExhaustAnim);

                dispatcher.Dispatch(GameEvent.Failed, FailType.TimeisUp);
                applicationLogger.TimeIsUp(levelModel.CurrentLevelIndex, vehicleModel.CurrentVehicle.Id, playerModel.LastLevelIndex);
                return;
            }

            // The counter goes 1, then 2, which resets it and writes the label, so the label is
            // rewritten on alternate frames.
            if (++currentTimeDecimator >= 2)
            {
                currentTimeDecimator = 0;
                view.Time = gameModel.RemainingTime;
            }
        }

        private void SetInitialCoin() {
            view.Coin = playerModel.Coin;
            // Stored coin counts are multiplied by GameConfig.CoinMultiplier for display.
            view.CollectedCoin = gameModel.LastResult.CollectedCoin*GameConfig.CoinMultiplier;
            // Sets the view's static current value and target equal, so the label starts at the
            // stored amount instead of counting up from its previous value.
            HudScreenView.coinCurrentValue = HudScreenView.coinLabelTarget = gameModel.LastResult.CollectedCoin*GameConfig.CoinMultiplier;
        }

        /// <summary>
        /// Only the target changes here. HudScreenView.Update counts the collected label up toward
        /// it.
        /// </summary>
        private void OnCoinChanged() {
            view.Coin = playerModel.Coin;
            view.CollectedCoin = gameModel.LastResult.CollectedCoin*GameConfig.CoinMultiplier;
        }

        public override void OnRemove() {
            view.dispatcher.RemoveListener(HudScreenEvent.ChangeCamera, OnChangeCamera);

            view.dispatcher.RemoveListener(HudScreenEvent.Settings, OnSettings);

            view.dispatcher.RemoveListener(HudScreenEvent.Pause, OnPause);

            dispatcher.RemoveListener(TimerEvents.RSGTimerComplete, OnRSGTimerComplete);

            dispatcher.RemoveListener(TimerEvents.RSGTimerStart, OnRSGTimerStart);

            dispatcher.RemoveListener(GameEvent.TimerPickUpCollected, OnTimerPickedUp);

            dispatcher.RemoveListener(GameEvent.CoinChanged, OnCoinChanged);
        }
    }
}
