/*
 * Seeds the player model with a starting state: level 1, the configured starting coins and vehicle
 * 1. It then hands the model to the back end as the template and logs in.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service.BackEnd;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Base
{
    public class AuthCommand : EventCommand
    {
        [Inject]
        public IBackEndService backEndService { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        public override void Execute()
        {
            playerModel.LastLevelIndex = 1;
            playerModel.Coin = GameConfig.InitCoinAmount;
            playerModel.AddVehicle(new VehicleStateVo(1));
            // The template is set before Login, so the seeded state is already with the back end
            // when login runs.
            backEndService.SetTemplate(playerModel);
            backEndService.Login();

        }
    }
}
