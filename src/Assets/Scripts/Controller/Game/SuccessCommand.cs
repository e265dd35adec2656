/*
 * Scores a finished level and updates player progress. It rates the elapsed time against the
 * level's reference time to get one to three stars, and works out rewarded coins and a star coin
 * multiplier. It then pays coins, stores the result, advances the level indices within a cap of
 * 105 and logs analytics. Finally it clears per-run fail and checkpoint state, shows the success
 * screen and dispatches SaveGame.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.View.Game;
using GhostCar;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;

namespace Assets.Scripts.Controller.Game
{
    public class SuccessCommand : EventCommand
    {

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IApplicationLogger applicationLogger { get; set; }

        public override void Execute()
        {
            gameModel.LastResult.ElapsedTime = gameModel.CurrentTime;

            int _starCount = 1;

            // Each star limit is the reference time t stretched by its configured percent; with t
            // = 60 and a 3-star percent of 10, _level3 is 60 × 1.1 = 66.
            int _referenceValue = LevelItemsHelper.GetLevelItem(levelModel.CurrentLevelIndex).t;
            float _level3 = _referenceValue * (1f + Config.GameConfig.Star3TimePercent / 100f);
            float _level2 = _referenceValue * (1f + Config.GameConfig.Star2TimePercent / 100f);
            float _level1 = _referenceValue * (1f + Config.GameConfig.Star1TimePercent / 100f);

            // Together the three checks give 3 stars at or under _level3, 2 above that up to
            // _level2, and 1 beyond _level2.
            if (gameModel.LastResult.ElapsedTime <= _level3)
            {
                _starCount = 3;
            }

            if (gameModel.LastResult.ElapsedTime > _level3 && gameModel.LastResult.ElapsedTime <= _level2)
            {
                _starCount = 2;
            }

            if (gameModel.LastResult.ElapsedTime > _level2)
            {
                _starCount = 1;
            }

            // Stars are rated before collected timers are added, so timer pickups raise the stored
            // ElapsedTime but not the star count.
            gameModel.LastResult.ElapsedTime += gameModel.LastResult.CollectedTimer * Config.GameConfig.CollectTimerValue;
            gameModel.LastResult.StarCount = _starCount;
            // First-clear reward: 4 collectable coins gives 4 × 25 + 5 = 105.
            gameModel.LastResult.RewardedCoin = levelModel.CurrentLevel.CollectableCoinCount * 25 + 5;

            bool _recordExists = false;
            // An existing entry at Index - 1 means the level was cleared before. The coin reward
            // then drops to 0, unless this is a 3-star run faster than the stored time. That run
            // pays SuccessCoinCount and writes the new best time into the stored result.
            if (playerModel.Results.Count != 0 && playerModel.Results.Count > gameModel.LastResult.Index - 1)
            {
                _recordExists = true;
                LevelResultVo _result = playerModel.Results[gameModel.LastResult.Index - 1];
                gameModel.LastResult.RewardedCoin = 0;
                if (gameModel.LastResult.StarCount == 3)
                {
                    if (_result.ElapsedTime > gameModel.LastResult.ElapsedTime)
                    {
                        gameModel.LastResult.RewardedCoin = levelModel.CurrentLevel.SuccessCoinCount;
                        _result.ElapsedTime = gameModel.LastResult.ElapsedTime;
                    }
                    else
                    {
                        gameModel.LastResult.RewardedCoin = 0;
                    }
                }
            }
            else
            {
                levelModel.UnlockLevel = true;
            }

            #region CalculateCoinMultiplierByLevel
            Config.GameConfig.StarCoinMultiplier = 0;
            // Integer division groups levels in tens: index 23 gives 2 × CoinIncreaseStepByLevel +
            // LevelBaseCoin, truncated to int.
            int _starCoinMultiplier = (int)((levelModel.CurrentLevelIndex / 10) * Config.GameConfig.CoinIncreaseStepByLevel) + Config.GameConfig.LevelBaseCoin;
            int _collectedStarCount = playerModel.GetCollectedStarCount(levelModel.CurrentLevelIndex);
            // The multiplier grows only when this run beats the stars already held. It is ×4 for 2
            // stars after at most 1, ×10 for 3 after at most 1, and ×3 for 3 after 2; the
            // conditions are exclusive, so at most one applies.
            if (_collectedStarCount <= 1 && _starCount == 2)
            {
                _starCoinMultiplier *= 4;
            }
            // Daha önce 1 yıldız alındi.
            if (_collectedStarCount <= 1 && _starCount == 3)
            {
                _starCoinMultiplier *= 10;
            }
            // Daha önce 2 yıldız alındı.
            if (_collectedStarCount == 2 && _starCount == 3)
            {
                _starCoinMultiplier *= 3;
            }
            Config.GameConfig.StarCoinMultiplier = _starCoinMultiplier;
            #endregion
            
            // StarCoinMultiplier is written to the shared config before this payout is computed.
            playerModel.CashIn(gameModel.LastResult.GetTotalCoin());

            // add result to the list
            if (playerModel.Results.Count < 105)
            {
                // Results are stored only while fewer than 105 exist, matching the cap on level
                // indices below.
                playerModel.AddResult(gameModel.LastResult);
            }
            
            if (playerModel.LastLevelIndex == levelModel.CurrentLevelIndex) // its last level
                playerModel.LastLevelIndex++; // view next level

            playerModel.LastPlayedLevel = levelModel.CurrentLevelIndex;
            playerModel.NextLevelIndex = levelModel.CurrentLevelIndex + 1;
            // Both indices are clamped to 105, so finishing the last level keeps pointing at it.
            if (playerModel.LastLevelIndex > 105)
            {
                playerModel.LastLevelIndex = 105;
            }
            if (playerModel.NextLevelIndex > 105)
            {
                playerModel.NextLevelIndex = 105;
            }

            applicationLogger.LevelSuccess
            (
                levelModel.CurrentLevel.Id,
                vehicleModel.CurrentVehicle.Id,
                gameModel.LastResult.ElapsedTime,
                levelModel.CurrentLevel.CollectableCoinCount,
                gameModel.LastResult.CollectedCoin,
                gameModel.LastResult.CollectedTimer,
                gameModel.LastResult.RewardedCoin,
                _starCount,
                playerModel.Settings.ControllerType.ToString()
            );

            applicationLogger.SendOfflineLogs();

			// Clearing the checkpoint here makes the next Retry start from the level start.
			playerModel.FailCount = 0;
            gameModel.AdvicedOnce = false;
			gameModel.LastCheckPoint = null;
			gameModel.CheckPointUsed = false;

			dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SuccessScreen);
            dispatcher.Dispatch(GameEvent.SaveGame);
        }
    }
}
