/*
 * Builds the game state the HUD screen needs and then shows it. It adds 2563 coins and loads
 * vehicle and level data. It adds and selects vehicle 1 with set upgrade levels. It sets a
 * not-started game at level index 5 with a last result of 5 coins, turns off the HUD counter,
 * picks controller type B and requests the HUD screen.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using EVP;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Tests.Screen.HUD.Scripts.Controller
{
    public class InitHudScreenTestCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        public override void Execute()
        {
            playerModel.CashIn(2563);

            // Vehicle data is loaded before the scene's car is assigned to the vehicle model.
            vehicleModel.LoadData("CarData");
            // The HUD points the level camera at the car: the scene's car stands in for a loaded one.
            vehicleModel.Vehicle = Object.FindObjectOfType<VehicleController>().gameObject;

            // Level data is loaded before CurrentLevelIndex is set below.
            levelModel.LoadData();

            int id = 1;
            playerModel.AddVehicle(new VehicleStateVo(id));
            playerModel.GetVehicleById(id).Updrages[UpgradeType.Engine] = 0;
            playerModel.GetVehicleById(id).Updrages[UpgradeType.Brakes] = 1;
            playerModel.GetVehicleById(id).Updrages[UpgradeType.Tires] = 2;
            playerModel.GetVehicleById(id).Updrages[UpgradeType.FuelTank] = 3;
            playerModel.SelectedCarId = 1;

            gameModel.State = GameState.NotStarted;
            levelModel.CurrentLevelIndex = 5;
            // This result gives the coin command a non-null value to add to. Its coin count starts
            // at 5.
            gameModel.LastResult = new LevelResultVo(1) {CollectedCoin = 5};
            screenModel.HUDCounter = false;
            // Controller type B is set as the starting point for the controller-change command's
            // cycle.
            playerModel.Settings.ControllerType = ControlType.B;
            // The HUD is requested last, so it is built from the finished state.
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.HudScreen);
        }
    }
}
