/*
 * The panels' test scenes (src/Assets/Tests/Screen: Alert, Confirm, Continue, FillTank, Purchase,
 * Reward, WatchAd) started from the Player's scene table: each preset key opens its panel with the
 * texts and states the preset set up, and the panel's buttons run the preset's callbacks.
 */
using System.Text.RegularExpressions;
using Assets.Scripts.Config;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Opens each panel's test scene through GameHost.InATestScene and checks what the scene's
    /// starting preset puts on the panel: titles, button texts, a price, a countdown, and which
    /// buttons accept input. For the panels with a closing button, it then taps that button and
    /// checks two things: the log line the button's callback writes, and that the panel's clone has
    /// left the hierarchy. Logged returns a count, so requiring exactly 1 also catches a callback
    /// that runs twice. Only the Confirm test types a preset key. The Continue test instead lets
    /// time pass and watches the panel change on its own.
    /// </summary>
    public class PanelTestScenesTests
    {
        /// <summary>
        /// Reads the Button's interactable flag on the object found by path; a path that finds
        /// nothing makes the call throw instead of returning false, so a missing button fails the
        /// test loudly.
        /// </summary>
        private static bool Interactable(GameHost game, string button)
        {
            return game.Find(button).GetComponent<Button>().interactable;
        }

        [Fact]
        public void TheAlertSceneShowsTheTryLaterAlertWhoseButtonRunsTheConfirm()
        {
            using (GameHost game = GameHost.InATestScene("AlertScreenTest"))
            {
                Assert.Equal("Try again later", game.Text("AlertPanel(Clone)/TitleLabel"));
                Assert.Equal("OK", game.Text("ConfirmButton/ButtonText"));

                // The short wait after the tap gives the panel time to close before Find is asked
                // for its clone.
                game.Do("tap ConfirmButton");
                game.Wait(0.1f);
                Assert.Equal(1, game.Logged("Ok."));
                Assert.Null(game.Find("AlertPanel(Clone)"));
            }
        }

        [Fact]
        public void TheConfirmSceneShowsTheUpgradeQuestionAndOnKey2TheCarOfTheCarData()
        {
            using (GameHost game = GameHost.InATestScene("ConfirmScreenTest"))
            {
                // The tire level is matched against 1 to 3 rather than a single value, so the test
                // holds whichever of those the preset picks.
                Assert.Matches(new Regex("^Tires Level [1-3]$"), game.Text("ConfirmPanel(Clone)/TitleLabel"));
                Assert.Equal("Cancel", game.Text("CancelButton/CancelButtonText"));

                // Key 2 switches the open panel to the car preset; the one-second wait lets its
                // texts replace the tire question before they are read.
                game.Do("type 2");
                game.Wait(1);
                Assert.Equal("JEEP", game.Text("ConfirmPanel(Clone)/TitleLabel"));
                Assert.Equal("Are you sure?", game.Text("ConfirmPanel(Clone)/DescriptionLabel"));

                game.Do("tap CancelButton");
                game.Wait(0.1f);
                Assert.Equal(1, game.Logged("Cancel."));
                Assert.Null(game.Find("ConfirmPanel(Clone)"));
            }
        }

        [Fact]
        public void TheContinueSceneCountsDownWithThePriceTooDearAndTheWatchButtonOnceAnAdLoaded()
        {
            using (GameHost game = GameHost.InATestScene("ContinueScreenTest"))
            {
                Assert.Equal(GameConfig.checkPointContinuePrice.ToString(), game.Text("PayButton/PriceLabel"));
                // The configured price is on show, yet the pay button starts disabled: the
                // preset's player cannot afford it.
                Assert.False(Interactable(game, "PayButton"));

                game.Wait(3);
                // Two adjacent seconds are accepted because three seconds of frame steps can land
                // on either side of a whole-second boundary.
                Assert.Matches(new Regex("^00:0[67]$"), game.Text("ContinuePanel(Clone)/TimeLabel"));
                Assert.True(Interactable(game, "WatchButton"));
            }
        }

        [Fact]
        public void TheFillTankSceneShowsTheFuelPriceOnConfirmAndCancelRunsTheCancel()
        {
            using (GameHost game = GameHost.InATestScene("FillTankScreenTest"))
            {
                // The confirm label holds only the number, so int.Parse must succeed; any price
                // from 10 to 149 passes.
                int price = int.Parse(game.Text("FillTankPanel(Clone)/ConfirmButton/ConfirmLabel"));
                Assert.InRange(price, 10, 149);

                game.Do("tap CancelButton");
                game.Wait(0.1f);
                Assert.Equal(1, game.Logged("return to garage if level start"));
                Assert.Null(game.Find("FillTankPanel(Clone)"));
            }
        }

        [Fact]
        public void ThePurchaseSceneShowsTheCarWithItsPriceAndConfirmRunsTheBuy()
        {
            using (GameHost game = GameHost.InATestScene("PurchaseScreenTest"))
            {
                Assert.Equal("JEEP", game.Text("PurchasePanel(Clone)/TitleLabel"));
                Assert.Equal("Are you sure?", game.Text("PurchasePanel(Clone)/DescriptionLabel"));
                Assert.Equal("1000", game.Text("ConfirmButton/ConfirmButtonText"));

                game.Do("tap ConfirmButton");
                game.Wait(0.1f);
                Assert.Equal(1, game.Logged("Buy."));
                Assert.Null(game.Find("PurchasePanel(Clone)"));
            }
        }

        [Fact]
        public void TheRewardSceneShowsTheRewardThroughItsOwnMediatorAndOkRunsTheConfirm()
        {
            using (GameHost game = GameHost.InATestScene("RewardScreenTest"))
            {
                Assert.Equal("150", game.Text("RewardPanel(Clone)/DescriptionLabel"));

                game.Do("tap OkButton");
                game.Wait(0.1f);
                Assert.Equal(1, game.Logged("ok"));
                Assert.Null(game.Find("RewardPanel(Clone)"));
            }
        }

        [Fact]
        public void TheWatchAdSceneShowsTheOfferAndWatchRunsTheConfirm()
        {
            using (GameHost game = GameHost.InATestScene("WatchAdScreenTest"))
            {
                Assert.NotNull(game.Find("WatchAdPanel(Clone)/CancelButton"));

                game.Do("tap WatchButton");
                game.Wait(0.1f);
                Assert.Equal(1, game.Logged("show rewarded ad"));
                Assert.Null(game.Find("WatchAdPanel(Clone)"));
            }
        }
    }
}
