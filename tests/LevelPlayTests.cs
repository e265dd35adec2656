/*
 * Level play: the level screen's Play loads the level scene and its environment, builds the level's
 * pieces from Level<n>.xml, puts the car on the start point and starts the race with the HUD; a level
 * missing from the bundle leaves the bundle free for the next load.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using LevelDataManager;
using Xunit;

namespace Game.Tests
{
    public class LevelPlayTests
    {
        [Fact]
        public void PlayLoadsTheLevelAndStartsTheRace()
        {
            using (var game = GameHost.InALevel())
            {
                IGameModel model = game.Get<IGameModel>();
                Assert.Equal(GameElement.HudScreen, game.Get<IScreenModel>().Current);
                Assert.Equal(GameState.Playing, model.State);
                Assert.NotNull(game.Find("LevelContainer/StartLine(Clone)/StartPoint/Jeep(Clone)"));
                Assert.NotNull(game.Find("LevelContainer/FinishLine(Clone)"));
                Assert.Equal(3, game.Get<ILevelModel>().CurrentLevel.CollectableCoinCount);
                Assert.NotNull(game.Find("EnvironmentBootstrap/FailPlane"));
                Assert.Equal("Level 1", game.Text("HudScreen(Clone)/LevelLabel"));
                Assert.Equal("45", game.Text("TimeLabelSeconds"));
            }
        }

        [Fact]
        public void ALevelMissingFromTheBundleLetsTheRetryLoadItAgain()
        {
            using (var game = GameHost.InALevel())
            {
                // Level 6 has a time but no file in the shipped bundle.
                UnityEngine.Object.FindObjectOfType<LevelDataManagerView>().LoadLevel("6");
                game.Do("tap PauseButton");
                game.Wait(1);
                game.Do("tap RetryButton");
                game.Wait(4);

                Assert.NotNull(game.Find("LevelContainer/StartLine(Clone)/StartPoint/Jeep(Clone)"));
            }
        }
    }
}
