/*
 * The race's screens in their test scenes (src/Assets/Tests/Screen): each scene started as the Player
 * starts it, its presets typed by key. Fail (the fail types' titles and icons), Success (the level's
 * title and time, the stars won, the last level's game over alert), Pause (the interstitial asked
 * once a minute, the camera's effects off), Loading (the looping bar) and Controllers (the control
 * type chosen, logged and saved on Confirm).
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class RaceScreenTestScenesTests
    {
        private static GameHost Preset(string scene, string key, float seconds = 1)
        {
            var game = new GameHost(scene);
            game.Wait(2);
            game.Do("type " + key);
            game.Wait(seconds);
            return game;
        }

        [Theory]
        [InlineData("1", "Stuck!", "damagedIcon")]
        [InlineData("2", "Exploded!", "explosionIcon")]
        [InlineData("3", "Out of fuel!", "emptyTankIcon")]
        public void TheFailPresetsShowTheirFailType(string key, string title, string icon)
        {
            using (GameHost game = Preset("FailScreenTest", key))
            {
                Assert.Equal(title, game.Text("FailScreen(Clone)/Panel/TitleLabel"));
                Assert.Equal(icon, game.Find("FailScreen(Clone)/Panel/Icon").GetComponent<Image>().sprite.name);
                Assert.Empty(Engine.Errors);
            }
        }

        [Theory]
        [InlineData("1", "Level 4", true, false, false)]
        [InlineData("2", "Level 51", true, false, true)]
        [InlineData("3", "Level 33", true, true, true)]
        public void TheSuccessPresetsShowTheLevelAndTheStarsWon(string key, string title, bool left, bool middle, bool right)
        {
            using (GameHost game = Preset("SuccessScreenTest", key, 3))
            {
                Assert.Equal(title, game.Text("SuccessScreen(Clone)/TitleLabel"));
                Assert.Equal("00:23.457", game.Text("TimeLabel"));
                Assert.Equal(left, game.Find("Stars/StarLeft").GetComponent<Animation>().isPlaying);
                Assert.Equal(middle, game.Find("Stars/StarMiddle").GetComponent<Animation>().isPlaying);
                Assert.Equal(right, game.Find("Stars/StarRight").GetComponent<Animation>().isPlaying);
                Assert.Equal(game.Get<IGameModel>().LastResult.GetTotalCoin().ToString(), game.Text("TotalCoinLabel"));
                Assert.True(game.Find("NextButton").GetComponent<Button>().interactable);
                Assert.Null(game.Find("AlertPanel(Clone)"));
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void TheGameOverPresetHidesNextAndCongratulates()
        {
            using (GameHost game = Preset("SuccessScreenTest", "6", 3))
            {
                ILevelModel level = game.Get<ILevelModel>();
                Assert.Equal("Level " + level.LevelList.Count, game.Text("SuccessScreen(Clone)/TitleLabel"));
                Assert.Null(game.Find("NextButton"));
                Assert.Equal("Congratulations!", game.Text("AlertPanel(Clone)/TitleLabel"));
                Assert.Equal(PanelName.GameOver, game.Get<IScreenModel>().PanelName);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void ThePauseScreenAsksForAnInterstitialOnceAMinuteAndTurnsTheEffectsOff()
        {
            GameHost.NoAdShownYet();
            using (GameHost game = Preset("PauseScreenTest", "1"))
            {
                Assert.NotNull(game.Find("PauseScreen(Clone)/ResumeButton"));
                Assert.Equal(GameElement.PauseScreen, game.Get<IScreenModel>().Current);
                Assert.Equal(1, game.Logged("[Firebase] LogEvent pauseGameInterstitialSeen"));
                Assert.True(Camera.main.GetComponent<PostProcessEffects>().disableEffect);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void TheLoadingScreenRunsItsBar()
        {
            using (GameHost game = Preset("LoadingScreenTest", "1"))
            {
                Slider bar = game.Find("LoadingScreen(Clone)/LoadingBar").GetComponent<Slider>();
                float before = bar.value;
                game.Wait(0.2f);
                Assert.NotEqual(before, bar.value);
                Assert.InRange(bar.value, bar.minValue + 1, bar.maxValue);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void TheControllersScreenStoresLogsAndSavesTheTypeChosen()
        {
            using (GameHost game = Preset("ControllersScreenTest", "1"))
            {
                Assert.NotNull(game.Find("ControlTypeContainer/ControllerTypeA(Clone)"));
                var heard = game.Heard(GameEvent.SaveGame);

                game.Do("tap NextControlButton");
                Assert.NotNull(game.Find("ControlTypeContainer/ControllerTypeB(Clone)"));
                Assert.Equal(ControlType.B, game.Get<IPlayerModel>().Settings.ControllerType);

                game.Do("tap ConfirmControlButton");
                game.Wait(1);
                Assert.Null(game.Find("SelectControlScreen(Clone)"));
                Assert.Equal(new object[] { GameEvent.SaveGame }, heard);
                Assert.Equal(1, game.Logged("[Firebase] LogEvent controllerSettingsChangedMainMenu"));
                Assert.Empty(Engine.Errors);
            }
        }
    }
}
