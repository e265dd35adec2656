/*
 * Bound to the "4" event. It loads level data, sets the current level to index 15 and stores a
 * three-star result with 120 bonus coins, then dispatches the success screen change.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Success.Scripts.Controller
{
    public class RateUsAdviceCommand : EventCommand
    {
        [Inject] public IGameModel gameModel { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }


        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            levelModel.LoadData();
            // Only the level index separates this preset from ThreeStarCommand, which uses 33.
            // Both store StarCount 3 and TotalCoin 662, so any difference on screen comes from the
            // index alone.
            levelModel.CurrentLevelIndex = 15;
            gameModel.LastResult = new LevelResultVo(levelModel.CurrentLevelIndex)
            {
                BonusCoin = 120,
                CollectedCoin = 12,
                ElapsedTime = 23.457f,
                RewardedCoin = 542,
                StarCount = 3,
                TotalCoin = 662,
            };
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SuccessScreen);
        }
    }
}
