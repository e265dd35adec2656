/*
 * The garage's rewards and outside screens, driven as the Player drives them: the daily reward (the
 * gift's countdown, today's claim paid, the streak advanced and saved at once, the streak's wrap and
 * its cancellation by the time server's clock, no second claim the same day, the gift hidden offline and
 * the reward clock then from this machine's),
 * the store (an add-currency button, the products of the purchase service, a purchase, Close and
 * Escape back to the garage, a purchase in a store opened again answered once), the
 * messages screen with the garage's unread count, the profile screen's tabs, and rate-us (the
 * first-step popup's Yes; the rate-us panel: Rate, Later, Don't ask).
 */
using System;
using System.Linq;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Message;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Service.Purchase;
using Assets.Scripts.Config;
using Assets.Scripts.Event;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Plays the garage's outside screens through GameHost. Taps and keys go in as Do commands, and
    /// Wait lets the game run. Results are read back from the models Get returns, from UI texts,
    /// from Find (null once an object is gone) and from Logged counts. Persistence is checked by
    /// keeping SaveFolder and starting a second host on it after the first is disposed, so those
    /// tests run two sessions over one save. The time server offset and network reachability are
    /// static settings, changed inside try/finally. Coin expectations take 5000 as a fresh game's
    /// balance, e.g. a day-one claim gives 5000 + DailyRewardDay1.
    /// </summary>
    public class RewardStoreTests
    {
        /// <summary>
        /// Same lookup as the other helpers of this kind: a name Find cannot resolve throws rather
        /// than reading as disabled.
        /// </summary>
        private static bool Interactable(GameHost game, string name)
        {
            return game.Find(name).GetComponent<Button>().interactable;
        }

        [Fact]
        public void TodaysGiftPaysItsCoinsAdvancesTheStreakAndIsSavedAtOnce()
        {
            string saves;
            using (var game = new GameHost())
            {
                // Startup is given five seconds to reach the garage and show the gift before
                // anything is tapped.
                game.Wait(5);
                Assert.Equal("Gift", game.Text("GiftLabel"));
                game.Do("tap GiftButton");
                game.Wait(1);
                // The three social rewards show fixed amounts, and the Like button is expected
                // disabled on this screen.
                Assert.Equal(new[] { "20", "50", "80" }, new[] { "LikeRewardLabel", "FollowRewardLabel", "DownloadRewardLabel" }.Select(game.Text));
                Assert.False(Interactable(game, "LikeButton"));

                game.Do("tap Day1");
                game.Wait(1);

                // One claim of the first day on a fresh save gives 5000 plus DailyRewardDay1 coins
                // and a streak count of 1.
                Assert.Equal(5000 + GameConfig.DailyRewardDay1, game.Get<IPlayerModel>().Coin);
                Assert.Equal(1, game.Get<IRewardModel>().UserData.SuccessiveSessionCount);
                // Right after the claim, both the remaining-time label and the gift label count
                // down from just under twenty hours; only the leading hours and minutes are
                // compared because the seconds keep moving.
                Assert.StartsWith("19:59:", game.Text("RemainingTimeLabel"));
                Assert.StartsWith("19:59:", game.Text("GiftLabel"));
                // The folder outlives the first host, so the second host below loads exactly what
                // the first one wrote.
                saves = game.SaveFolder;
            }

            using (var next = new GameHost(saveFolder: saves))
            {
                next.Wait(5);
                // In the second session, the balance and streak must still equal the first
                // session's, the reward must not be ready, and Day1 must refuse input, which shows
                // the earlier claim was stored.
                next.Do("tap GiftButton");

                Assert.Equal(5000 + GameConfig.DailyRewardDay1, next.Get<IPlayerModel>().Coin);
                Assert.Equal(1, next.Get<IRewardModel>().UserData.SuccessiveSessionCount);
                Assert.False(next.Get<IRewardModel>().IsReady);
                Assert.False(Interactable(next, "Day1"));
            }
        }

        [Fact]
        public void ASecondClaimTheSameDayPaysNothing()
        {
            using (var game = new GameHost())
            {
                game.Wait(5);
                game.Do("tap GiftButton");
                game.Do("tap Day1");
                // Day1 tapped twice and then Day2 on the same day still pay only one day's coins
                // and move the streak once.
                game.Do("tap Day1");
                game.Do("tap Day2");

                Assert.Equal(5000 + GameConfig.DailyRewardDay1, game.Get<IPlayerModel>().Coin);
                Assert.Equal(1, game.Get<IRewardModel>().UserData.SuccessiveSessionCount);
            }
        }

        [Fact]
        public void TheFifthDayClosesTheStreak()
        {
            using (var game = new GameHost())
            {
                game.Wait(5);
                // A count of 4 stands for four earlier claimed days, so Day5 is the one due.
                // Claiming it pays DailyRewardDay5 and sets the count back to 0 instead of 5,
                // while the Day1 tap before it adds nothing.
                game.Get<IRewardModel>().UserData.SuccessiveSessionCount = 4;
                game.Do("tap GiftButton");
                game.Do("tap Day1");
                game.Do("tap Day5");

                Assert.Equal(5000 + GameConfig.DailyRewardDay5, game.Get<IPlayerModel>().Coin);
                Assert.Equal(0, game.Get<IRewardModel>().UserData.SuccessiveSessionCount);
            }
        }

        [Fact]
        public void TwoDaysWithoutASessionByTheTimeServerCancelTheStreak()
        {
            string saves;
            using (var game = new GameHost())
            {
                game.Wait(5);
                // With 2 earlier days set, Day3 is claimed and the count reaches 3, which the next
                // session should then lose.
                game.Get<IRewardModel>().UserData.SuccessiveSessionCount = 2;
                game.Do("tap GiftButton");
                game.Do("tap Day3");
                Assert.Equal(3, game.Get<IRewardModel>().UserData.SuccessiveSessionCount);
                saves = game.SaveFolder;
            }

            // The time server is moved three days ahead (3 × 86400 = 259,200 seconds) before the
            // second host starts, so the loaded session sees that gap since the saved one.
            TimeServer.OffsetSeconds = 3 * 86400;
            try
            {
                using (var later = new GameHost(saveFolder: saves))
                {
                    later.Wait(5);

                    // The gap resets both the streak and the stored last-session time to 0.
                    Assert.Equal(0, later.Get<IRewardModel>().UserData.SuccessiveSessionCount);
                    Assert.Equal(0, later.Get<IRewardModel>().UserData.LastSessionTime);
                }
            }
            finally
            {
                // Restored in finally because the offset is static: a failed assertion would
                // otherwise leave every later test three days ahead.
                TimeServer.OffsetSeconds = 0;
            }
        }

        [Fact]
        public void OfflineTheGiftStaysHidden()
        {
            // Set before the host is created so startup already sees no network; the finally block
            // puts back a reachable value for the other tests.
            Application.internetReachability = NetworkReachability.NotReachable;
            try
            {
                // Taken before startup as the lower bound; the upper bound adds ten seconds to the
                // time read at the assertion, so slow runs still pass.
                long start = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                using (var game = new GameHost())
                {
                    game.Wait(5);

                    Assert.NotNull(game.Find("CarShop"));
                    // The garage is up (CarShop is found) while the gift button is absent.
                    Assert.Null(game.Find("GiftButton"));
                    // With no time server, the reward clock starts from this machine's clock.
                    Assert.InRange(game.Get<IRewardModel>().CurrentTime, start, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 10);
                }
            }
            finally
            {
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        [Fact]
        public void TheAddCurrencyButtonOpensTheStoreWithThePurchaseServicesProducts()
        {
            using (var game = new GameHost())
            {
                game.Wait(5);
                game.Do("tap AddSoftCurrencyButton");
                game.Wait(1);

                Assert.Equal(GameElement.StoreScreen, game.Get<IScreenModel>().Current);
                // The store builds one row per product of the purchase service, and the first row
                // must show the first product's title and price string.
                var products = game.Get<IPurchaseService>().List;
                Transform rows = game.Find("StoreScreen(Clone)/Items").transform;
                Assert.Equal(products.Count, rows.childCount);
                Assert.Equal(products[0].title, rows.GetChild(0).Find("HeaderText").GetComponent<Text>().text);
                Assert.Equal(products[0].priceString, rows.GetChild(0).Find("PriceButton/PriceLabel").GetComponent<Text>().text);

                game.Do("tap PriceButton");
                Assert.Equal(5000, game.Get<IPlayerModel>().Coin);
            }
        }

        /// <summary>
        /// Runs once with the close button and once with Escape; both must end on the garage with
        /// the store gone and the currency label unchanged.
        /// </summary>
        [Theory]
        [InlineData("tap CloseButton")]
        [InlineData("key Escape")]
        public void CloseOrEscapeTakesTheStoreBackToTheGarage(string line)
        {
            using (var game = GameHost.AtTheGarage())
            {
                game.Do("tap AddSoftCurrencyButton");
                game.Wait(1);
                game.Do(line);
                game.Wait(1);

                Assert.Equal(GameElement.GarageScreen, game.Get<IScreenModel>().Current);
                Assert.Null(game.Find("StoreScreen(Clone)"));
                Assert.Equal("5000", game.Text("SoftCurrencyLabel"));
            }
        }

        [Fact]
        public void AStoreOpenedAgainAnswersAPurchaseOnce()
        {
            using (var game = GameHost.AtTheGarage())
            {
                // The store is opened, closed and opened again before one purchase. A count of 1
                // for the product log line means the closed store no longer responds alongside the
                // new one.
                game.Do("tap AddSoftCurrencyButton");
                game.Wait(1);
                game.Do("tap CloseButton");
                game.Wait(1);
                game.Do("tap AddSoftCurrencyButton");
                game.Wait(1);
                game.Do("tap PriceButton");

                Assert.Equal(1, game.Logged("ProductID:"));
            }
        }

        [Fact]
        public void TheMessagesScreenListsTheMessagesAndTheGarageCountsTheUnread()
        {
            using (var game = new GameHost())
            {
                game.Wait(5);
                // With no messages, the garage shows no unread count at all rather than a zero.
                Assert.Null(game.Find("MessageCountLabel"));
                var messages = game.Get<IMessageModel>();
                // One unread and one read message are added after startup. The list shows them in
                // the order they were added, only the unread row shows NewIcon, and back at the
                // garage the count reads 1.
                messages.AddMessage(new MessageVo { Title = "Welcome", Content = "Hello", Status = MessageState.Unread });
                messages.AddMessage(new MessageVo { Title = "News", Content = "A new car", Status = MessageState.Read });

                game.Do("tap MessagesButton");
                game.Wait(1);

                Transform rows = game.Find("MessagesScreen(Clone)/List/Content").transform;
                Assert.Equal(2, rows.childCount);
                Assert.Equal("Welcome", rows.GetChild(0).Find("TitleLabel").GetComponent<Text>().text);
                Assert.Equal("A new car", rows.GetChild(1).Find("ContentLabel").GetComponent<Text>().text);
                Assert.True(rows.GetChild(0).Find("NewIcon").gameObject.activeSelf);
                Assert.False(rows.GetChild(1).Find("NewIcon").gameObject.activeSelf);

                game.Do("tap CloseButton");
                game.Wait(1);

                Assert.Equal(GameElement.GarageScreen, game.Get<IScreenModel>().Current);
                Assert.Equal("1", game.Text("MessageCountLabel"));
            }
        }

        [Fact]
        public void TheProfileScreenShowsItsTabs()
        {
            using (var game = new GameHost())
            {
                game.Wait(5);
                ((PlayerModel)game.Get<IPlayerModel>()).Level = 7;
                game.Do("tap ProfileButton");
                game.Wait(1);

                Assert.Equal("7", game.Text("LevelLabel0"));
                Assert.Equal("Connect", game.Text("FacebookButtonLabel"));
                // Only the open tab exists: the profile tab is shown first, and each tab button
                // replaces it with its own tab.
                Assert.Null(game.Find("AchievementsTab"));

                game.Do("tap AchievementsTabButton");
                Assert.Null(game.Find("ProfileTab"));
                // Nine achievement items appear, and the step label reached through the item path
                // reads 23/50.
                Assert.Equal(9, game.Find("AchievementsTab/List").transform.childCount);
                Assert.Equal("23/50", game.Text("AchievementsTab/List/AchievementsListItem(Clone)/StepSlider/StepSliderLabel"));

                game.Do("tap WorldListTabButton");
                Transform rows = game.Find("WorldListTab/List").transform;
                // The world list has two rows, and the second row's index label reads 2, so
                // indices count from 1.
                Assert.Equal(2, rows.childCount);
                Assert.Equal("John", rows.GetChild(0).Find("UsernameLabel").GetComponent<Text>().text);
                Assert.Equal("2", rows.GetChild(1).Find("IndexLabel").GetComponent<Text>().text);

                game.Do("key Escape");
                game.Wait(1);

                Assert.Equal(GameElement.GarageScreen, game.Get<IScreenModel>().Current);
            }
        }

        [Fact]
        public void YesOnTheFirstStepLeadsToRateWhichPaysThePrizeAndIsSaved()
        {
            string saves;
            using (var game = new GameHost())
            {
                game.Wait(5);
                // The first-step popup is requested by dispatching the popup event directly rather
                // than through anything in the garage.
                game.Dispatch(PopupEvents.ShowPopupRequest, Popups.RateUsFirstStep);
                game.Wait(1);
                game.Do("tap YesButton");
                game.Wait(1);
                Assert.Null(game.Find("RateUsFirstStep(Clone)"));

                game.Do("tap RateButton");
                game.Wait(1);

                Assert.Equal(5000 + GameConfig.rateUsCoinPrize, game.Get<IPlayerModel>().Coin);
                // Rate pays rateUsCoinPrize, opens the store page built from
                // Application.identifier, and shows the prize in a reward panel. It also removes
                // both the rate-us panel and the garage's rate-us button.
                Assert.Contains("market://details?id=" + Application.identifier, Application.OpenedUrls);
                Assert.Equal(GameConfig.rateUsCoinPrize.ToString(), game.Text("RewardPanel(Clone)/DescriptionLabel"));
                Assert.Null(game.Find("RateUsPanel(Clone)"));
                Assert.Null(game.Find("RateUsButton"));
                saves = game.SaveFolder;
            }

            using (var next = new GameHost(saveFolder: saves))
            {
                next.Wait(5);

                Assert.Equal(5000 + GameConfig.rateUsCoinPrize, next.Get<IPlayerModel>().Coin);
                // The second session keeps the prize, has NeverShowRate set and shows no rate-us
                // button.
                Assert.True(next.Get<IPlayerModel>().NeverShowRate);
                Assert.Null(next.Find("RateUsButton"));
            }
        }

        [Theory]
        [InlineData("LaterButton", false)]
        [InlineData("DontAskButton", true)]
        public void LaterOrDontAskOnTheGaragesRateUsPanelPayNothing(string button, bool neverAsk)
        {
            string saves;
            using (var game = new GameHost())
            {
                game.Wait(5);
                game.Do("tap RateUsButton");
                game.Do("tap " + button);
                game.Wait(1);

                Assert.Null(game.Find("RateUsPanel(Clone)"));
                Assert.Equal(5000, game.Get<IPlayerModel>().Coin);
                Assert.Equal(neverAsk, game.Get<IPlayerModel>().NeverShowRate);
                Assert.Equal(!neverAsk, game.Get<IPlayerModel>().Settings.ShowRateUs);
                saves = game.SaveFolder;
            }

            using (var next = new GameHost(saveFolder: saves))
            {
                next.Wait(5);

                Assert.Equal(neverAsk, next.Get<IPlayerModel>().NeverShowRate);
                // Comparing with neverAsk covers both cases in one line: the button is missing
                // exactly when Don't ask was chosen.
                Assert.Equal(neverAsk, next.Find("RateUsButton") == null);
            }
        }
    }
}
