/*
 * Restarts play from the last checkpoint. The vehicle is moved there if a checkpoint was reached,
 * and the player's saved upgrades and the current camera mode are reapplied. The vehicle is then
 * disabled and time is frozen. The game model is reset for the current level with the remaining
 * time saved at the checkpoint, and the HUD screen opens.
 */
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using strange.extensions.command.impl;
using UnityEngine;
using Assets.Scripts.Event;
using Assets.Scripts.Enum;

namespace Assets.Scripts.Controller.Game
{
    public class CheckPointCommand : EventCommand
    {
        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute()
        {

            // With no checkpoint recorded, the vehicle stays where it is, but every later step
            // still runs.
            if (gameModel.LastCheckPoint != null)
            {
                vehicleModel.ResetPositions(gameModel.LastCheckPoint.transform);
            }

            VehicleStateVo vehicle = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
            vehicleModel.SetUpgrades(vehicle);
            vehicleModel.SetCamera(vehicleModel.CameraMode);
            vehicleModel.Disable();

            // Setting timeScale to 0 pauses scaled time. Nothing here restores it, so time stays
            // frozen after the HUD opens.
            Time.timeScale = 0f;
            gameModel.Reset(levelModel.CurrentLevelIndex);
            // This is set after Reset, so the checkpoint's remaining time is the value that
            // stands.
            gameModel.RemainingTime = gameModel.CheckPointTimeRemaining;
            gameModel.CurrentTime = gameModel.CurrentTime;

            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.HudScreen);
        }
    }
}
