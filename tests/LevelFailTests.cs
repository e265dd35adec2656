/*
 * Checkpoints and failing a level, from level 1's race: passing the checkpoint stores the race in the
 * game model; a fall after it offers the continue panel, whose Pay and Watch restart from the
 * checkpoint with the start countdown (the car's respawn effect); a fail with no checkpoint left
 * shows the fail screen (the icon and title of each fail type: fall, explosion, stuck, time up) with
 * Retry, Main menu, Upgrade and Settings, and its interstitial once a minute; each fail damages the car, ten
 * bring up the garage's damaged-car popup; time running out opens the time-is-up popup, whose
 * Pay and Watch buy more time while the game stands still. Then the branches: too few coins, a
 * skipped or failed ad, the offers' Retry and Close, their countdowns running out, a fail after the
 * audio manager is gone.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using Assets.Scripts.View.Menu;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds its own GameHost inside a using block and drives it with text commands:
    /// "enter X" fires the trigger named X on the car, "tap X" presses the button at path X, and
    /// Wait advances game time by the given seconds. The asserts then read the models that
    /// GameHost.Get returns, the objects that Find returns and the strings that Logged counts.
    /// </summary>
    public class LevelFailTests
    {
        /// <summary>Level 1 with the clock running, two coins picked and the checkpoint passed; with the ad
        /// networks' outcomes, as GameHost.InALevel with the outcomes set before the networks load.</summary>
        private static GameHost PastTheCheckpoint(AdOutcome admob = AdOutcome.Watched, ShowResult unity = ShowResult.Finished)
        {
            GameHost game = new GameHost();
            RewardBasedVideoAd.Outcome = admob;
            Advertisement.Outcome = unity;
            game.Wait(5);
            game.PlayLevel();
            // Entering TimerStarter starts the level clock, and the second that passes before the
            // coins is already taken from the time the checkpoint will store.
            game.Do("enter TimerStarter");
            game.Wait(1);
            PickTwoCoins(game);
            game.Do("enter CheckPoint(Clone)");
            return game;
        }

        /// <summary>
        /// The two waits add 0.5 s of game time, and the time checks of the callers include it;
        /// both pickups count, as the model later reports two coins at the checkpoint.
        /// </summary>
        private static void PickTwoCoins(GameHost game)
        {
            game.Do("enter CoinModel");
            game.Wait(0.1f);
            game.Do("enter CoinModel");
            game.Wait(0.4f);
        }

        /// <summary>
        /// Each fail type is brought about the way the game detects it, and the three seconds at
        /// the end give the game time to bring up the fail screen, the continue panel or the
        /// time-is-up popup before the caller asserts.
        /// </summary>
        private static void Fail(GameHost game, FailType type)
        {
            switch (type)
            {
                case FailType.FellDown:
                    game.Do("enter FailPlane");
                    break;
                case FailType.Exploded:
                    game.Do("enter ExplosionTrigger");
                    break;
                case FailType.Stuck:
                    // The car on its roof: no wheel on the ground for GameConfig.StuckTime.
                    foreach (WheelCollider wheel in game.Car.GetComponentsInChildren<WheelCollider>())
                    {
                        // Every wheel is marked off the ground, so the stuck check sees no contact
                        // for the whole wait below; the cast is needed because Wait takes a float.
                        wheel.isGrounded = false;
                    }
                    game.Wait((float)GameConfig.StuckTime);
                    break;
                case FailType.TimeisUp:
                    RunOutOfTime(game);
                    break;
            }
            // The offers' countdown labels that tests read after Fail already include these three
            // seconds.
            game.Wait(3);
        }

        private static void RunOutOfTime(GameHost game)
        {
            // The remaining time is read at the moment of the call, so after bought time this
            // waits for the new amount; the extra half second takes the clock past zero.
            game.Wait(game.Get<IGameModel>().RemainingTime + 0.5f);
        }

        private static bool Interactable(GameHost game, string button)
        {
            return game.Find(button).GetComponent<Button>().interactable;
        }

        /// <summary>
        /// After a continue the car stands on the stored checkpoint, the clock is back at the time
        /// stored there (to two decimals), the run's coins are back at the two picked before it,
        /// and CheckPointUsed is set, which is why a second fall in the same run ends on the fail
        /// screen.
        /// </summary>
        private static void AssertAtTheCheckpoint(GameHost game)
        {
            IGameModel model = game.Get<IGameModel>();
            Assert.Equal(model.LastCheckPoint.transform.position, game.Car.transform.position);
            Assert.Equal(model.CheckPointTimeRemaining, model.RemainingTime, 2);
            Assert.Equal(2, model.LastResult.CollectedCoin);
            Assert.True(model.CheckPointUsed);
        }

        [Fact]
        public void PassingTheCheckpointStoresTheRace()
        {
            using (GameHost game = GameHost.InALevel())
            {
                IGameModel model = game.Get<IGameModel>();
                game.Do("enter TimerStarter");
                PickTwoCoins(game);
                // The time pickup is entered before the checkpoint, so the checkpoint stores a
                // timer count of 1.
                game.Do("enter TimerPickUp(Clone)");
                game.Wait(2);
                // No wait follows the checkpoint, so the stored time and remaining time can be
                // compared with the current ones within 0.1 s.
                game.Do("enter CheckPoint(Clone)");

                // LastCheckPoint is the checkpoint's StartPoint child, not the checkpoint object
                // itself.
                Transform startPoint = game.Find("CheckPoint(Clone)/StartPoint").transform;
                Assert.Equal(startPoint.position, model.LastCheckPoint.transform.position);
                Assert.Equal(model.CurrentTime, model.CheckPointTime, 0.1f);
                Assert.Equal(model.RemainingTime, model.CheckPointTimeRemaining, 0.1f);
                Assert.Equal(2, model.CheckPointCoin);
                Assert.Equal(1, model.CheckPointTimerCount);
                // Passing the checkpoint lights its light object, removes its coin and disables
                // its collider, so it cannot be passed a second time.
                Assert.NotNull(game.Find("CheckPoint(Clone)/CheckpointAlevi"));
                Assert.Null(game.Find("CheckPoint(Clone)/CheckpointCoin"));
                Assert.False(game.Find("CheckPoint(Clone)").GetComponent<Collider>().enabled);
            }
        }

        [Fact]
        public void AFallAfterTheCheckpointOffersToContinueAndPayingRestartsFromIt()
        {
            using (GameHost game = PastTheCheckpoint())
            {
                IGameModel model = game.Get<IGameModel>();
                IPlayerModel player = game.Get<IPlayerModel>();
                // The coins are read before the fall so the price taken by Pay can be checked
                // exactly.
                int coins = player.Coin;
                // The level's first start is no respawn.
                Assert.False(game.Car.GetComponent<Animation>().isPlaying);
                Fail(game, FailType.FellDown);

                Assert.Equal(GameElement.ContinuePanel, game.Get<IScreenModel>().Current);
                Assert.Equal(FailType.FellDown, model.FailType);
                Assert.Equal(GameConfig.checkPointContinuePrice.ToString(), game.Text("PayButton/PriceLabel"));
                // The level starts at 45 s (the Retry test reads 45). Passing the checkpoint took
                // 1 s plus the coins' 0.5 s, so it stored 43.5 s, shown as 00:43.
                Assert.StartsWith("Time left at the last checkpoint: 00:43.", game.Text("LastCheckPointTimeLabel"));
                // This is read after Fail's three seconds; the countdown test below shows the
                // label reaching 00:00 8.7 s later.
                Assert.Equal("00:08", game.Text("ContinuePanel(Clone)/TimeLabel"));

                game.Do("tap PayButton");
                game.Wait(1);
                Assert.Equal(coins - GameConfig.checkPointContinuePrice, player.Coin);
                Assert.Equal(GameElement.HudScreen, game.Get<IScreenModel>().Current);
                Assert.NotNull(game.Find("Jeep(Clone)"));
                AssertAtTheCheckpoint(game);
                // One second after Pay, the start countdown shows 2, and the car's animation (its
                // respawn effect) is already playing.
                Assert.Equal("2", game.Text("StartCountDown/TimerText"));
                Assert.True(game.Car.GetComponent<Animation>().isPlaying);
                // Once the countdown ends, the state is Playing and the vehicle controller is
                // enabled again.
                game.Wait(2);
                Assert.Equal(GameState.Playing, model.State);
                Assert.True(game.Car.GetComponent<EVP.VehicleController>().enabled);
                // The respawn effect ends with the car's body shown.
                game.Wait(6);
                Assert.False(game.Car.GetComponent<Animation>().isPlaying);
                Assert.True(game.Car.transform.Find("Body").gameObject.activeSelf);

                // The checkpoint continues once a run: the next fall ends on the fail screen.
                Fail(game, FailType.FellDown);
                Assert.Equal(GameElement.FailScreen, game.Get<IScreenModel>().Current);
            }
        }

        [Fact]
        public void TheContinuePanelsWatchRestartsFromTheCheckpointAfterTheAd()
        {
            using (GameHost game = PastTheCheckpoint())
            {
                int coins = game.Get<IPlayerModel>().Coin;
                Fail(game, FailType.Exploded);
                // The Watch button is usable here because the ad outcome set by PastTheCheckpoint
                // is a watched ad.
                Assert.True(Interactable(game, "ContinuePanel(Clone)/WatchButton"));

                game.Do("tap WatchButton");
                // Two seconds after the tap the ad is still running, so the panel stays current;
                // after two more seconds the show and the Firebase event are each logged once and
                // the game is back on the HUD.
                game.Wait(2);
                Assert.Equal(GameElement.ContinuePanel, game.Get<IScreenModel>().Current);
                game.Wait(2);
                Assert.Equal(1, game.Logged("[GoogleMobileAds] RewardBasedVideoAd.Show"));
                Assert.Equal(1, game.Logged("[Firebase] LogEvent checkpointVideoClicked"));
                Assert.Equal(GameElement.HudScreen, game.Get<IScreenModel>().Current);
                // Watching costs nothing, so the coin count is the same as before the fail.
                Assert.Equal(coins, game.Get<IPlayerModel>().Coin);
                AssertAtTheCheckpoint(game);
            }
        }

        [Fact]
        public void AFallRewindsTheCameraToWhereItWasThreeSecondsBefore()
        {
            using (GameHost game = GameHost.InALevel())
            {
                game.Do("enter TimerStarter");
                Vector3 before = Camera.main.transform.position;
                // The car goes on, the camera after it; two seconds later it falls.
                game.Car.transform.position += new Vector3(0, 0, 50);
                game.Wait(2);
                Assert.True(Camera.main.transform.position.z > before.z + 40);
                game.Do("enter FailPlane");
                game.Wait(2.5f);
                // Two and a half seconds after the fall the camera is back within one unit of the
                // place it had before the car moved.
                Assert.InRange(Vector3.Distance(before, Camera.main.transform.position), 0f, 1f);
            }
        }

        [Fact]
        public void AFailWithNoCheckpointShowsTheFailScreenWhoseRetryStartsOver()
        {
            using (GameHost game = GameHost.InALevel())
            {
                game.Do("enter TimerStarter");
                // No checkpoint was passed, so the fall goes straight to the fail screen without
                // the continue panel.
                Fail(game, FailType.FellDown);
                Assert.Equal(GameElement.FailScreen, game.Get<IScreenModel>().Current);
                Assert.Equal(FailType.FellDown, game.Get<IGameModel>().FailType);
                Assert.Equal("explosionIcon", game.Find("FailScreen(Clone)/Panel/Icon").GetComponent<Image>().sprite.name);
                Assert.Equal("You fell!", game.Text("FailScreen(Clone)/Panel/TitleLabel"));

                game.Do("tap RetryButton");
                game.Wait(3);
                Assert.Equal(GameElement.HudScreen, game.Get<IScreenModel>().Current);
                Assert.Equal(GameState.Playing, game.Get<IGameModel>().State);
                // Retry puts a new car at the start line's StartPoint and resets the clock to the
                // level's full 45 seconds.
                Assert.NotNull(game.Find("LevelContainer/StartLine(Clone)/StartPoint/Jeep(Clone)"));
                Assert.Equal("45", game.Text("TimeLabelSeconds"));
            }
        }

        [Fact]
        public void AFailAfterTheAudioManagerIsGoneStillShowsTheFailScreen()
        {
            using (GameHost game = GameHost.InALevel())
            {
                // Its mediator is removed with it.
                UnityEngine.Object.Destroy(game.Find("AudioManager"));
                game.Do("enter TimerStarter");
                Fail(game, FailType.FellDown);

                Assert.Equal(GameElement.FailScreen, game.Get<IScreenModel>().Current);
            }
        }

        [Fact]
        public void TheFailScreenShowsAnInterstitialOnlyOnceAMinute()
        {
            using (GameHost game = GameHost.InALevel())
            {
                // The timer is not started here; a fall still fails the level.
                Fail(game, FailType.FellDown);
                game.Do("tap RetryButton");
                game.Wait(4);
                // The first fail's interstitial is logged only after Retry and its four seconds.
                Assert.Equal(1, game.Logged("[GoogleMobileAds] InterstitialAd.Show"));
                Assert.Equal(1, game.Logged("[Firebase] LogEvent failGameInterstitialSeen"));

                // Failed again within the minute: its Settings shows no ad.
                Fail(game, FailType.FellDown);
                // The second fail comes within a minute of the first ad, so the ad count stays at
                // 1 even after leaving through Settings.
                game.Do("tap FailScreen(Clone)/Panel/SettingsButton");
                game.Wait(1);
                Assert.Equal(GameElement.SettingsScreen, game.Get<IScreenModel>().Current);
                Assert.Equal(1, game.Logged("[GoogleMobileAds] InterstitialAd.Show"));
            }
        }

        [Theory]
        [InlineData("MainMenuButton", ShopType.Car)]
        [InlineData("UpgradeButton", ShopType.Upgrade)]
        public void TheFailScreenLeavesForTheGarage(string button, ShopType shop)
        {
            using (GameHost game = GameHost.InALevel())
            {
                Fail(game, FailType.FellDown);
                game.Do("tap " + button);
                game.Wait(5);
                Assert.Equal(GameElement.GarageScreen, game.Get<IScreenModel>().Current);
                // Both buttons lead to the garage, but each one opens it on a different shop.
                Assert.Equal(shop, game.Find("GarageScreen(Clone)").GetComponent<GarageScreenView>().SelectedShop);
            }
        }

        [Fact]
        public void EachFailDamagesTheCarAndTheTenthBringsUpTheDamagedCarPopup()
        {
            using (GameHost game = GameHost.AtTheGarage())
            {
                // Each pass plays a level from the garage, fails it once and returns through Main
                // menu, so vehicle 1's damage rises by one per pass up to GameConfig.MaxCarDamage.
                for (int i = 1; i <= GameConfig.MaxCarDamage; i++)
                {
                    game.PlayLevel();
                    Fail(game, FailType.FellDown);
                    Assert.Equal(i, game.Get<IPlayerModel>().GetVehicleById(1).Damage);
                    game.Do("tap MainMenuButton");
                    game.Wait(5);
                }
                // With the car fully damaged, Next at the garage opens the damaged-car popup
                // instead of starting a level.
                game.Do("tap NextButton");
                game.Wait(1);
                Assert.NotNull(game.Find("VehicleDamaged(Clone)"));
            }
        }

        /// <summary>The other fail types than the fall (above).</summary>
        [Theory]
        [InlineData(FailType.Exploded, "explosionIcon", "Exploded!")]
        [InlineData(FailType.Stuck, "damagedIcon", "Stuck!")]
        [InlineData(FailType.TimeisUp, null, "Time is up!")]
        public void EachOtherFailTypeHasItsIconAndTitle(FailType type, string icon, string title)
        {
            using (GameHost game = GameHost.InALevel())
            {
                game.Do("enter TimerStarter");
                // The first time up opens the popup, and buying time with the start coins resumes
                // the race; the Fail call below then runs out the new time, which fails the level.
                if (type == FailType.TimeisUp)
                {
                    // The time-is-up popup comes once a run; the second time up fails.
                    RunOutOfTime(game);
                    game.Do("tap BuyTimeButton");
                    game.Wait(2);
                }
                Fail(game, type);

                Assert.Equal(GameElement.FailScreen, game.Get<IScreenModel>().Current);
                Assert.Equal(type, game.Get<IGameModel>().FailType);
                // The time-up icon is expected to have no sprite, so the null-conditional yields
                // null instead of throwing.
                Assert.Equal(icon, game.Find("FailScreen(Clone)/Panel/Icon").GetComponent<Image>().sprite?.name);
                Assert.Equal(title, game.Text("FailScreen(Clone)/Panel/TitleLabel"));
            }
        }

        [Fact]
        public void TimeUpOpensThePopupWhoseCountdownRunsWhileTheGameStandsAndPayBuysTime()
        {
            using (GameHost game = GameHost.InALevel())
            {
                IGameModel model = game.Get<IGameModel>();
                IPlayerModel player = game.Get<IPlayerModel>();
                int coins = player.Coin;
                game.Do("enter TimerStarter");
                RunOutOfTime(game);

                Assert.NotNull(game.Find("PopupContainer/TimeIsUp(Clone)"));
                // While the popup is open the time scale is zero, so the race stands still.
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal(GameConfig.TimeIsUpContinuePrice.ToString(), game.Text("BuyTimeButton/PriceLabel"));
                game.Wait(2);
                // Two seconds later the popup's countdown label reads 00:08.
                Assert.Equal("00:08", game.Text("TimeIsUp(Clone)/TimeLabel"));

                game.Do("tap BuyTimeButton");
                Assert.Null(game.Find("TimeIsUp(Clone)"));
                Assert.Equal(coins - GameConfig.TimeIsUpContinuePrice, player.Coin);
                // Right after the tap, the clock is set to the prize time (compared to whole
                // seconds).
                Assert.Equal(GameConfig.CountDownWatchPrizeTimeInSeconds, model.RemainingTime, 0);
                game.Wait(2);
                Assert.Equal(GameState.Playing, model.State);
                Assert.Equal(1f, Time.timeScale);
                // Two seconds later the game is Playing at normal speed and the clock is between
                // 18 and 20 s, so it is counting down again from the bought time.
                Assert.InRange(model.RemainingTime, 18f, 20f);
            }
        }

        [Fact]
        public void TheTimeUpPopupsWatchGivesTimeAfterTheAd()
        {
            using (GameHost game = GameHost.InALevel())
            {
                int coins = game.Get<IPlayerModel>().Coin;
                game.Do("enter TimerStarter");
                RunOutOfTime(game);

                game.Do("tap TimeIsUp(Clone)/WatchButton");
                // The four seconds cover the ad; when it ends the popup is gone and the event is
                // logged, and no coins are taken.
                game.Wait(4);
                Assert.Null(game.Find("TimeIsUp(Clone)"));
                Assert.Equal(1, game.Logged("[Firebase] LogEvent timeIsUpVideoWatch"));
                Assert.Equal(coins, game.Get<IPlayerModel>().Coin);
                game.Wait(2);
                Assert.Equal(GameState.Playing, game.Get<IGameModel>().State);
                Assert.InRange(game.Get<IGameModel>().RemainingTime, 18f, 20f);
            }
        }

        [Theory]
        [InlineData(FailType.FellDown, "ContinuePanel(Clone)", "PayButton")]
        [InlineData(FailType.TimeisUp, "TimeIsUp(Clone)", "BuyTimeButton")]
        public void WithTooFewCoinsThePayButtonDoesNothing(FailType type, string offer, string button)
        {
            using (GameHost game = PastTheCheckpoint())
            {
                IPlayerModel player = game.Get<IPlayerModel>();
                // The balance is set to one coin short of the price this offer asks for.
                int coins = (type == FailType.FellDown ? GameConfig.checkPointContinuePrice : GameConfig.TimeIsUpContinuePrice) - 1;
                player.Coin = coins;
                // The fall ends on the continue panel; time running out from the start trigger on the time-is-up popup.
                Fail(game, type);
                // With too few coins the button is not interactable, so the tap below leaves the
                // offer open and the coins unchanged.
                Assert.False(Interactable(game, offer + "/" + button));

                game.Do("tap " + offer + "/" + button);
                game.Wait(1);
                Assert.NotNull(game.Find(offer));
                Assert.Equal(coins, player.Coin);
            }
        }

        [Theory]
        [InlineData(AdOutcome.Closed, ShowResult.Finished)]
        [InlineData(AdOutcome.FailedToLoad, ShowResult.Failed)]
        public void ASkippedOrFailedAdStartsOverWithoutTheCheckpoint(AdOutcome admob, ShowResult unity)
        {
            // Each case sets the outcomes of both ad networks before they load.
            using (GameHost game = PastTheCheckpoint(admob, unity))
            {
                Fail(game, FailType.FellDown);
                game.Do("tap WatchButton");
                game.Wait(4);

                // An ad that is not watched to the end restarts the race at the start line, clears
                // the stored checkpoint and logs no checkpoint video event.
                Assert.Equal(GameElement.HudScreen, game.Get<IScreenModel>().Current);
                Assert.Null(game.Get<IGameModel>().LastCheckPoint);
                Assert.False(game.Get<IGameModel>().CheckPointUsed);
                Assert.NotNull(game.Find("LevelContainer/StartLine(Clone)/StartPoint/Jeep(Clone)"));
                Assert.Equal(0, game.Logged("[Firebase] LogEvent checkpointVideoClicked"));
            }
        }

        [Theory]
        [InlineData(FailType.FellDown, "ContinuePanel(Clone)/RetryButton", GameElement.HudScreen)]
        [InlineData(FailType.FellDown, "ContinuePanel(Clone)/CloseButton", GameElement.GarageScreen)]
        [InlineData(FailType.TimeisUp, "TimeIsUp(Clone)/RetryButton", GameElement.HudScreen)]
        [InlineData(FailType.TimeisUp, "TimeIsUp(Clone)/CloseButton", GameElement.GarageScreen)]
        public void TheOffersRetryFromTheStartOrCloseToTheGarage(FailType type, string button, GameElement screen)
        {
            using (GameHost game = PastTheCheckpoint())
            {
                // The time-is-up popup appears as soon as the clock passes zero, so no extra wait
                // is needed; the fall needs Fail and its three seconds.
                if (type == FailType.TimeisUp)
                {
                    RunOutOfTime(game);
                }
                else
                {
                    Fail(game, type);
                }
                game.Do("tap " + button);
                game.Wait(5);

                Assert.Equal(screen, game.Get<IScreenModel>().Current);
                Assert.Null(game.Get<IGameModel>().LastCheckPoint);
                // The time scale is back at 1 after either button, including after the time-is-up
                // popup, which had set it to zero.
                Assert.Equal(1f, Time.timeScale);
                if (screen == GameElement.HudScreen)
                {
                    Assert.NotNull(game.Find("LevelContainer/StartLine(Clone)/StartPoint/Jeep(Clone)"));
                    Assert.Equal(GameState.Playing, game.Get<IGameModel>().State);
                }
            }
        }

        [Theory]
        [InlineData(FailType.FellDown, "ContinuePanel(Clone)/TimeLabel", "You fell!")]
        [InlineData(FailType.TimeisUp, "TimeIsUp(Clone)/TimeLabel", "Time is up!")]
        public void TheOffersCountdownRunningOutShowsTheFailScreen(FailType type, string label, string title)
        {
            using (GameHost game = PastTheCheckpoint())
            {
                // The time-up case waits 1.5 s after the clock runs out, and the fall case goes
                // through Fail's three seconds. After each, 8.7 s more brings the offer's label to
                // 00:00.
                if (type == FailType.TimeisUp)
                {
                    RunOutOfTime(game);
                    game.Wait(1.5f);
                }
                else
                {
                    Fail(game, type);
                }
                game.Wait(8.7f);
                Assert.Equal("00:00", game.Text(label));
                // Two seconds after the countdown ends, the fail screen is shown with the title of
                // the fail type that opened the offer.
                game.Wait(2);
                Assert.Equal(GameElement.FailScreen, game.Get<IScreenModel>().Current);
                Assert.Equal(title, game.Text("FailScreen(Clone)/Panel/TitleLabel"));
            }
        }
    }
}
