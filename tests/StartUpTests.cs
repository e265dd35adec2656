/*
 * The start-up: the Main scene boots through loading, login and the save to the garage, and the save
 * made when the application quits is what the next start loads.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartUpTests
    {
        [Fact]
        public void MainReachesTheGarageWithTheSelectedCarLoaded()
        {
            using (var game = new GameHost())
            {
                game.Wait(5);

                Assert.Equal(GameElement.GarageScreen, game.Get<IScreenModel>().Current);
                Assert.Equal("5000", game.Text("SoftCurrencyLabel"));
                GameObject car = game.Get<IVehicleModel>().Vehicle;
                Assert.Equal("Jeep(Clone)", car.name);
                Assert.Equal("CarHolder", car.transform.parent.name);
                Assert.Empty(Engine.Errors);
            }
        }

        [Fact]
        public void TheSaveMadeOnQuitIsLoadedOnTheNextStart()
        {
            string saves;
            using (var first = new GameHost())
            {
                first.Wait(5);
                first.Get<IPlayerModel>().Coin = 1234;
                first.Quit();
                saves = first.SaveFolder;
            }
            PlayerPrefs.Reload();

            using (var second = new GameHost(saveFolder: saves))
            {
                second.Wait(5);

                Assert.Equal(1234, second.Get<IPlayerModel>().Coin);
                Assert.Equal("1234", second.Text("SoftCurrencyLabel"));
            }
        }
    }
}
