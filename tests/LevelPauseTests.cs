/*
 * Pausing the race: the HUD's Pause opens the pause screen (the engine muted, state Pause, time
 * stopped, the game saved); Resume counts down and gives the HUD back; Retry starts the level again;
 * Main menu goes to the garage; Settings opens the settings screen, whose selectors work and are
 * saved from the race, and goes back; Extra settings' sliders set the car tuning in GameConfig and on
 * the racing car.
 * Then the branches: a pause while the start countdown runs stops it, and the pause screen's
 * interstitial shows once a minute.
 */
using System;
using Assets.Scripts.Behaviour;
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and calls Dispose after it, so the tuning values
    /// captured at construction are written back and the sliders test's changes to the static
    /// GameConfig never leak into the next test.
    /// </summary>
    public class LevelPauseTests : IDisposable
    {
        /// <summary>
        /// Read when the instance is constructed, before the test body runs; Dispose restores the
        /// entries by index, so their order must match the three assignments there.
        /// </summary>
        private readonly float[] _tuning = { GameConfig.MaxSpeedForward, GameConfig.TireFriction, GameConfig.AccelerometerSensitivity };

        public void Dispose()
        {
            GameConfig.MaxSpeedForward = _tuning[0];
            GameConfig.TireFriction = _tuning[1];
            GameConfig.AccelerometerSensitivity = _tuning[2];
        }

        // Level 1's race with its clock running, then the HUD's Pause.
        private static GameHost PausedInALevel()
        {
            // The caller owns the returned host and disposes it through its own using block.
            GameHost game = GameHost.InALevel();
            // Entering TimerStarter starts the race clock; the one-second wait lets it run, so the
            // pause has a running clock to stop.
            game.Do("enter TimerStarter");
            game.Wait(1);
            Pause(game);
            return game;
        }

        /// <summary>
        /// The one-second wait after the tap lets the pause screen be built before callers look for
        /// its buttons.
        /// </summary>
        private static void Pause(GameHost game)
        {
            game.Do("tap PauseButton");
            game.Wait(1);
        }

        /// <summary>
        /// The engine counts as on while the car's VehicleAudio component is enabled; a muted
        /// engine is that component disabled.
        /// </summary>
        private static bool EngineOn(GameHost game)
        {
            return game.Car.GetComponent<VehicleAudio>().enabled;
        }

        [Fact]
        public void PauseStopsTheRaceShowsThePauseScreenAndSaves()
        {
            using (var game = GameHost.InALevel())
            {
                game.Do("enter TimerStarter");
                game.Wait(1);
                // Deleting the save key just before pausing means the HasKey check can only pass
                // if the pause itself saved the game.
                PlayerPrefs.DeleteKey(Application.identifier);
                Pause(game);
                IGameModel model = game.Get<IGameModel>();
                // Read after the pause; with the time scale at 0, the two seconds waited must
                // leave this value exactly unchanged.
                float remaining = model.RemainingTime;
                game.Wait(2);

                Assert.Equal(GameElement.PauseScreen, game.Get<IScreenModel>().Current);
                Assert.NotNull(game.Find("ScreenContainer/PauseScreen(Clone)/ResumeButton"));
                // While paused, the HUD's instance is gone rather than hidden.
                Assert.Null(game.Find("HudScreen(Clone)"));
                Assert.Equal(GameState.Pause, model.State);
                Assert.Equal(0f, Time.timeScale);
                Assert.Equal(remaining, model.RemainingTime);
                Assert.False(EngineOn(game));
                Assert.True(PlayerPrefs.HasKey(Application.identifier));
            }
        }

        [Fact]
        public void ResumeCountsDownThenGivesTheHudBack()
        {
            using (var game = PausedInALevel())
            {
                game.Do("tap ResumeButton");
                game.Wait(0.2f);
                // Resume does not return to play at once: a countdown shows "3" and the time scale
                // stays 0 while it runs.
                Assert.Equal("3", game.Text("StartCountDown/TimerText"));
                Assert.Null(game.Find("PauseScreen(Clone)"));
                Assert.Equal(0f, Time.timeScale);

                // Two more seconds let the countdown finish, after which the HUD, the Playing
                // state, a time scale of 1 and the engine are all back.
                game.Wait(2);
                IGameModel model = game.Get<IGameModel>();
                Assert.Equal(GameElement.HudScreen, game.Get<IScreenModel>().Current);
                Assert.NotNull(game.Find("HudScreen(Clone)/PauseButton"));
                Assert.Equal(GameState.Playing, model.State);
                Assert.Equal(1f, Time.timeScale);
                Assert.True(EngineOn(game));
                // With the clock running at real speed, one second waited removes about one
                // second; the 0.9 to 1.1 range allows for frame steps.
                float remaining = model.RemainingTime;
                game.Wait(1);
                Assert.InRange(remaining - model.RemainingTime, 0.9f, 1.1f);
            }
        }

        [Fact]
        public void RetryStartsTheLevelAgain()
        {
            using (var game = PausedInALevel())
            {
                game.Do("tap RetryButton");
                // Four seconds cover the restart's countdown.
                game.Wait(4);

                IGameModel model = game.Get<IGameModel>();
                Assert.Equal(GameElement.HudScreen, game.Get<IScreenModel>().Current);
                Assert.Equal(GameState.Playing, model.State);
                Assert.Equal(1f, Time.timeScale);
                // Still exactly 45 after the wait: the clock has not run since the restart,
                // because TimerStarter has not been entered again.
                Assert.Equal(45f, model.RemainingTime);
                Assert.Equal("45", game.Text("TimeLabelSeconds"));
                // The car is spawned again under the start line's StartPoint.
                Assert.NotNull(game.Find("LevelContainer/StartLine(Clone)/StartPoint/Jeep(Clone)"));
                // The restart is logged exactly once.
                Assert.Equal(1, game.Logged("[Firebase] LogEvent levelRestart"));
            }
        }

        [Fact]
        public void MainMenuGoesToTheGarage()
        {
            using (var game = PausedInALevel())
            {
                game.Do("tap MainMenuButton");
                game.Wait(5);

                Assert.Equal(GameElement.GarageScreen, game.Get<IScreenModel>().Current);
                Assert.NotNull(game.Find("GarageScreen(Clone)"));
                // The level's bootstrap object is gone once the garage is shown, and the time
                // scale is 1 again even though the pause set it to 0.
                Assert.Null(game.Find("LevelBootstrap"));
                Assert.Equal(1f, Time.timeScale);
                Assert.Equal(1, game.Logged("[Firebase] LogEvent levelQuitMainMenu"));
            }
        }

        [Fact]
        public void TheSettingsFromPauseChangeAndSaveTheSettingsThenGoBack()
        {
            // Declared outside the using block so that they can be read after the first host is
            // disposed, when the second host opens the same saves.
            string saves;
            int quality;
            using (var game = PausedInALevel())
            {
                game.Do("tap SettingsButton");
                game.Wait(1);
                Assert.Equal(GameElement.SettingsScreen, game.Get<IScreenModel>().Current);

                // Read before PreviousQualityButton is tapped; the expected level afterwards,
                // quality - 1, is derived from this reading.
                quality = QualitySettings.GetQualityLevel();
                game.Do("tap MuteButton");
                Assert.Equal(0f, AudioListener.volume);
                game.Do("slide MusicSlider 0.25");
                game.Do("tap PreviousQualityButton");
                game.Do("tap ReverseCameraButton");
                game.Do("tap NextLanguageButton");

                IPlayerModel player = game.Get<IPlayerModel>();
                Assert.Equal(0f, player.Settings.Volume);
                Assert.Equal(0.25f, player.Settings.Music);
                Assert.Equal(quality - 1, player.Settings.Quality);
                Assert.Equal(quality - 1, QualitySettings.GetQualityLevel());
                // ReverseCameraButton shows up as followVelocity set on the main camera's smooth
                // follow.
                Assert.True(Camera.main.GetComponent<VehicleCameraController>().smoothFollow.followVelocity);
                // NextLanguageButton moves the language to "tr", and the label shows that
                // language's name.
                Assert.Equal("tr", player.Settings.Language);
                Assert.Equal("TÜRKÇE", game.Text("LanguageLabel"));
                // Changed in a race, the volume is logged as an in-game setting.
                Assert.NotEqual(0, game.Logged("[Firebase] LogEvent volumeSettingsChangedInGame"));
                // The main-menu volume event is logged zero times while in a race.
                Assert.Equal(0, game.Logged("[Firebase] LogEvent volumeSettingsChangedMainMenu"));

                game.Do("tap CloseButton");
                game.Wait(1);
                Assert.Equal(GameElement.PauseScreen, game.Get<IScreenModel>().Current);
                Assert.NotNull(game.Find("PauseScreen(Clone)/ResumeButton"));
                Assert.Null(game.Find("SettingsScreen(Clone)"));
                // Captured before the host is disposed; the second host is opened on this folder.
                saves = game.SaveFolder;
            }

            // A new host at the garage reads the settings back from the saves, which shows they
            // were written to disk and not only held in memory.
            using (var next = GameHost.AtTheGarage(saves))
            {
                IPlayerModel player = next.Get<IPlayerModel>();
                Assert.Equal(0f, player.Settings.Volume);
                Assert.Equal(0.25f, player.Settings.Music);
                Assert.Equal(quality - 1, player.Settings.Quality);
                Assert.Equal("tr", player.Settings.Language);
            }
        }

        [Fact]
        public void TheExtraSettingsSlidersSetTheCarTuning()
        {
            using (var game = PausedInALevel())
            {
                game.Do("tap ExtraSettingsButton");
                game.Wait(1);
                // Before any slide, the first page's text reads 20 while the car's controller
                // holds 18; after sliding, both read 35.
                Assert.Equal("20", game.Text("ExtraSettingsScreen(Clone)/Page1/MaxSpeedForwardText"));
                VehicleController car = game.Car.GetComponent<VehicleController>();
                Assert.Equal(18f, car.maxSpeedForward);

                game.Do("slide MaxSpeedForwardSlider 35");
                Assert.Equal("35", game.Text("MaxSpeedForwardText"));
                game.Do("tap Page2Button");
                game.Do("slide TireFrictionSlider 2.5");
                game.Do("tap Page3Button");
                game.Do("slide AccSensivitySlider 1.2");

                // The sliders write to GameConfig and to the racing car's controller straight
                // away, before the screen is closed.
                Assert.Equal(35f, GameConfig.MaxSpeedForward);
                Assert.Equal(2.5f, GameConfig.TireFriction);
                Assert.Equal(35f, car.maxSpeedForward);
                Assert.Equal(2.5f, car.tireFriction);
                Assert.Equal(1.2f, GameConfig.AccelerometerSensitivity);
                // The sensitivity text is shown with two decimals, so 1.2 reads "1.20".
                Assert.Equal("1.20", game.Text("AccSensivityText"));
                // Each page replaces the one before it: after Page3Button, Page1 no longer exists.
                Assert.Null(game.Find("Page1"));

                game.Do("tap CloseButton");
                game.Wait(1);
                Assert.Null(game.Find("ExtraSettingsScreen(Clone)"));
                Assert.NotNull(game.Find("PauseScreen(Clone)/ResumeButton"));
            }
        }

        [Fact]
        public void APauseWhileTheStartCountdownRunsStopsItUntilResume()
        {
            using (var game = GameHost.InALevel())
            {
                // A fall after the checkpoint, and its continue paid for: the race restarts with the countdown.
                game.Do("enter TimerStarter");
                // Passing the checkpoint and then hitting FailPlane is a fall; three seconds later
                // PayButton pays for the continue, and the countdown starts again at "3".
                game.Do("enter CheckPoint(Clone)");
                game.Do("enter FailPlane");
                game.Wait(3);
                game.Do("tap PayButton");
                game.Wait(0.2f);
                Assert.Equal("3", game.Text("StartCountDown/TimerText"));

                // Pausing during the countdown disables its Text for the three seconds waited,
                // with the time scale held at 0.
                Pause(game);
                game.Wait(3);
                IGameModel model = game.Get<IGameModel>();
                Assert.False(game.Find("StartCountDown/TimerText").GetComponent<Text>().enabled);
                Assert.Equal(GameState.Pause, model.State);
                Assert.Equal(0f, Time.timeScale);
                Assert.NotNull(game.Find("PauseScreen(Clone)"));

                game.Do("tap ResumeButton");
                game.Wait(0.2f);
                // Resume starts the countdown again from "3", not from where the pause stopped it.
                Assert.Equal("3", game.Text("StartCountDown/TimerText"));
                game.Wait(2);
                Assert.Equal(GameElement.HudScreen, game.Get<IScreenModel>().Current);
                Assert.Equal(GameState.Playing, model.State);
                Assert.Equal(1f, Time.timeScale);
            }
        }

        [Fact]
        public void ThePauseScreenShowsAnInterstitialOnlyOnceAMinute()
        {
            using (var game = GameHost.InALevel())
            {
                // Nothing else is done in the race before this pause; the four-second wait lets
                // the interstitial show and close, and each step is logged exactly once.
                Pause(game);
                game.Wait(4);
                Assert.Equal(1, game.Logged("[GoogleMobileAds] InterstitialAd.Show"));
                Assert.Equal(1, game.Logged("#MC_Stunt# : [INFO] => AdService/Interstitial/Admob : Ad Closed"));
                Assert.Equal(1, game.Logged("[Firebase] LogEvent pauseGameInterstitialSeen"));

                // Paused again within the minute: no ad.
                game.Do("tap ResumeButton");
                // Three seconds cover the resume countdown; the second pause falls within the
                // minute, so the Show count stays at 1.
                game.Wait(3);
                Pause(game);
                game.Wait(4);
                Assert.Equal(GameElement.PauseScreen, game.Get<IScreenModel>().Current);
                Assert.Equal(1, game.Logged("[GoogleMobileAds] InterstitialAd.Show"));
                Assert.Equal(1, game.Logged("[Firebase] LogEvent pauseGameInterstitialSeen"));
            }
        }
    }
}
