/*
 * Builds a player with a long level history and loads the route scene. It shows the loading
 * screen, clears the middle scene layer, resets the player and adds 2563 coins. It loads level
 * data and the default config values, then records 70 results for levels 1 to 70. The player's
 * last level and the current level are set to 71.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Tests.Screen.Level.Scripts.Controller
{
    public class InitLevelScreenTestCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public ISceneModel sceneModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            //Clear
            sceneModel.Clear(SceneLayer.Middle);

            // Reset comes before CashIn and before the results are added, so each run starts from
            // the same player state and does not add to earlier runs.
            playerModel.Reset();
            playerModel.CashIn(2563);

            levelModel.LoadData();
            GameConfig.LoadDefaultValues();
            
            int prescribed = 70;
            for (int i = 0; i < prescribed; i++)
            {
                // Each result uses a level number from 1 to 70. Random.Range(1, 4) excludes 4, so
                // the star count is 1, 2 or 3.
                playerModel.AddResult(new LevelResultVo(i + 1)
                {
                    CollectedCoin = 24,
                    ElapsedTime = 34585f,
                    StarCount = Random.Range(1, 4),
                    RewardedCoin = 152,
                    TotalCoin = 200
                });
            }
            // With 70 results, both indexes become 71, the level after the last recorded one.
            playerModel.LastLevelIndex = prescribed + 1;
            levelModel.CurrentLevelIndex = prescribed + 1;

            // The scene is loaded into the middle layer that was cleared at the start.
            sceneModel.LoadScene("route", SceneLayer.Middle);
        }
    }
}
