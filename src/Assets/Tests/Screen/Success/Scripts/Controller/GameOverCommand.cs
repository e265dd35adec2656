/*
 * Loads level data and points the current level at the end of the level list. It then stores a
 * fixed level result for that level and switches to the success screen, after first dispatching
 * the loading screen.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Success.Scripts.Controller
{
    public class GameOverCommand : EventCommand
    {
        [Inject] public IGameModel gameModel { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }


        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            levelModel.LoadData();
            // Count is read after LoadData, so it reflects the freshly loaded list. With 40
            // levels, both the index and the level passed to the result become 40.
            levelModel.CurrentLevelIndex = levelModel.LevelList.Count;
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
