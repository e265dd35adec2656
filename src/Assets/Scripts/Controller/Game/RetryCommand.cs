/*
 * Restarts the current level, either from the last checkpoint or from the level start. It logs the
 * level start, resets time scale and per-run flags, repositions and reconfigures the vehicle,
 * resets the game model and shows the HUD. With a checkpoint, time stays frozen, the vehicle
 * controller is turned off, and the restart goes through the RequestRSGTimer and CheckPoint
 * events. Without one, a direct start is requested.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.View.Game;
using Assets.Scripts.View.Game.Control;
using EVP;
using GhostCar;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Controller.Game
{
    public class RetryCommand : EventCommand
    {

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public IApplicationLogger applicationLogger { get; set; }

        public override void Execute()
        {
			Camera.main.GetComponent<PhotoEffect>().enabled = false;

			string _startResult = "Undefined";
            // A level id below LastLevelIndex counts as a replay, and an equal or higher id counts
            // as a first play; for example, LastLevelIndex 5 with id 5 logs FirstTime.
            if (playerModel.LastLevelIndex > levelModel.CurrentLevel.Id)
            {
                _startResult = "Replay";
            }
            else
            {
                _startResult = "FirstTime";
            }
            applicationLogger.LevelStart(
                levelModel.CurrentLevel.Id,
                _startResult,
                vehicleModel.CurrentVehicle.Id,
                playerModel.Settings.ControllerType.ToString()
            );

            UnityEngine.Time.timeScale = 1f;
            gameModel.TimeBuyAdviced = false;

            // Clearing CheckPointUsed and then setting it again when a checkpoint exists marks
            // that checkpoint as spent, which stops FailedCommand from offering continue a second
            // time.
            gameModel.CheckPointUsed = false;
            if (gameModel.LastCheckPoint != null)
            {
                UnityEngine.Time.timeScale = 0f;
                vehicleModel.Disable();
                gameModel.CheckPointUsed = true;
                vehicleModel.ResetPositions(gameModel.LastCheckPoint.transform);
                dispatcher.Dispatch(TimerEvents.RequestRSGTimer);
            }
            else
            {
                vehicleModel.ResetPositions(levelModel.LevelView.StartPoint);
                dispatcher.Dispatch(TimerEvents.RequestDirectStart);
            }

            // These are static values shared across runs, so they are zeroed explicitly on each
            // restart.
            HudScreenView.coinCurrentValue = 0f;
            HudScreenView.coinLabelTarget = 0;
            NosView.CurrentNosAmount = 0f;

            VehicleStateVo _vehicleStateVo = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
            vehicleModel.SetUpgrades(_vehicleStateVo);
            vehicleModel.SetCamera(CameraMode.Follow);
            vehicleModel.Enable();

			gameModel.Reset(levelModel.CurrentLevelIndex);
			screenModel.ShowSuccessAd = true;
			screenModel.HUDCounter = false;
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.HudScreen);

            // On a checkpoint restart the vehicle controller is turned off after the Enable call
            // above, and the CheckPoint event takes over.
            if (gameModel.LastCheckPoint != null)
            {
                vehicleModel.Vehicle.GetComponent<VehicleController>().enabled = false;
                dispatcher.Dispatch(GameEvent.CheckPoint);
            }
        }
    }
}
