/*
 * Bound to the "2" event. It shows the loading screen, loads level data, sets level index 51 and
 * stores a two-star result with 120 bonus coins before switching to the success screen.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service.Ad.Interfaces;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Tests.Screen.Success.Scripts.Controller
{
    public class TwoStarCommand : EventCommand
    {
        [Inject] public IGameModel gameModel { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }

        [Inject]public IAdService adService { get; set; }
        
        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            levelModel.LoadData();
            // The index is assigned after LoadData and before the result is built, because the
            // LevelResultVo constructor takes CurrentLevelIndex, here 51. Only StarCount and the
            // index differ from ThreeStarCommand.
            levelModel.CurrentLevelIndex = 51;
            gameModel.LastResult = new LevelResultVo(levelModel.CurrentLevelIndex)
            {
                BonusCoin = 120,
                CollectedCoin = 12,
                ElapsedTime = 23.457f,
                RewardedCoin = 542,
                StarCount = 2,
                TotalCoin = 662,
            };
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SuccessScreen);
        }
    }
}
