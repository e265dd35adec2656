/*
 * The start-up: the Main scene boots through loading, login and the save to the garage, and the save
 * made when the application quits is what the next start loads, also from the old save key; a save
 * that can't be read leaves a new player; the first login's date, kept by the first start, is read
 * by the next one on a device set to another language.
 */
using System.Globalization;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test boots the game through GameHost, waits with Wait(5) and then checks state through
    /// models fetched with Get&lt;T&gt;() and label text read with Text(). SaveWithCoins runs a
    /// first start that quits, then hands its save folder to a second host. The first host is quit
    /// and disposed before the second is built, so the second start reads only what the first wrote
    /// on quit.
    /// </summary>
    public class StartUpTests
    {
        [Fact]
        public void MainReachesTheGarageWithTheSelectedCarLoaded()
        {
            using (var game = new GameHost())
            {
                game.Wait(5);

                Assert.Equal(GameElement.GarageScreen, game.Get<IScreenModel>().Current);
                // 5000 is the coin count of a new player; the unreadable-save test expects the
                // same number.
                Assert.Equal("5000", game.Text("SoftCurrencyLabel"));
                GameObject car = game.Get<IVehicleModel>().Vehicle;
                // Unity names instantiated copies with a "(Clone)" suffix, so this checks that a
                // car instance, not the prefab, sits under CarHolder.
                Assert.Equal("Jeep(Clone)", car.name);
                Assert.Equal("CarHolder", car.transform.parent.name);
            }
        }

        /// <summary>
        /// Coins are set only after the boot wait, so the quit-time save overwrites whatever the
        /// boot loaded; the folder outlives the disposed host.
        /// </summary>
        private static string SaveWithCoins(int coins)
        {
            using (var first = new GameHost())
            {
                first.Wait(5);
                first.Get<IPlayerModel>().Coin = coins;
                first.Quit();
                return first.SaveFolder;
            }
        }

        [Fact]
        public void TheSaveMadeOnQuitIsLoadedOnTheNextStart()
        {
            string saves = SaveWithCoins(1234);

            using (var second = new GameHost(saveFolder: saves))
            {
                second.Wait(5);

                Assert.Equal(1234, second.Get<IPlayerModel>().Coin);
                Assert.Equal("1234", second.Text("SoftCurrencyLabel"));
            }
        }

        [Fact]
        public void ASaveUnderTheOldKeyIsMovedAndLoaded()
        {
            string saves = SaveWithCoins(777);
            PlayerPrefs.Reload();
            // Copies the save from the current key to the old key and deletes the current one, so
            // the next start finds only the old key.
            PlayerPrefs.SetString("hillClimbRaceSave", PlayerPrefs.GetString(Application.identifier));
            PlayerPrefs.DeleteKey(Application.identifier);
            PlayerPrefs.Save();

            using (var game = new GameHost(saveFolder: saves))
            {
                game.Wait(5);

                Assert.Equal(777, game.Get<IPlayerModel>().Coin);
                // The old key is expected to be gone once the save has been moved.
                Assert.False(PlayerPrefs.HasKey("hillClimbRaceSave"));
            }
        }

        [Fact]
        public void ASaveThatCannotBeReadLeavesANewPlayer()
        {
            string saves = SaveWithCoins(777);
            PlayerPrefs.Reload();
            // Leaves the save folder intact but replaces the stored save with text that cannot be
            // parsed.
            PlayerPrefs.SetString(Application.identifier, "not a save");
            PlayerPrefs.Save();

            using (var game = new GameHost(saveFolder: saves))
            {
                game.Wait(5);

                Assert.Equal(5000, game.Get<IPlayerModel>().Coin);
                Assert.Equal(GameElement.GarageScreen, game.Get<IScreenModel>().Current);
            }
        }

        [Fact]
        public void TheFirstLoginDateIsReadAfterTheDeviceCultureChanged()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // The first start writes its date under bg-BG, and the second reads it under
                // en-US.
                CultureInfo.CurrentCulture = new CultureInfo("bg-BG");
                string saves = SaveWithCoins(1234);
                CultureInfo.CurrentCulture = new CultureInfo("en-US");

                using (var second = new GameHost(saveFolder: saves))
                {
                    second.Wait(5);

                    Assert.Equal(GameElement.GarageScreen, second.Get<IScreenModel>().Current);
                }
            }
            finally
            {
                // Restores the culture so later tests don't run under either test culture.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
