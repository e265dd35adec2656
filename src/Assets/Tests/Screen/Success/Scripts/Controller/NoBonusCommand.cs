/*
 * Follows the same flow as the other success-screen presets, but for level index 9 with two stars
 * and no bonus; it is bound to the "5" event.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Success.Scripts.Controller
{
    public class NoBonusCommand : EventCommand
    {
        [Inject] public IGameModel gameModel { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }


        public override void Execute()
        {
            // The loading screen is dispatched before LoadData, so it is already requested while
            // level data loads.
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            levelModel.LoadData();
            levelModel.CurrentLevelIndex = 9;
            // With BonusCoin at 0, TotalCoin equals RewardedCoin: 542 + 0 = 542. The other presets
            // use 542 + 120 = 662.
            gameModel.LastResult = new LevelResultVo(levelModel.CurrentLevelIndex)
            {
                BonusCoin = 0,
                CollectedCoin = 12,
                ElapsedTime = 23.457f,
                RewardedCoin = 542,
                StarCount = 2,
                TotalCoin = 542,
            };
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SuccessScreen);
        }
    }
}
