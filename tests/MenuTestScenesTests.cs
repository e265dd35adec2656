/*
 * The menu screens' test scenes (src/Assets/Tests/Screen: DailyReward, Profile, Settings, Messages,
 * Store) and the race's success screen's, started as the Player starts them: key 1's preset opens the screen and shows what
 * the preset set up; the daily reward's key 2 (a day passes) readies the next day after a claim, and
 * key 1 goes back to the first day. The photo screen's shot brings its buttons back, after key 1 too.
 */
using Assets.Scripts.Model;
using Assets.Scripts.View.Menu.Reward;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MenuTestScenesTests
    {
        /// <summary>Whether the day's button offers its reward (the active look, which alone takes a click).</summary>
        private static bool Offered(GameHost game, int day)
        {
            GameObject button = game.Find("Days/Day" + day);
            return button.GetComponent<Image>().sprite == button.GetComponent<DailyRewardButtonView>().ActiveState;
        }

        [Fact]
        public void TheDailyRewardsFirstDayOffersDayOne()
        {
            using var game = GameHost.InATestScene("DailyRewardScreenTest");

            Assert.True(Offered(game, 1));
            Assert.False(Offered(game, 2));
            Assert.Equal("Day 1", game.Text("Days/Day1/TitleLabel"));
            Assert.Equal("+500", game.Text("Days/Day2/RewardLabel"));
            Assert.Equal("50", game.Text("FollowRewardLabel"));
            Assert.Null(game.Find("RemainingTimeLabel"));
        }

        [Fact]
        public void AfterAClaimADayPassingOffersTheNextDayAndTheFirstDayStartsOver()
        {
            using var game = GameHost.InATestScene("DailyRewardScreenTest");
            game.Do("tap Day1");
            game.Wait(1);
            Assert.Equal(100, game.Get<IPlayerModel>().Coin);
            Assert.False(Offered(game, 1));
            Assert.StartsWith("19:59:", game.Text("RemainingTimeLabel"));

            game.Do("type 2");
            game.Wait(1);
            Assert.False(game.Find("Days/Day1").GetComponent<Button>().interactable);
            Assert.True(Offered(game, 2));
            Assert.Null(game.Find("RemainingTimeLabel"));

            game.Do("type 1");
            game.Wait(1);
            Assert.True(Offered(game, 1));
            Assert.False(Offered(game, 2));
        }

        [Fact]
        public void ThePhotoScreensShotBringsItsButtonsBack()
        {
            using var game = GameHost.InATestScene("PhotoScreenTest");
            for (int shot = 0; shot < 2; shot++)
            {
                game.Do("tap ShootButton");
                game.Wait(3);
                Assert.NotNull(game.Find("ShootButton"));
                Assert.NotNull(game.Find("BackButton"));
                game.Do("type 1");
                game.Wait(1);
            }
        }

        [Theory]
        [InlineData("ProfileScreenTest", "UsernameLabel", "TestDriverXX", "LevelLabel0", "150", "AveragePointLabel", "160",
            "TotalGainedCoinLabel", "4320", "TotalGainedDiamondLabel", "56")]
        [InlineData("SettingsScreenTest", "ControllersLabel", "Swipe", "VolumeLabel", "0.40", "MusicLabel", "0.70",
            "LanguageLabel", "ENGLISH", "QualityLabel", "MEDIUM", "ReverseCameraLabel", "Reverse camera: Off")]
        [InlineData("MessagesScreenTest", "MessageListItem(Clone)/TitleLabel", "Naber")]
        [InlineData("StoreScreenTest", "StoreScreenItem(Clone)/PriceButton/PriceLabel", "2.0TL")]
        [InlineData("SuccessScreenTest", "SuccessScreen(Clone)/TitleLabel", "Level 4")]
        public void ThePresetsValuesShowOnTheScreen(string scene, params string[] labelsAndTexts)
        {
            using var game = GameHost.InATestScene(scene);

            for (int i = 0; i < labelsAndTexts.Length; i += 2)
            {
                Assert.Equal(labelsAndTexts[i + 1], game.Text(labelsAndTexts[i]));
            }
        }
    }
}
