/*
 * The finish of a level: the car reaching the finish line stops the clock and, a moment later, shows
 * the success screen with the time, the stars and the coins counted up, stores and saves the result
 * with the next level unlocked, and Next plays that level. Then the rules: the stars from the time
 * against the level's time, the best result kept on a worse run, the game-over alert after the last
 * level, the rate-us question after the level the remote config picks (Yes, No), and the
 * interstitial after the levels beyond 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LevelFinishTests : IDisposable
    {
        private readonly int _rateUsEvery = GameConfig.ShowRateUsPanelAfterEveryLevel;

        public void Dispose()
        {
            GameConfig.ShowRateUsPanelAfterEveryLevel = _rateUsEvery;
        }

        [Fact]
        public void TheFinishShowsTheResultSavesItAndNextPlaysTheNextLevel()
        {
            string saves;
            using (var game = GameHost.InALevel())
            {
                saves = game.SaveFolder;
                IPlayerModel player = game.Get<IPlayerModel>();
                int coins = player.Coin;
                List<object> sounds = game.Heard(GameEvent.PlayAudio);

                game.Race(3);
                game.Wait(5);

                Assert.Equal(GameElement.SuccessScreen, game.Get<IScreenModel>().Current);
                Assert.Equal("Level 1", game.Text("SuccessScreen(Clone)/TitleLabel"));
                // The clock stopped at the line.
                Assert.Equal(0, game.Get<IGameModel>().CurrentTimeScale);
                Assert.StartsWith("00:03.0", game.Text("TimeLabel"));
                Assert.Equal(new[] { true, true, true }, StarsShown(game));
                Assert.Equal("0/3", game.Text("CollectedCoinLabel"));
                // The first three stars of level 1: the level's base coins (100) ten times.
                Assert.Equal("1000", game.Text("TotalCoinLabel"));
                Assert.Equal(coins + 1000, player.Coin);
                // Each of the two coin labels counts up with the cash-in sound.
                Assert.Equal(2, sounds.Count(sound => sound.Equals(AudioClipType.CashIn)));
                Assert.True(game.Find("NextButton").GetComponent<Button>().interactable);
                Assert.Null(game.Find("RateUsFirstStep(Clone)"));

                game.Do("tap NextButton");
                game.Wait(4);
                Assert.Equal(GameElement.HudScreen, game.Get<IScreenModel>().Current);
                Assert.Equal("Level 2", game.Text("HudScreen(Clone)/LevelLabel"));
                Assert.NotNull(game.Find("LevelContainer/StartLine(Clone)/StartPoint/Jeep(Clone)"));
            }

            // What the finish saved (the run ended without quitting).
            using (var again = GameHost.AtTheGarage(saves))
            {
                IPlayerModel player = again.Get<IPlayerModel>();
                LevelResultVo result = Assert.Single(player.Results);
                Assert.Equal(3, result.StarCount);
                Assert.InRange(result.ElapsedTime, 3f, 3.1f);
                Assert.Equal(2, player.LastLevelIndex);
                Assert.Equal(2, player.NextLevelIndex);
            }
        }

        [Theory]
        [InlineData(36, new[] { true, true, false }, "400")]
        [InlineData(42, new[] { true, false, false }, "100")]
        public void TheStarsComeFromTheTimeAgainstTheLevelTime(float seconds, bool[] stars, string coins)
        {
            // Level 1's time is 30 s: three stars up to 10% over it, two up to 30%, then one; the base
            // coins (100) four times for a first two stars.
            using (var game = GameHost.InALevel())
            {
                game.Race(seconds);
                game.Wait(5);

                Assert.Equal(stars.Count(s => s), game.Get<IPlayerModel>().Results[0].StarCount);
                Assert.Equal(stars, StarsShown(game));
                Assert.Equal(coins, game.Text("TotalCoinLabel"));
            }
        }

        [Fact]
        public void AWorseRunKeepsTheBestResult()
        {
            using (var game = GameHost.InALevel())
            {
                game.Race(3);
                game.Wait(5);
                float best = game.Get<IPlayerModel>().Results[0].ElapsedTime;

                game.Do("tap RetryButton");
                game.Wait(4);
                Assert.Equal("Level 1", game.Text("HudScreen(Clone)/LevelLabel"));
                game.Race(36);
                game.Wait(5);

                // This run shows its two stars and, with three stars won before, no star bonus.
                Assert.Equal(new[] { true, true, false }, StarsShown(game));
                Assert.Equal("100", game.Text("TotalCoinLabel"));
                LevelResultVo kept = Assert.Single(game.Get<IPlayerModel>().Results);
                Assert.Equal(3, kept.StarCount);
                Assert.Equal(best, kept.ElapsedTime);
                Assert.Equal(2, game.Get<IPlayerModel>().LastLevelIndex);
            }
        }

        [Fact]
        public void TheLastLevelEndsWithTheGameOverAlert()
        {
            using (var game = GameHost.InALevel(5))
            {
                game.Race(3);
                game.Wait(6);

                Assert.Null(game.Find("NextButton"));
                Assert.Equal("Congratulations!", game.Text("AlertPanel(Clone)/TitleLabel"));
                Assert.Equal("You have finished all levels. New levels are coming soon!", game.Text("AlertPanel(Clone)/DescriptionLabel"));
                Assert.Equal(5, game.Get<IPlayerModel>().Results.Count);

                game.Do("tap ConfirmButton");
                game.Do("tap MainMenuButton");
                game.Wait(3);
                Assert.Null(game.Find("AlertPanel(Clone)"));
                Assert.Equal(GameElement.GarageScreen, game.Get<IScreenModel>().Current);
            }
        }

        [Theory]
        [InlineData("YesButton", false)]
        [InlineData("NoButton", true)]
        public void ThePickedLevelAsksWhetherThePlayerLikesTheGame(string answer, bool neverAskAgain)
        {
            string saves;
            using (var game = new GameHost())
            {
                saves = game.SaveFolder;
                // The remote config, fetched at the start, picks every second level.
                FirebaseRemoteConfig.Published["ShowRateUsPanelAfterEveryLevel"] = "2";
                game.Wait(5);
                Assert.True(SpinWait.SpinUntil(() => GameConfig.ShowRateUsPanelAfterEveryLevel == 2, 2000));
                game.PlayLevel(2);

                game.Race(3);
                game.Wait(5);
                Assert.NotNull(game.Find("RateUsFirstStep(Clone)"));
                Assert.Null(game.Find("SuccessScreen(Clone)"));

                game.Do("tap " + answer);
                game.Wait(1);
                Assert.Null(game.Find("RateUsFirstStep(Clone)"));
                Assert.Equal(!neverAskAgain, game.Find("RateUsPanel(Clone)") != null);
                if (!neverAskAgain)
                {
                    game.Do("tap LaterButton");
                    game.Wait(1);
                }
                Assert.NotNull(game.Find("SuccessScreen(Clone)"));
                Assert.True(game.Find("NextButton").GetComponent<Button>().interactable);
            }

            using (var again = GameHost.AtTheGarage(saves))
            {
                Assert.Equal(neverAskAgain, again.Get<IPlayerModel>().NeverShowRate);
            }
        }

        [Theory]
        [InlineData(3, 0)]
        [InlineData(4, 1)]
        public void AnInterstitialFollowsTheFinishBeyondLevel3(int level, int interstitials)
        {
            using (var game = GameHost.InALevel(level))
            {
                game.Race(3);
                game.Wait(6);

                Assert.Equal(GameElement.SuccessScreen, game.Get<IScreenModel>().Current);
                Assert.Equal(interstitials, game.Logged("[GoogleMobileAds] InterstitialAd.Show"));
                Assert.Equal(interstitials, game.Logged("[Firebase] LogEvent endGameInterstitialSeen"));
            }
        }

        /// <summary>The stars that came in (their animation holds): left, middle, right.</summary>
        private static bool[] StarsShown(GameHost game)
        {
            return new[] { "StarLeft", "StarMiddle", "StarRight" }.Select(s => game.Find(s).GetComponent<Animation>().isPlaying).ToArray();
        }
    }
}
