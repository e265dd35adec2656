/*
 * Runs at context start and on the "1" event. It shows the loading screen, loads level data, fixes
 * the current level at index 4 and stores a one-star result before switching to the success
 * screen.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Success.Scripts.Controller
{
    public class InitSuccessScreenTestCommand : EventCommand
    {
        [Inject] public IGameModel gameModel { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }

        
        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            levelModel.LoadData();
            levelModel.CurrentLevelIndex = 4;
            // TotalCoin 662 is RewardedCoin 542 plus BonusCoin 120. LastResult is set before the
            // SuccessScreen dispatch, so whatever handles that change can already read it.
            gameModel.LastResult = new LevelResultVo(levelModel.CurrentLevelIndex)
            {
                BonusCoin = 120,
                CollectedCoin = 12,
                ElapsedTime = 23.457f,
                RewardedCoin = 542,
                StarCount = 1,
                TotalCoin = 662,
            };
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SuccessScreen);
        }
    }
}
