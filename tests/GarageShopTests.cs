/*
 * The garage screen and its shops, driven as the Player taps them: the currency labels, the tabs
 * (a car not owned greys them and Next out), the damaged-car popup and its repair, Other games; the
 * car shop (browse, buy through the purchase panel, the watch-ad panel without enough coins, Cancel,
 * a car whose prefab is missing); the paint shop (preview, buy, the preview ending with the tab); the
 * vinyl shop (categories, preview on the car's part, buy). Purchases are looked for in the save by a second start.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service;
using Assets.Scripts.View.Menu;
using Assets.Scripts.View.Menu.Garage;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GarageShopTests
    {
        /// <summary>
        /// Taps each named object in order and waits half a second after each, so panels and car
        /// spawns can appear before the next tap.
        /// </summary>
        private static void Tap(GameHost game, params string[] names)
        {
            foreach (string name in names)
            {
                game.Do("tap " + name);
                game.Wait(0.5f);
            }
        }

        /// <summary>
        /// Returns null for a car the player does not own, which the purchase and cancel tests rely
        /// on.
        /// </summary>
        private static VehicleStateVo State(GameHost game, int carId)
        {
            return game.Get<IPlayerModel>().GetVehicleById(carId);
        }

        /// <summary>
        /// Reads _Hue from the car's colour material, the value that a paint preview or purchase
        /// changes.
        /// </summary>
        private static float CarHue(GameHost game)
        {
            return game.Get<IVehicleModel>().Vehicle.GetComponent<VehicleColorController>().colorMaterial.GetFloat("_Hue");
        }

        [Fact]
        public void GarageScreenShowsTheCurrenciesOpensEachTabAndOtherGames()
        {
            // OpenedUrls is static, so it is cleared first; Single then counts only the URL opened
            // by this test's Other games tap.
            Application.OpenedUrls.Clear();
            using (var game = GameHost.AtTheGarage())
            {
                // A fresh garage starts with 5000 soft and 0 hard currency, and Next's label is
                // white because the jeep on show is owned.
                Assert.Equal("5000", game.Text("SoftCurrencyLabel"));
                Assert.Equal("0", game.Text("HardCurrencyLabel"));
                Assert.Equal(Color.white, game.Find("NextButtonLabel").GetComponent<UnityEngine.UI.Text>().color);

                // Each tab must open its own shop and mark itself as selected; Car comes last, so
                // the paint shop is closed afterwards.
                foreach (string tab in new[] { "Paint", "Rim", "Vinyl", "Car" })
                {
                    Tap(game, tab + "Tab");
                    Assert.NotNull(game.Find(tab + "Shop"));
                    Assert.NotNull(game.Find(tab + "Tab/Selected"));
                }
                Assert.Null(game.Find("PaintShop"));

                Tap(game, "OtherGamesButton");
                Assert.Single(Application.OpenedUrls);
            }
        }

        [Fact]
        public void ACarNotOwnedGreysOutNextAndTheTabs()
        {
            using (var game = GameHost.AtTheGarage())
            {
                // After moving to the truck, which is not owned, the Paint tab and Next taps must
                // do nothing: the screen, the selected Car shop and the closed paint shop all stay
                // as they were.
                Tap(game, "NextCarButton", "PaintTab", "NextButton");

                var view = game.Find("GarageScreen(Clone)").GetComponent<GarageScreenView>();
                // Next's label and every tab icon take the view's DisabledColor.
                Assert.Equal(view.DisabledColor, view.NextButtonLabel.color);
                Assert.All(view.ButtonIconList, icon => Assert.Equal(view.DisabledColor, icon.color));
                Assert.Null(game.Find("PaintShop"));
                Assert.Equal(GameElement.GarageScreen, game.Get<IScreenModel>().Current);
                Assert.Equal(ShopType.Car, view.SelectedShop);
            }
        }

        [Theory]
        [InlineData(5000, true)]
        [InlineData(100, false)]
        public void ADamagedCarOpensThePopupWhoseRepairPaysAndSaves(int coins, bool canRepair)
        {
            using (var game = GameHost.AtTheGarage())
            {
                var player = game.Get<IPlayerModel>();
                player.Coin = coins;
                // Setting the jeep's damage to MaxCarDamage makes Next open the damage popup
                // instead of leaving the garage screen.
                State(game, 1).Damage = GameConfig.MaxCarDamage;
                Tap(game, "NextButton");

                Assert.NotNull(game.Find("VehicleDamaged(Clone)"));
                Assert.Equal(GameElement.GarageScreen, game.Get<IScreenModel>().Current);
                // The repair button is enabled only when the coins cover the price: true for 5000
                // and false for 100 here.
                Assert.Equal(canRepair, game.Find("RepairButton").GetComponent<UnityEngine.UI.Button>().interactable);

                // The whole save stored under the Application.identifier key is captured, so the
                // test can show whether the repair wrote a new save.
                string save = PlayerPrefs.GetString(Application.identifier);
                Tap(game, "RepairButton");

                // A paid repair clears the damage, takes CarRepairPrice, saves and closes the
                // popup; an unpaid one changes nothing and leaves the popup open for CloseButton.
                Assert.Equal(canRepair ? 0 : GameConfig.MaxCarDamage, State(game, 1).Damage);
                Assert.Equal(canRepair ? coins - GameConfig.CarRepairPrice : coins, player.Coin);
                Assert.Equal(canRepair, PlayerPrefs.GetString(Application.identifier) != save);
                Assert.Equal(!canRepair, game.Find("VehicleDamaged(Clone)") != null);
                if (!canRepair)
                {
                    Tap(game, "CloseButton");
                    Assert.Null(game.Find("VehicleDamaged(Clone)"));
                }
            }
        }

        [Fact]
        public void TheCarShopBrowsesTheCarsAndBuysOneThroughThePurchasePanel()
        {
            string saves;
            using (var game = GameHost.AtTheGarage())
            {
                Tap(game, "NextCarButton");

                // The truck is spawned under CarHolder, its price of 4000 is shown and its engine
                // slider reads 20.
                Assert.Equal("Truck(Clone)", game.Get<IVehicleModel>().Vehicle.name);
                Assert.Equal("CarHolder", game.Get<IVehicleModel>().Vehicle.transform.parent.name);
                Assert.Equal("4000", game.Text("PriceLabel"));
                Assert.Equal(20f, game.Find("EngineSlider").GetComponent<UnityEngine.UI.Slider>().value);

                Tap(game, "BuyButton");
                // The purchase panel's title is the car's name in capitals.
                Assert.Equal("TRUCK", game.Text("PurchasePanel(Clone)/TitleLabel"));
                Tap(game, "PurchasePanel(Clone)/ConfirmButton");

                // 5000 minus the price of 4000 leaves 1000; the truck gets a saved state, the
                // inventory holds the blue paint, and the Price object is gone now that the car is
                // owned.
                Assert.Equal(1000, game.Get<IPlayerModel>().Coin);
                Assert.NotNull(State(game, 2));
                Assert.True(game.Get<IPlayerModel>().Inventory.HaveItem(ItemType.Paintings, "blue"));
                Assert.Null(game.Find("Price"));
                saves = game.SaveFolder;
            }
            // Starting again on the same save folder shows that the purchase was stored.
            using (var again = new GameHost(saveFolder: saves))
            {
                again.Wait(1);
                Assert.NotNull(State(again, 2));
                Assert.Equal(1000, again.Get<IPlayerModel>().Coin);
            }
        }

        /// <summary>
        /// One Next reaches the truck, whose 4000 the 5000 coins can pay, so Buy opens the purchase
        /// panel; two reach car 3, where Buy opens the watch-ad panel instead.
        /// </summary>
        [Theory]
        [InlineData(1, "PurchasePanel(Clone)")]
        [InlineData(2, "WatchAdPanel(Clone)")]
        public void CancellingThePurchaseOrTheWatchAdPanelChangesNothing(int carsAhead, string panel)
        {
            using (var game = GameHost.AtTheGarage())
            {
                for (int i = 0; i < carsAhead; i++)
                {
                    Tap(game, "NextCarButton");
                }
                Tap(game, "BuyButton");
                Assert.NotNull(game.Find(panel));

                // Cancelling either panel closes it, leaves the coins at 5000 and leaves the car
                // unowned.
                Tap(game, panel + "/CancelButton");

                Assert.Null(game.Find(panel));
                Assert.Equal(5000, game.Get<IPlayerModel>().Coin);
                // carsAhead + 1 is the id of the car on show, as each Next steps one id up from 1.
                Assert.Null(State(game, carsAhead + 1));
            }
        }

        [Fact]
        public void ACarWhosePrefabIsMissingKeepsTheShownCarAndHidesTheLoader()
        {
            using (var game = GameHost.AtTheGarage())
            {
                // Car 2 is renamed to a name with no prefab, so loading it fails.
                game.Get<IVehicleModel>().GetVehicleById(2).Name = "Tank";
                Tap(game, "NextCarButton");

                // The loading indicator is hidden again and the jeep stays on show.
                Assert.Null(game.Find("LoadingIndicator"));
                Assert.Equal("Jeep(Clone)", game.Get<IVehicleModel>().Vehicle.name);
            }
        }

        [Fact]
        public void ThePaintShopPreviewsAColourAndBuysIt()
        {
            string saves;
            using (var game = GameHost.AtTheGarage())
            {
                // Taps the colour button in the second column, which previews hue 0.6 at a price
                // of 250.
                Tap(game, "PaintTab", "ColorColumn2/ColorButton(Clone)");

                Assert.Equal(0.6f, CarHue(game));
                Assert.Equal("Buy 250", game.Text("PaintBuyButtonText"));

                Tap(game, "PaintBuyButton");

                // 5000 minus 250 leaves 4750; the jeep's colour becomes blue, the paint enters the
                // inventory, and the buy button and that button's price tag are both gone.
                Assert.Equal(4750, game.Get<IPlayerModel>().Coin);
                Assert.Equal("blue", State(game, 1).Color);
                Assert.True(game.Get<IPlayerModel>().Inventory.HaveItem(ItemType.Paintings, "blue"));
                Assert.Null(game.Find("PaintBuyButton"));
                Assert.Null(game.Find("ColorColumn2/ColorButton(Clone)/PriceTag"));
                saves = game.SaveFolder;
            }
            using (var again = new GameHost(saveFolder: saves))
            {
                // On the second start the loaded car is painted with the saved hue again.
                again.Wait(2);
                Assert.Equal("blue", State(again, 1).Color);
                Assert.Equal(0.6f, CarHue(again));
            }
        }

        [Fact]
        public void LeavingThePaintTabEndsThePreview()
        {
            using (var game = GameHost.AtTheGarage())
            {
                Tap(game, "PaintTab", "ColorColumn3/ColorButton(Clone)");
                // The third column previews hue 0.15; going back to the Car tab resets the hue to
                // 0, with no colour stored and no coins spent.
                Assert.Equal(0.15f, CarHue(game));

                Tap(game, "CarTab");

                Assert.Equal(0f, CarHue(game));
                Assert.Null(State(game, 1).Color);
                Assert.Equal(5000, game.Get<IPlayerModel>().Coin);
            }
        }

        [Fact]
        public void APaintWithoutEnoughCoinsOpensTheWatchAdPanel()
        {
            using (var game = GameHost.AtTheGarage())
            {
                game.Get<IPlayerModel>().Coin = 100;
                // With 100 coins the fifth column's paint can't be bought, so the buy tap opens
                // the watch-ad panel and no black paint is added.
                Tap(game, "PaintTab", "ColorColumn5/ColorButton(Clone)", "PaintBuyButton");

                Assert.NotNull(game.Find("WatchAdPanel(Clone)"));
                Assert.Equal(100, game.Get<IPlayerModel>().Coin);
                Assert.False(game.Get<IPlayerModel>().Inventory.HaveItem(ItemType.Paintings, "black"));
            }
        }

        [Fact]
        public void TheVinylShopPreviewsAVinylOnTheCarAndBuysIt()
        {
            string saves;
            using (var game = GameHost.AtTheGarage())
            {
                Tap(game, "VinylTab");
                // Of the six category items, the first is Hood.
                Assert.Equal("Hood", game.Text("Categories/VinylCategoryItem(Clone)/Text"));
                Assert.Equal(6, game.Find("Categories").transform.childCount);

                Tap(game, "VinylCategoryItem(Clone)", "VinylColumn2/VinylItem(Clone)");
                // Choosing a vinyl from the second column turns on the car's Hood part as a
                // preview; the part is kept so it can be checked again after the Car tab.
                GameObject hood = game.Get<IVehicleModel>().Vehicle.transform.Find("Hood").gameObject;
                Assert.True(hood.activeSelf);

                Tap(game, "VinylBuyButton", "CarTab");

                // 5000 minus 4900 means the vinyl cost 100 and is stored as "stripes" for the Hood
                // category; because it was bought, the Hood part stays active after leaving the
                // tab.
                Assert.Equal(4900, game.Get<IPlayerModel>().Coin);
                Assert.Equal("stripes", State(game, 1).Vinyls[VehicleVinylCategories.Hood]);
                Assert.True(hood.activeSelf);
                saves = game.SaveFolder;
            }
            using (var again = new GameHost(saveFolder: saves))
            {
                again.Wait(2);
                Assert.Equal("stripes", State(again, 1).Vinyls[VehicleVinylCategories.Hood]);
                // After a restart the saved vinyl is put on the loaded car again.
                Assert.True(again.Get<IVehicleModel>().Vehicle.transform.Find("Hood").gameObject.activeSelf);
            }
        }

        [Fact]
        public void AVinylForTheLeftDoorGoesOnTheLeftDoor()
        {
            using (var game = GameHost.AtTheGarage())
            {
                Tap(game, "VinylTab");
                // Invokes the button at the DoorL enum's index, which relies on the category list
                // following the enum's order.
                game.Find("Categories").transform.GetChild((int)VehicleVinylCategories.DoorL).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                Tap(game, "VinylColumn1/VinylItem(Clone)");

                Transform car = game.Get<IVehicleModel>().Vehicle.transform;
                // Only the left door part shows the vinyl; the right door stays inactive.
                Assert.True(car.Find("DoorL").gameObject.activeSelf);
                Assert.False(car.Find("DoorR").gameObject.activeSelf);
            }
        }

        /// <summary>
        /// With 5000 coins the vinyl is only previewed, while with 50 a buy is tried and fails;
        /// either way, leaving the tab hides the Hood part, leaves the Hood entry empty and spends
        /// nothing.
        /// </summary>
        [Theory]
        [InlineData(5000, false)]
        [InlineData(50, true)]
        public void AVinylNotBoughtLeavesTheCarWithTheTab(int coins, bool tryToBuy)
        {
            using (var game = GameHost.AtTheGarage())
            {
                game.Get<IPlayerModel>().Coin = coins;
                Tap(game, "VinylTab", "VinylCategoryItem(Clone)", "VinylColumn1/VinylItem(Clone)");
                if (tryToBuy)
                {
                    Tap(game, "VinylBuyButton");
                }
                Tap(game, "CarTab");

                Assert.False(game.Get<IVehicleModel>().Vehicle.transform.Find("Hood").gameObject.activeSelf);
                Assert.Equal(string.Empty, State(game, 1).Vinyls[VehicleVinylCategories.Hood]);
                Assert.Equal(coins, game.Get<IPlayerModel>().Coin);
            }
        }
    }
}
