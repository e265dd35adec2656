/*
 * Ads, analytics, remote config, notifications, the network check and the social service, as the
 * Main scene joins them: the garage's rewarded ad for a car too dear (watched: the prize, the reward
 * panel and its OK, the save; skipped; the first network without an ad; neither network with an ad
 * to show: the try-later alert), a rewarded video watched to the end still rewarded once closed, the
 * ad service of the pause test scene with its AdMob and Unity adapters and its wait for a close that
 * flushing the callbacks ends, analytics reaching both SDKs with Firebase's offline queue, a
 * published remote value applied at start and fetched again when the garage opens after an offline
 * start, the gift button and the share service following the connection, the local notifications,
 * and the profile's Facebook button logging in and out. The pause screen's interstitial is in
 * LevelPauseTests, reached from a race.
 */
using System;
using System.Linq;
using System.Threading;
using Assets.SimpleAndroidNotifications;
using Assets.Scripts.Config;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Enums;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.NetConnection;
using Assets.Scripts.Service.Share;
using Assets.Scripts.Service.Social;
using Firebase.RemoteConfig;
using GoogleMobileAds.Api;
using NordeTia;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test and calls Dispose after it, so each test starts
    /// from the reachability and watch-ad prize that the previous test found, even after going
    /// offline or receiving a remote value.
    /// </summary>
    public class AdsServicesTests : IDisposable
    {
        /// <summary>
        /// Read when the instance is built, before any remote value arrives, so that Dispose can
        /// put it back. The remote-config tests set it to 800, and the offline test expects 500.
        /// </summary>
        private readonly int _prize = GameConfig.garageWatchAdCoinPrize;

        public void Dispose()
        {
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            GameConfig.garageWatchAdCoinPrize = _prize;
        }

        /// <summary>
        /// Casts the first context the same way GameHost.Get does. Only the dispatcher is used
        /// here, to count connection changes.
        /// </summary>
        private static MVCSContext Main
        {
            get { return (MVCSContext)Context.firstContext; }
        }

        // Garage: the car shop's second next car (the Buggy, 15000) is dearer than a new player's coins.
        private static void BuyTheBuggy(GameHost game)
        {
            // Two taps of Next reach the second next car. Buying it while too poor opens the
            // watch-ad panel that WatchTheAd taps. Each one-second wait lets the next screen
            // appear.
            game.Do("tap NextCarButton");
            game.Wait(1);
            game.Do("tap NextCarButton");
            game.Wait(1);
            game.Do("tap BuyButton");
            game.Wait(1);
        }

        // The garage opened again: Next, then the route's Garage button.
        private static void BackToTheGarage(GameHost game)
        {
            // The three-second waits cover the screen transitions out of the garage and back into
            // it.
            game.Do("tap NextButton");
            game.Wait(3);
            game.Do("tap GarageButton");
            game.Wait(3);
        }

        private static void WatchTheAd(GameHost game)
        {
            game.Do("tap WatchAdPanel(Clone)/WatchButton");
            // Five seconds covers the ad playing, its result callback and the reward panel
            // appearing.
            game.Wait(5);
        }

        [Fact]
        public void WatchingTheAdForACarTooDearGivesThePrizeWithTheRewardPanelAndSaves()
        {
            using (var game = new GameHost())
            {
                game.Wait(5);
                BuyTheBuggy(game);
                WatchTheAd(game);

                // A new player's 5000 coins plus the 500 prize makes 5500. The skipped-ad row
                // below shows the 5000 start.
                Assert.Equal(5500, game.Get<IPlayerModel>().Coin);
                Assert.Equal("5500", game.Text("SoftCurrencyLabel"));
                Assert.Equal("500", game.Text("RewardPanel(Clone)/DescriptionLabel"));
                // OK closes the reward panel. Each SDK then holds exactly one event for the click.
                game.Do("tap OkButton");
                Assert.Null(game.Find("RewardPanel(Clone)"));
                Assert.Equal(1, game.Logged("[Firebase] LogEvent mainMenuRewardedVideoClicked"));
                Assert.Equal(1, game.Logged("[Facebook] LogAppEvent mainMenuRewardedVideoClicked"));

                // A second start on the same save folder reads what the first game saved. 5500
                // there proves the prize was written, not only held in memory.
                using (var next = new GameHost(saveFolder: game.SaveFolder))
                {
                    next.Wait(5);
                    Assert.Equal(5500, next.Get<IPlayerModel>().Coin);
                }
            }
        }

        /// <summary>
        /// Row one: AdMob closes without a reward, so nothing is paid and no panel shows. Row two:
        /// AdMob fails to load and Unity plays to the end, so the prize comes through Unity. Row
        /// three: both networks fail, so the try-later alert shows.
        /// </summary>
        [Theory]
        [InlineData(AdOutcome.Closed, ShowResult.Finished, 5000, null)]
        [InlineData(AdOutcome.FailedToLoad, ShowResult.Finished, 5500, "RewardPanel(Clone)")]
        [InlineData(AdOutcome.FailedToLoad, ShowResult.Failed, 5000, "AlertPanel(Clone)")]
        public void ASkippedAdGivesNothingTheNextNetworkStandsInAndNoAdAsksToTryLater(AdOutcome admob, ShowResult unity, int coins, string panel)
        {
            using (var game = new GameHost())
            {
                // Both outcomes are set before the start, so the ads that load during the first
                // five seconds already end this way.
                RewardBasedVideoAd.Outcome = admob;
                Advertisement.Outcome = unity;
                game.Wait(5);
                BuyTheBuggy(game);
                WatchTheAd(game);

                Assert.Equal(coins, game.Get<IPlayerModel>().Coin);
                // SingleOrDefault gives the one panel present, or null if neither is. If both were
                // open it would throw and fail the test.
                Assert.Equal(panel, new[] { "RewardPanel(Clone)", "AlertPanel(Clone)" }.SingleOrDefault(name => game.Find(name) != null));
                if (panel == "AlertPanel(Clone)")
                {
                    Assert.Equal("Try again later", game.Text("AlertPanel(Clone)/TitleLabel"));
                }
            }
        }

        [Fact]
        public void TheAdServiceOfThePauseTestSceneShowsItsUnityAdAndClosesWithTheReward()
        {
            using (GameHost game = GameHost.InATestScene("PauseScreenTest"))
            {
                // The zone ids are set before Init, as the pause test scene's own code would do.
                IAdService ads = game.Get<IAdService>();
                ads.InterstitialZoneId = "interstitial";
                ads.RewardedZoneId = "rewardedVideo";
                ads.Init();
                game.Wait(2);
                // Two seconds gives the Unity ad time to become ready after Init.
                Assert.True(ads.IsInterstitialAdAvailable());
                // The listener is added before Show, so the close event cannot be missed.
                var heard = game.Heard(AdEvent.AdClosed);

                ads.RequestType = AdRewardType.Coin;
                Assert.True(ads.ShowRewardBasedVideo(AdShowType.Now));
                game.Wait(5);

                // AdClosed carries no data, so Heard records its key. Exactly one close is
                // expected.
                Assert.Equal(new object[] { AdEvent.AdClosed }, heard);
                // The reward type asked for in RequestType is what the closed video reports as
                // earned.
                Assert.Equal(AdRewardType.Coin, ads.RewardType);
            }
        }

        [Fact]
        public void FlushingTheCallbacksEndsTheWaitForTheAdToClose()
        {
            using (GameHost game = GameHost.InATestScene("PauseScreenTest"))
            {
                IAdService ads = game.Get<IAdService>();
                ads.RewardedZoneId = "rewardedVideo";
                ads.Init();
                game.Wait(2);
                var heard = game.Heard(AdEvent.AdClosed);

                Assert.True(ads.ShowRewardBasedVideo(AdShowType.Now));
                // Flushing straight after Show drops the pending callbacks. No AdClosed is heard,
                // even though the ad still plays out during the wait.
                ads.FlushCallbacks();
                game.Wait(5);

                Assert.Empty(heard);
            }
        }

        [Fact]
        public void ARewardedVideoWatchedToTheEndIsStillRewardedOnceClosed()
        {
            using (GameHost game = GameHost.AtTheGarage())
            {
                // GameHost cleared Ads.instance, so this is the instance made during this game's
                // start.
                Ads.instance.ShowRewarded();
                // Played, rewarded, then closed half a second later.
                game.Wait(4);

                Assert.Equal(AdResult.Rewarded, Ads.instance.GetRewardedResult());
            }
        }

        [Fact]
        public void AnalyticsReachBothSdksAndFirebaseKeepsOfflineEventsUntilTheyAreSent()
        {
            using (var game = new GameHost())
            {
                game.Wait(5);
                // Offline only after the start, so the earlier start-up events were sent online.
                // One Next reaches a car the player can afford.
                Application.internetReachability = NetworkReachability.NotReachable;
                game.Do("tap NextCarButton");
                game.Wait(1);
                game.Do("tap BuyButton");
                game.Wait(1);
                game.Do("tap PurchasePanel(Clone)/ConfirmButton");
                game.Wait(1);

                // Facebook logs at once while offline, but Firebase holds the purchase event back.
                Assert.Equal(1, game.Logged("[Facebook] LogAppEvent car"));
                Assert.Equal(0, game.Logged("[Firebase] LogEvent carPurchased"));

                Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
                // As a level's success sends them.
                game.Get<IApplicationLogger>().SendOfflineLogs();
                // A second send still leaves exactly one logged event, so the first send emptied
                // Firebase's queue.
                game.Get<IApplicationLogger>().SendOfflineLogs();

                Assert.Equal(1, game.Logged("[Firebase] LogEvent carPurchased"));
            }
        }

        [Fact]
        public void APublishedValueIsAppliedAtStart()
        {
            using (var game = new GameHost())
            {
                // Published before the first wait, so the fetch made during the start sees 800.
                FirebaseRemoteConfig.Published["garageWatchAdCoinPrize"] = "800";
                game.Wait(5);
                // The fetch's continuation runs on a worker thread, as on a device.
                Assert.True(SpinWait.SpinUntil(() => GameConfig.garageWatchAdCoinPrize == 800, 2000));
                Assert.Equal(1, game.Logged("[Firebase] RemoteConfig.SetDefaults"));
            }
        }

        [Fact]
        public void AFetchThatFailedOfflineIsMadeAgainWhenTheGarageOpens()
        {
            using (var game = new GameHost())
            {
                FirebaseRemoteConfig.Published["garageWatchAdCoinPrize"] = "800";
                Application.internetReachability = NetworkReachability.NotReachable;
                game.Wait(5);
                // The fetch failed while offline, so the prize keeps its value of 500.
                Assert.Equal(500, GameConfig.garageWatchAdCoinPrize);

                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                // Reopening the garage while back online triggers the fetch again.
                BackToTheGarage(game);

                Assert.True(SpinWait.SpinUntil(() => GameConfig.garageWatchAdCoinPrize == 800, 2000));
            }
        }

        [Fact]
        public void TheGiftButtonAndTheShareServiceFollowTheConnection()
        {
            using (var game = new GameHost())
            {
                game.Wait(5);
                int changes = 0;
                // Counts StatusChanged events from now on. Going offline and back online should
                // give exactly two.
                Main.dispatcher.AddListener(NetConnectionEvent.StatusChanged, () => changes++);
                // The baseline count lets the offline share be checked as adding nothing.
                int shared = NativeShare.Shared.Count;
                Assert.NotNull(game.Find("GiftButton"));

                Application.internetReachability = NetworkReachability.NotReachable;
                game.Get<IShareService>().Share("offline");
                // By the time the garage has reopened, the change has been noticed and the gift
                // button is gone.
                BackToTheGarage(game);

                Assert.Equal(1, changes);
                Assert.Null(game.Find("GiftButton"));
                Assert.Equal(shared, NativeShare.Shared.Count);

                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                BackToTheGarage(game);
                game.Get<IShareService>().Share("online");

                Assert.Equal(2, changes);
                Assert.NotNull(game.Find("GiftButton"));
                // Only the beginning is checked, since the shared line starts with the message
                // that was passed in.
                Assert.StartsWith("online", NativeShare.Shared.Last());
            }
        }

        [Fact]
        public void TheStartSchedulesTheComeBackNotifications()
        {
            using (var game = new GameHost())
            {
                game.Wait(1);

                // The first word of each scheduled line is a TimeSpan in days.hh:mm:ss form. The
                // expected order is one, two, three, seven and thirty days ahead.
                Assert.Equal(new[] { "1.00:00:00", "2.00:00:00", "3.00:00:00", "7.00:00:00", "30.00:00:00" }, NotificationManager.Scheduled.Select(n => n.Split(' ')[0]));
                Assert.All(NotificationManager.Scheduled, n => Assert.EndsWith("New levels ready ! Come back and play...", n));
            }
        }

        [Fact]
        public void TheProfilesFacebookButtonLogsInAndOut()
        {
            using (var game = GameHost.AtTheGarage())
            {
                game.Do("tap ProfileButton");
                game.Wait(1);

                // Each tap toggles the login. The button label shows the action the next tap will
                // take.
                game.Do("tap FacebookButton");
                Assert.True(game.Get<ISocialService>().Connected);
                Assert.Equal("Disconnect", game.Text("FacebookButtonLabel"));

                game.Do("tap FacebookButton");
                Assert.False(game.Get<ISocialService>().Connected);
                Assert.Equal("Connect", game.Text("FacebookButtonLabel"));
            }
        }
    }
}
