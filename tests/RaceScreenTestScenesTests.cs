/*
 * The race's screens in their test scenes (src/Assets/Tests/Screen): each scene started as the Player
 * starts it, its presets typed by key. Fail (out of fuel's title and icon, Retry closing it), Pause (the camera's effects
 * off), Loading (the looping bar) and Controllers (the control types on type A).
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
        [Fact]
        public void TheOutOfFuelPresetShowsItsFailType()
        {
            using (GameHost game = GameHost.InATestScene("FailScreenTest", "3"))
            {
                Assert.Equal("Out of fuel!", game.Text("FailScreen(Clone)/Panel/TitleLabel"));
                Assert.Equal("emptyTankIcon", game.Find("FailScreen(Clone)/Panel/Icon").GetComponent<Image>().sprite.name);
            }
        }

        [Fact]
        public void TheFailScreensRetryClosesIt()
        {
            using (GameHost game = GameHost.InATestScene("FailScreenTest"))
            {
                game.Do("tap RetryButton");
                game.Wait(1);
                Assert.Null(game.Find("FailScreen(Clone)"));
            }
        }

        [Fact]
        public void ThePauseScreenTurnsTheEffectsOff()
        {
            using (GameHost game = GameHost.InATestScene("PauseScreenTest"))
            {
                Assert.NotNull(game.Find("PauseScreen(Clone)/ResumeButton"));
                Assert.Equal(GameElement.PauseScreen, game.Get<IScreenModel>().Current);
                Assert.True(Camera.main.GetComponent<PostProcessEffects>().disableEffect);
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
            }
        }

        [Fact]
        public void TheControllersScreenOpensOnTypeA()
        {
            using (GameHost game = GameHost.InATestScene("ControllersScreenTest"))
            {
                Assert.NotNull(game.Find("ControlTypeContainer/ControllerTypeA(Clone)"));
            }
        }
    }
}
