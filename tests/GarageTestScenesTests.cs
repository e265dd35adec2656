/*
 * The car and garage test scenes (src/Assets/Tests: Car, Garage, Screen/Garage) started from the
 * Player's scene table: the car scene takes the car it finds and key 5 puts it back at the origin;
 * the garage scene opens the garage screen with car 1, in the garage, and its upgrades seeded; the garage screen
 * scene shows the gift taken once the reward model is ready and ready again on key 1, key 2 takes
 * it again, key 3 adds coins and key 4 buys the car shown.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class GarageTestScenesTests
    {
        /// <summary>
        /// Pattern the gift label must match while the gift is taken: 19 followed by two two-digit
        /// fields, each from 00 to 59.
        /// </summary>
        private const string GiftTimer = "^19:[0-5][0-9]:[0-5][0-9]$";


        private static float Slider(GameHost game, string name)
        {
            return game.Find(name).GetComponent<Slider>().value;
        }

        [Fact]
        public void TheCarSceneTakesItsCarAndKey5PutsItBackAtTheOrigin()
        {
            using (GameHost game = GameHost.InATestScene("CarTest"))
            {
                // game.Car must be the object named Car in the scene, and the game must already be
                // in the playing state.
                GameObject car = game.Car;
                Assert.Same(game.Find("Car"), car);
                Assert.Equal(GameState.Playing, game.Get<IGameModel>().State);

                // The car starts away from the origin, so key 5 has a move to undo.
                Assert.NotEqual(Vector3.zero, car.transform.position);

                game.Do("type 5");
                game.Wait(0.5f);
                // Unity's Vector3 == compares within a small tolerance; the printed value shows
                // where the car ended up if the check fails.
                Assert.True(car.transform.position == Vector3.zero, car.transform.position.ToString());
                Assert.True(car.transform.eulerAngles == Vector3.zero, car.transform.eulerAngles.ToString());
            }
        }

        [Fact]
        public void TheGarageSceneOpensTheGarageScreenWithCar1AndItsUpgradesSeeded()
        {
            using (GameHost game = GameHost.InATestScene("GarageTest"))
            {
                Assert.NotNull(game.Find("ScreenContainer/GarageScreen(Clone)"));
                // The scene seeds 2563 coins and an owned jeep: no price is shown, the car is
                // spawned in the holder and the loading indicator is gone.
                Assert.Equal("2563", game.Text("SoftCurrencyLabel"));
                Assert.Null(game.Find("CarShop/Price"));
                Assert.NotNull(game.Find("CarHolder/Jeep(Clone)"));
                Assert.Null(game.Find("LoadingIndicator"));

                VehicleVo car = game.Get<IVehicleModel>().CurrentVehicle;
                Assert.Equal(1, car.Id);
                // Each slider shows its upgrade's first property value at the seeded level: index
                // 2 for the tires and 3 for the fuel tank.
                Assert.Equal(car.UpdrageMap[UpgradeType.Tires].PropertyValues[0].List[2], Slider(game, "TiresSlider"));
                Assert.Equal(car.UpdrageMap[UpgradeType.FuelTank].PropertyValues[0].List[3], Slider(game, "FuelTankSlider"));
            }
        }

        [Fact]
        public void TheGarageScreenSceneShowsTheGiftTakenOnceTheRewardModelIsReadyAndReadyAgainOnKey1()
        {
            using (var game = new GameHost("GarageScreenTest"))
            {
                // The two-second wait gives the reward model time to get ready before the label is
                // read.
                game.Wait(2);
                Assert.Matches(GiftTimer, game.Text("GiftLabel"));
                Assert.Equal("2563", game.Text("SoftCurrencyLabel"));

                // Key 1 makes the gift ready again: the label reads Gift, and the coins go from
                // 2563 to 5126.
                game.Do("type 1");
                game.Wait(1);
                Assert.Equal("Gift", game.Text("GiftLabel"));
                Assert.Equal("5126", game.Text("SoftCurrencyLabel"));
            }
        }

        /// <summary>
        /// Key 2 adds 2563 and brings the timer back, while key 3 adds 500 and leaves the gift
        /// ready.
        /// </summary>
        [Theory]
        [InlineData("2", 2563, GiftTimer)]
        [InlineData("3", 500, "^Gift$")]
        public void TheGarageScreenSceneKeysPayCoinsAndKey2TakesTheGiftAgain(string key, int coins, string giftLabel)
        {
            using (GameHost game = GameHost.InATestScene("GarageScreenTest"))
            {
                int before = game.Get<IPlayerModel>().Coin;

                game.Do("type " + key);
                game.Wait(1);
                // The expected label is built from the coins read before the key, so the check
                // holds whatever amount the scene seeded.
                Assert.Equal((before + coins).ToString(), game.Text("SoftCurrencyLabel"));
                Assert.Matches(giftLabel, game.Text("GiftLabel"));
            }
        }

        [Fact]
        public void TheGarageScreenSceneKey4BuysTheCarShown()
        {
            using (GameHost game = GameHost.InATestScene("GarageScreenTest"))
            {
                // The next car is not owned, so its price is shown and the player has no state for
                // it.
                game.Do("tap NextCarButton");
                game.Wait(1);
                int id = game.Get<IVehicleModel>().CurrentVehicle.Id;
                Assert.Null(game.Get<IPlayerModel>().GetVehicleById(id));
                Assert.NotNull(game.Find("CarShop/Price"));

                // Key 4 must give the player that car, hide the price and leave the label at 5126.
                game.Do("type 4");
                game.Wait(1);
                Assert.NotNull(game.Get<IPlayerModel>().GetVehicleById(id));
                Assert.Null(game.Find("CarShop/Price"));
                Assert.Equal("5126", game.Text("SoftCurrencyLabel"));
            }
        }
    }
}
