/*
 * The garage around the car: the upgrade shop (buying through the purchase panel raises the level,
 * takes the price and saves, also for an upgrade the car's state has no entry for; the car shop's
 * sliders and the car's controller take the upgraded values; not enough coins opens the watch-ad
 * panel, the last level buys nothing; after a car change it sells that car's upgrades), the car lights
 * that blink as the camera looks at the car's front or back (also after a car swap), the garage
 * camera (orbit on drag, the shifted view on the paint tab, locked while a popup is open) and the
 * photo screen (Shoot hides the buttons, runs the photo effect, shares a PNG file, unlocks the
 * camera; Back returns to the garage; Escape during the shot unlocks the camera and ends the effect).
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.View.Garage;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class GarageCarTests
    {
        /// <summary>
        /// Reads the saved state of car id 1, the jeep the garage starts on; the shop tests show
        /// this lookup is null for a car the player does not own.
        /// </summary>
        private static VehicleStateVo Jeep(GameHost game)
        {
            return game.Get<IPlayerModel>().GetVehicleById(1);
        }

        private static void Drag(GameHost game, float dx, float dy)
        {
            // Formats with the invariant culture, so a culture that writes decimals with a comma
            // still produces a drag command with a dot.
            game.Do(FormattableString.Invariant($"drag {dx} {dy}"));
        }

        private static Transform Camera(GameHost game)
        {
            return game.Find("GarageCamera").transform;
        }

        /// <summary>The camera's angle around the car, in radians from the car's front (+z).</summary>
        private static float Orbit(GameHost game)
        {
            Vector3 offset = Camera(game).position - game.Find("CarHolder").transform.position;
            // Atan2(x, z) is 0 with the camera straight in front along +z and grows towards +x, so
            // an offset of (1, 0, 1) reads π/4 ≈ 0.785; the height difference is ignored.
            return Mathf.Atan2(offset.x, offset.z);
        }

        private static bool LitWithin(GameHost game, string lamps, float seconds)
        {
            // The lamp group is looked up once, so the car must not be swapped while this loop
            // polls it.
            Transform group = game.Get<IVehicleModel>().Vehicle.transform.Find(lamps);
            // t counts in steps of 1/30 with one Wait(0) per step, so 3 seconds allows 90 checks
            // of the group's active flag.
            for (float t = 0; t < seconds; t += 1f / 30f)
            {
                game.Wait(0);
                if (group.gameObject.activeSelf)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The true case removes the engine entry from the jeep's upgrade map, so buying has to add
        /// the entry rather than only raise an existing level.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void BuyingAnUpgradeRaisesItsLevelTakesThePriceAndSaves(bool noEngineEntry)
        {
            var game = new GameHost();
            using (game)
            {
                game.Wait(5);
                game.Do("tap UpgradeTab");
                Assert.Equal("500", game.Text("EnginePriceLabel"));
                if (noEngineEntry)
                {
                    // The entry is removed after the tab has drawn its price, so only the purchase
                    // path sees the missing key.
                    Jeep(game).Updrages.Remove(UpgradeType.Engine);
                }

                game.Do("tap EngineUpgradeButton");
                // The panel names the level about to be bought, one above the current level 0.
                Assert.Equal("Engine Level 1", game.Text("TitleLabel"));
                game.Do("tap ConfirmButton");
                game.Wait(1);

                // 4500 is the shown price of 500 taken once; the level bar reads 1, and the label
                // moves on to the next level's price of 1000.
                Assert.Equal(1, Jeep(game).Updrages[UpgradeType.Engine]);
                Assert.Equal(4500, game.Get<IPlayerModel>().Coin);
                Assert.Equal(1f, game.Find("EngineLevelBar").GetComponent<Slider>().value);
                Assert.Equal("1000", game.Text("EnginePriceLabel"));

                game.Do("tap CarTab");
                // The car shop's sliders show the upgraded values, top speed 20 and tire friction
                // 1.6, the same values the controller check below expects.
                Assert.Equal(20f, game.Find("EngineSlider").GetComponent<Slider>().value);
                Assert.Equal(1.6f, game.Find("TiresSlider").GetComponent<Slider>().value);

                IVehicleModel vehicles = game.Get<IVehicleModel>();
                // SetUpgrades is called by hand to push the saved levels onto the spawned car's
                // VehicleController; the four values read back are forward top speed, brake force,
                // tire friction and nitro tank size.
                vehicles.SetUpgrades(Jeep(game));
                var controller = vehicles.Vehicle.GetComponent<VehicleController>();
                Assert.Equal(new[] { 20f, 3000f, 1.6f, 100f }, new[] { controller.maxSpeedForward, controller.maxBrakeForce, controller.tireFriction, controller.nosTankCapacity });
            }

            // A second host on the same save folder proves the level and the coins were written to
            // disk and not only kept in memory.
            using (var again = new GameHost(saveFolder: game.SaveFolder))
            {
                again.Wait(5);
                Assert.Equal(1, Jeep(again).Updrages[UpgradeType.Engine]);
                Assert.Equal(4500, again.Get<IPlayerModel>().Coin);
            }
        }

        [Fact]
        public void AfterACarChangeTheUpgradeShopSellsTheSelectedCarsUpgrades()
        {
            // The first host only prepares a save: 7000 coins and the jeep's engine at level 2,
            // written out by Quit.
            string saves;
            using (var first = GameHost.AtTheGarage())
            {
                first.Get<IPlayerModel>().Coin = 7000;
                Jeep(first).Updrages[UpgradeType.Engine] = 2;
                first.Quit();
                saves = first.SaveFolder;
            }

            using (var game = GameHost.AtTheGarage(saves))
            {
                // Buys the jeep's next engine level, moves to the truck, buys it through the
                // purchase panel and reopens the upgrade tab, waiting a second after each tap.
                foreach (string button in new[] { "UpgradeTab", "EngineUpgradeButton", "ConfirmButton", "CarTab", "NextCarButton", "BuyButton", "PurchasePanel(Clone)/ConfirmButton", "UpgradeTab" })
                {
                    game.Do("tap " + button);
                    game.Wait(1);
                }
                // A price of 1000 and "Engine Level 1" mean the shop now prices the truck's own
                // upgrades, not the jeep's level 3.
                Assert.Equal("1000", game.Text("EnginePriceLabel"));
                game.Do("tap EngineUpgradeButton");

                Assert.Equal("Engine Level 1", game.Text("TitleLabel"));
                Assert.Equal("1000", game.Text("ConfirmButtonText"));
                game.Do("tap ConfirmButton");
                // Zero coins means the three purchases spent exactly the 7000 set above; after the
                // truck's 4000 and this 1000, the jeep's level 3 took 2000.
                Assert.Equal(0, game.Get<IPlayerModel>().Coin);
            }

            using (var again = GameHost.AtTheGarage(saves))
            {
                // Ids 1 and 2 are the jeep and the truck: the jeep went from 2 to 3 and the truck
                // from 0 to 1, both kept in the save.
                Assert.Equal(new[] { 3, 1 }, new[] { 1, 2 }.Select(id => again.Get<IPlayerModel>().GetVehicleById(id).Updrages[UpgradeType.Engine]));
            }
        }

        /// <summary>
        /// At level 0 with 100 coins the 500 price can't be paid, so the watch-ad panel opens; at
        /// level 3 with 5000 coins the label reads Full and no panel opens, so 3 counts as the last
        /// level.
        /// </summary>
        [Theory]
        [InlineData(0, 100, true, "500")]
        [InlineData(3, 5000, false, "Full")]
        public void AnUpgradeWithoutCoinsOrAtItsLastLevelBuysNothing(int level, int coins, bool watchAdPanel, string price)
        {
            string saves;
            using (var first = new GameHost())
            {
                first.Wait(5);
                first.Get<IPlayerModel>().Coin = coins;
                Jeep(first).Updrages[UpgradeType.Engine] = level;
                first.Quit();
                saves = first.SaveFolder;
            }

            // The state is set and saved by a first host, so this shop draws its labels from a
            // fresh load.
            using (var game = new GameHost(saveFolder: saves))
            {
                game.Wait(5);
                game.Do("tap UpgradeTab");
                Assert.Equal(price, game.Text("EnginePriceLabel"));

                game.Do("tap EngineUpgradeButton");
                game.Wait(1);

                // In neither case does a purchase panel open, and the level and the coins stay as
                // they were.
                Assert.Null(game.Find("PurchasePanel(Clone)"));
                Assert.Equal(watchAdPanel, game.Find("WatchAdPanel(Clone)") != null);
                Assert.Equal(level, Jeep(game).Updrages[UpgradeType.Engine]);
                Assert.Equal(coins, game.Get<IPlayerModel>().Coin);
            }
        }

        [Fact]
        public void TheLampsBlinkAsTheCameraLooksAtTheFrontOrTheBackOfASwappedCar()
        {
            using (var game = new GameHost())
            {
                game.Wait(5);
                // The swap to the truck comes first, so the lamps found below belong to the newly
                // spawned car.
                game.Do("tap NextCarButton");
                game.Wait(3);
                Assert.Equal("Truck(Clone)", game.Get<IVehicleModel>().Vehicle.name);

                // A 60 drag to the left faces the camera to the car's front, which must light the
                // front lamps within 3 seconds; 4 seconds later they must be off again, so they
                // blink rather than stay on.
                Drag(game, -60, 0);
                Assert.True(LitWithin(game, "FrontLamps", 3));
                game.Wait(4);
                Assert.False(game.Get<IVehicleModel>().Vehicle.transform.Find("FrontLamps").gameObject.activeSelf);

                // A further 314 drag turns the camera round to the back, where the brake lamps
                // light instead.
                Drag(game, 314, 0);
                Assert.True(LitWithin(game, "BrakeLamps", 3));
            }
        }

        [Fact]
        public void TheCameraOrbitsOnDragShiftsOnThePaintTabAndStaysWhileAPopupIsOpen()
        {
            using (var game = new GameHost())
            {
                game.Wait(5);
                float before = Orbit(game);
                Drag(game, 100, 0);
                game.Wait(3);
                // A 100 drag turns the orbit by about one radian, checked to one decimal.
                Assert.Equal(before + 1f, Orbit(game), 1);

                game.Do("tap PaintTab");
                game.Wait(2);
                Transform camera = Camera(game);
                // The dot product with the camera's right vector is the camera's sideways offset
                // from the car: 0.6 on the paint tab and back to 0 on the car tab.
                Assert.Equal(0.6f, Vector3.Dot(camera.position - game.Find("CarHolder").transform.position, camera.rotation * Vector3.right), 2);
                game.Do("tap CarTab");
                game.Wait(2);
                Assert.Equal(0f, Vector3.Dot(camera.position - game.Find("CarHolder").transform.position, camera.rotation * Vector3.right), 2);

                // The settings popup locks the camera, so the next drag leaves its position
                // exactly as it was; after Close the same drag moves it again.
                game.Do("tap SettingsButton");
                Assert.True(camera.GetComponent<GarageCameraController>().locked);
                Vector3 still = camera.position;
                Drag(game, 100, 0);
                game.Wait(3);
                Assert.Equal(still, camera.position);

                game.Do("tap CloseButton");
                Drag(game, 100, 0);
                game.Wait(3);
                Assert.NotEqual(still, camera.position);
            }
        }

        [Fact]
        public void ShootHidesTheButtonsRunsTheEffectSharesAPngAndBackReturnsToTheGarage()
        {
            using (var game = new GameHost())
            {
                game.Wait(5);
                game.Do("tap PhotoButton");
                Assert.Equal(GameElement.PhotoScreen, game.Get<IScreenModel>().Current);

                game.Do("tap ShootButton");
                // Half a second in, the shot is under way: the buttons are hidden, the camera is
                // locked and the material's _Intensity lies between 0.1 and 0.99, read through
                // reflection because the field is private.
                game.Wait(0.5f);
                Assert.Null(game.Find("ShootButton"));
                Assert.True(Camera(game).GetComponent<GarageCameraController>().locked);
                var effect = (Material)typeof(PhotoEffectView).GetField("material", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(Camera(game).GetComponent<PhotoEffectView>());
                Assert.InRange(effect.GetFloat("_Intensity"), 0.1f, 0.99f);

                // Two seconds later the shot is over, so the button is back and the camera free
                // again.
                game.Wait(2);
                Assert.NotNull(game.Find("ShootButton"));
                Assert.False(Camera(game).GetComponent<GarageCameraController>().locked);
                string photo = Path.Combine(game.SaveFolder, "photo.png");
                // NativeShare.Shared records share calls; the last one must end with the PNG's
                // path in the save folder, followed by the fixed remaining fields.
                Assert.EndsWith(photo + " |  | Racing Game", NativeShare.Shared[NativeShare.Shared.Count - 1]);

                game.Do("tap BackButton");
                game.Wait(1);
                Assert.Equal(GameElement.GarageScreen, game.Get<IScreenModel>().Current);
                // After Back, the jeep hangs under Garage/CarHolder again.
                Assert.NotNull(game.Find("Garage/CarHolder/Jeep(Clone)"));
            }
        }

        [Fact]
        public void EscapeDuringTheShotUnlocksTheCameraAndEndsTheEffect()
        {
            using (var game = GameHost.AtTheGarage())
            {
                game.Do("tap PhotoButton");
                game.Do("tap ShootButton");
                game.Wait(0.5f);
                // Escape half a second into the shot must return to the garage screen, free the
                // camera and set the effect's material to null.
                game.Do("key Escape");
                game.Wait(2);

                Assert.Equal(GameElement.GarageScreen, game.Get<IScreenModel>().Current);
                Assert.False(Camera(game).GetComponent<GarageCameraController>().locked);
                Assert.Null(typeof(PhotoEffectView).GetField("material", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(Camera(game).GetComponent<PhotoEffectView>()));
            }
        }
    }
}
