/*
 * Handles a failed run, once per run, while the game is Playing: it stops ghost recording, counts
 * the fail, logs analytics, marks the run Completed and adds a damage point to the current
 * vehicle's state. The fail type arrives as the event data and decides the outcome. The first
 * time-out of a run freezes time and offers the time-buy popup. A fail with an unused checkpoint
 * offers the continue panel, and anything else shows the fail screen. Every path past the guard
 * dispatches SaveGame.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service.NetConnection;
using Assets.Scripts.View.Game;
using Assets.Scripts.View.Game.Control;
using EVP;
using GhostCar;
using SmartLocalization;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Controller.Game
{
    public class FailedCommand : EventCommand
    {
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public IGameModel gameModel { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }
        [Inject] public IScreenModel screenModel { get; set; }
        [Inject] public IApplicationLogger applicationLogger { get; set; }
        [Inject] public INetConnectionService netConnectionService { get; set; }

        public override void Execute()
        {
            if (gameModel.State != GameState.Playing) // prevent from double fail event call
                return;

            GhostCarView ghostCarView = vehicleModel.Vehicle.GetComponent<GhostCarView>();
            ghostCarView.StopRecording();

            playerModel.FailCount++;
            // evt.data must hold a boxed FailType; the unboxing cast throws on null or on any
            // other type.
            gameModel.FailType = (FailType)evt.data;

            string _failResult = string.Empty;
            switch (gameModel.FailType)
            {
                case FailType.FellDown:
                    _failResult = "FellDown";
                    break;
                case FailType.Exploded:
                    _failResult = "Exploded";
                    break;
                case FailType.Stuck:
                    _failResult = "Stuck";
                    break;
                case FailType.TimeisUp:
                    _failResult = "TimeIsUp";
                    break;
                // FailType.Fuel and any other value not listed above is logged as "Undefined".
                default:
                    _failResult = "Undefined";
                    break;
            }

            applicationLogger.LevelFail(
                levelModel.CurrentLevel.Id,
                _failResult,
                vehicleModel.CurrentVehicle.Id,
                gameModel.CurrentTime,
                levelModel.CurrentLevel.CollectableCoinCount,
                gameModel.LastResult.CollectedCoin,
                gameModel.LastResult.CollectedTimer,
                0,
                0,
                playerModel.Settings.ControllerType.ToString()
            );

            // The heatmap event is sent only when the main camera carries a FailCameraController;
            // otherwise no fail position is logged.
            FailCameraController _failCameraController = Camera.main.GetComponent<FailCameraController>();
            if (_failCameraController != null)
            {
                Vector3 _failPosition = _failCameraController.GetFailPosition();
                applicationLogger.HeatmapEvent(
                    levelModel.CurrentLevel.Id,
                    vehicleModel.CurrentVehicle.Id,
                    _failPosition.ToString(),
                    gameModel.CurrentTime,
                    gameModel.RemainingTime
                 );
            }

            //SetFailState
            gameModel.State = GameState.Completed;

            // Ghost recording: Save
            ghostCarView.SaveValues(true, gameModel.LastResult.ElapsedTime);

            // Each fail adds one to the stored Damage of the vehicle now in use.
            VehicleStateVo _vehicleStateVo = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
            _vehicleStateVo.Damage++;

            // TimeBuyAdviced limits the time-buy popup to the first time-out of a run;
            // RetryCommand clears it, so a second time-out in the same run falls through to the
            // fail screen.
            if (gameModel.FailType == FailType.TimeisUp && !gameModel.TimeBuyAdviced)
            {
                // On this path time is frozen and engine audio is stopped while the popup is open,
                // and the vehicle is not disabled.
                Time.timeScale = 0f;
                VehicleAudio _vehicleAudio = vehicleModel.Vehicle.GetComponent<VehicleAudio>();
                _vehicleAudio.enabled = false;
                _vehicleAudio.newEngineSound.StopEngineAudio();
                dispatcher.Dispatch(PopupEvents.ShowPopupRequest, Popups.TimeIsUp);
                gameModel.TimeBuyAdviced = true;
            }
            else
            {
                vehicleModel.Disable();
                // Continue is offered at most once per run: RetryCommand sets CheckPointUsed when
                // it restarts from a checkpoint, and fuel and time-out fails never qualify.
                if (!gameModel.CheckPointUsed && gameModel.LastCheckPoint != null && gameModel.FailType != FailType.Fuel && gameModel.FailType != FailType.TimeisUp)
                {
                    dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.ContinuePanel);
                    dispatcher.Dispatch(GameEvent.SaveGame);
                    // Returning here skips the final SaveGame, which was already dispatched just
                    // above.
                    return;
                }

                dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.FailScreen);
            }

            dispatcher.Dispatch(GameEvent.SaveGame);
        }
    }
}
