/*
 * The race's screens in their test scenes (src/Assets/Tests/Screen): each scene started as the Player
 * starts it, its presets typed by key. Fail (the fail types' titles and icons), Success (the level's
 * title and time, the stars won, the last level's game over alert), Pause (the interstitial asked,
 * the camera's effects off), Loading (the looping bar) and Controllers (the control types on type A).
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class RaceScreenTestScenesTests
    {
        [Theory]
        [InlineData("1", "Stuck!", "damagedIcon")]
        [InlineData("2", "Exploded!", "explosionIcon")]
        [InlineData("3", "Out of fuel!", "emptyTankIcon")]
        public void TheFailPresetsShowTheirFailType(string key, string title, string icon)
        {
            using (GameHost game = GameHost.InATestScene("FailScreenTest", key))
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
            using (GameHost game = GameHost.InATestScene("SuccessScreenTest", key, 3))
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
            using (GameHost game = GameHost.InATestScene("SuccessScreenTest", "6", 3))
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
        public void ThePauseScreenAsksForAnInterstitialAndTurnsTheEffectsOff()
        {
            GameHost.NoAdShownYet();
            using (GameHost game = GameHost.InATestScene("PauseScreenTest"))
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
            using (GameHost game = GameHost.InATestScene("LoadingScreenTest"))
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
        public void TheControllersScreenOpensOnTypeA()
        {
            using (GameHost game = GameHost.InATestScene("ControllersScreenTest"))
            {
                Assert.NotNull(game.Find("ControlTypeContainer/ControllerTypeA(Clone)"));
                Assert.Empty(Engine.Errors);
            }
        }
    }
}
