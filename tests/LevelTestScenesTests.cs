/*
 * The level's test scenes started from the Player's scene table: LevelTest (its START sets up car 1 and
 * level 1, loads the clouds and the race of level 1 starts; its pause button and the new player's layout E
 * work), HUDScreenTest (the HUD of the preset's level,
 * coins and control layout, the coin key and the control layout key, which wraps past the last type) and
 * LevelScreenTest (the route's level screen with the preset's results: the new-level key moves the route line
 * to the last level, after which the played-level key shows its level 10).
 */
using Assets.Scripts.Behaviour;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Every test opens its own scene through GameHost.InATestScene inside a using block, so each
    /// one starts from the scene's own setup and the host is disposed before the next test runs.
    /// </summary>
    public class LevelTestScenesTests
    {
        /// <summary>
        /// Sends one key through the host's type command, then waits a second so the scene's key
        /// handler and the labels it changes have run before the caller asserts.
        /// </summary>
        private static void Type(GameHost game, string key)
        {
            game.Do("type " + key);
            game.Wait(1);
        }

        [Fact]
        public void TheLevelSceneStartsTheRaceOfLevel1WithTheJeepAtTheStartLine()
        {
            using (GameHost game = GameHost.InATestScene("LevelTest"))
            {
                // The LevelTest scene needs no menu taps: the race is already in the Playing state
                // when the host hands it over.
                Assert.Equal(GameState.Playing, game.Get<IGameModel>().State);
                Assert.Equal("Level 1", game.Text("HudScreen(Clone)/LevelLabel"));
                Assert.Equal("2000", game.Text("HudScreen(Clone)/CoinLabel"));
                Assert.Equal("Jeep(Clone)", game.Car.name);
                // Assert.Same on the transforms checks that the car was put under the start line's
                // StartPoint as its child, not just placed near it.
                Assert.Same(game.Find("LevelContainer/StartLine(Clone)/StartPoint").transform, game.Car.transform.parent);
                Assert.NotNull(game.Find("LevelContainer/FinishLine(Clone)"));
                Assert.NotNull(game.Find("EnvironmentBootstrap/FailPlane"));
            }
        }

        [Fact]
        public void TheLevelScenesPauseButtonOpensThePauseScreen()
        {
            using (GameHost game = GameHost.InATestScene("LevelTest"))
            {
                // The race gets a second to run before the pause button is tapped, and another
                // second after the tap for the pause screen to appear.
                game.Wait(1);
                game.Do("tap PauseButton");
                game.Wait(1);
                Assert.NotNull(game.Find("PauseScreen(Clone)"));
            }
        }

        [Fact]
        public void TheLevelScenesDefaultLayoutFiresTheNitroAndSteers()
        {
            using (GameHost game = GameHost.InATestScene("LevelTest"))
            {
                // The controller and the nitro slider are read before any input, so the asserts
                // below see what the held buttons changed.
                VehicleController car = game.Car.GetComponent<VehicleController>();
                Slider tank = game.Find("NosSlider").GetComponent<Slider>();
                game.Wait(23);
                game.Do("hold NosButton");
                game.Wait(1);
                Assert.True(game.Find("NosButton/Pressed").activeSelf);
                // A tank value under its maxValue after a second's hold shows that the nitro drew
                // from the tank.
                Assert.True(tank.value < tank.maxValue);

                game.Do("hold LeftButton");
                game.Wait(1);
                // Holding LeftButton for a second has to push steerInput below -0.8, a strong left
                // steer rather than a small start.
                Assert.True(car.steerInput < -0.8f);
            }
        }

        [Fact]
        public void TheHudSceneShowsLevel5TheCoinsAndTheLayoutBWithTheCameraOnTheSceneCar()
        {
            using (GameHost game = GameHost.InATestScene("HUDScreenTest"))
            {
                Assert.Equal("Level 5", game.Text("HudScreen(Clone)/LevelLabel"));
                // The HUD test scene shows the preset's level, coin total and collected coins from
                // its start, with no key typed.
                Assert.Equal("2563", game.Text("HudScreen(Clone)/CoinLabel"));
                Assert.Equal("50", game.Text("HudScreen(Clone)/CollectedCoinLabel"));
                Assert.NotNull(game.Find("ControlsContainer/TypeB"));
                // The camera follows the scene's own object named Car, not a spawned clone.
                Assert.Same(game.Find("Car").transform, Camera.main.GetComponent<VehicleCameraController>().target);

                Type(game, "2");
                // Key 2 adds a collected coin: the count becomes 6 and the label reads 60.
                Assert.Equal(6, game.Get<IGameModel>().LastResult.CollectedCoin);
                Assert.Equal("60", game.Text("HudScreen(Clone)/CollectedCoinLabel"));
            }
        }

        /// <summary>
        /// The layouts step B, C, D, E, F, then back to A: one press from B gives C, and five
        /// presses give C, D, E, F, A.
        /// </summary>
        [Theory]
        [InlineData(1, ControlType.C, "TypeC")]
        [InlineData(5, ControlType.A, "TypeA")]
        public void TheHudSceneControllerKeyShowsTheNextLayoutAndWrapsToTheFirst(int presses, ControlType type, string layout)
        {
            using (GameHost game = GameHost.InATestScene("HUDScreenTest"))
            {
                for (int i = 0; i < presses; i++)
                {
                    Type(game, "3");
                }

                Assert.Equal(type, game.Get<IPlayerModel>().Settings.ControllerType);
                Assert.NotNull(game.Find("ControlsContainer/" + layout));
                // The old layout B is removed rather than left beside the new one.
                Assert.Null(game.Find("ControlsContainer/TypeB"));
            }
        }

        [Fact]
        public void TheLevelScreenSceneShowsTheLevelAfterTheLastPlayedOneOnTheRouteOfTheShippedLevels()
        {
            using (GameHost game = GameHost.InATestScene("LevelScreenTest"))
            {
                IPlayerModel player = game.Get<IPlayerModel>();
                Assert.Equal(70, player.Results.Count);
                // In this preset LastLevelIndex is one more than the number of results: 70
                // results, index 71.
                Assert.Equal(71, player.LastLevelIndex);
                // START's run selected level 1 (none played yet); typed again, the one after it.
                Assert.Equal("Level 2", game.Text("LevelScreen(Clone)/LevelLabel"));
                Assert.Equal("00:35.000", game.Text("BestTimeLabel"));
                // The route's markers stop at LevelButton_5 in this scene.
                Assert.NotNull(game.Find("Markers/LevelButton_5"));
                Assert.Null(game.Find("Markers/LevelButton_6"));
            }
        }

        [Fact]
        public void TheNewLevelKeyMovesTheRouteLineToTheLastLevelAndThePlayedLevelKeyThenShowsLevel10()
        {
            using (GameHost game = GameHost.InATestScene("LevelScreenTest"))
            {
                IPlayerModel player = game.Get<IPlayerModel>();
                Type(game, "2");
                // After key 2, LastPlayedLevel is 71, yet the label moves on only one level, from
                // Level 2 to Level 3.
                Assert.Equal(71, player.LastPlayedLevel);
                Assert.Equal("Level 3", game.Text("LevelScreen(Clone)/LevelLabel"));

                Type(game, "3");
                // Key 3 replaces the results with a set of 20, so LastLevelIndex drops to 21 and
                // the screen jumps to Level 10 with that level's best time.
                Assert.Equal(20, player.Results.Count);
                Assert.Equal(21, player.LastLevelIndex);
                Assert.Equal("Level 10", game.Text("LevelScreen(Clone)/LevelLabel"));
                Assert.Equal("01:15.000", game.Text("BestTimeLabel"));
            }
        }
    }
}
