/*
 * Sets up a level test run. It shows the loading screen and gives the player car 1 and level 1. It
 * loads the car and level data and the level times, loads the clouds scene as the background layer and
 * adds 2000 cash.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Tests.Level.Scripts
{
    public class InitTestLevelCommand : EventCommand
    {
        [Inject]
        public IGameModel gameModel { get; set; }
        [Inject]
        public IVehicleModel vehicleModel { get; set; }
        [Inject]
        public IPlayerModel playerModel { get; set; }
        [Inject]
        public ISceneModel sceneModel { get; set; }
        [Inject]
        public ILevelModel levelModel { get; set; }

        public override void Execute()
        {

            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            playerModel.LastLevelIndex = 1;

            vehicleModel.LoadData("CarData");

            var carId = 1;

            playerModel.AddVehicle(new VehicleStateVo(carId));

            // Steps the vehicle model forward once per car below carId. With carId 1 the loop
            // never runs; with 3 it would call NextVehicle twice.
            for (var i = 1; i < carId; i++)
            {
                vehicleModel.NextVehicle();
            }

            playerModel.Settings.ControlTypeSelected = true;
            // Runs after the player setup above and before CurrentLevelIndex is set to 1.
            levelModel.LoadData();
            GameConfig.LoadDefaultValues();

            sceneModel.LoadScene("clouds", SceneLayer.Background);
            levelModel.CurrentLevelIndex = 1;
            playerModel.CashIn(2000);
        }
    }
}
