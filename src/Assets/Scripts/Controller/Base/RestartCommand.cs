/*
 * Starts the game over. It shows the loading screen and resets the player model, then seeds it
 * with level 1 as both last and next level, the configured starting coins and vehicle 1. Finally
 * it logs in to the back end again.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service.BackEnd;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Base
{
    public class RestartCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IBackEndService backEndService { get; set; }
        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, Enum.GameElement.LoadingScreen);
            // Seeding follows Reset, so the values set below are the ones left in the model.
            // Unlike AuthCommand, nothing calls SetTemplate before Login.
            playerModel.Reset();
            playerModel.LastLevelIndex = 1;
            playerModel.NextLevelIndex = 1;
            playerModel.Coin = Config.GameConfig.InitCoinAmount;
            playerModel.AddVehicle(new VehicleStateVo(1));
            backEndService.Login();
        }
    }
}
