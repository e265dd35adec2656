/*
 * Menus and settings: the garage's settings popup and its controls popup, the settings and
 * select-control screens from the route's level screen's Settings (the first Play's choice is tested
 * with the control layouts, LevelHudTests), the selectors on them (volume and mute, music, language
 * with the labels following it, quality, reverse camera) and what is saved, the auto quality
 * identifier's slower frame rates on a level start (the fast one, and no second measure, in
 * LevelSceneTests), and the alert and confirm panels as the game opens them.
 */
using Assets.Scripts.Behaviour;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts at the garage and drives the UI with tap, slide and key commands. Tests
    /// that check saving open a second host on the first host's SaveFolder after the first has been
    /// disposed.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Used for taps that open or close a panel: the one-second wait lets the panel appear or
        /// go before the asserts. Selector taps call game.Do without a wait, because their effect
        /// is checked at once.
        /// </summary>
        private static void Open(GameHost game, string button)
        {
            game.Do("tap " + button);
            game.Wait(1);
        }

        [Fact]
        public void TheControlsPopupStoresTheControlTypeAndTheSettingsPopupSavesOnClose()
        {
            // Declared outside the first using block so the save folder's path outlives that host
            // and the second host can start from it.
            string saves;
            using (var game = GameHost.AtTheGarage())
            {
                Open(game, "SettingsButton");
                // A new player's layout is E, shown on the label as Nitro Buttons.
                Assert.Equal("Nitro Buttons", game.Text("ControllersLabel"));

                Open(game, "ControllersButton");
                // Opening the controls popup closes the settings popup.
                Assert.Null(game.Find("Settings(Clone)"));
                Assert.NotNull(game.Find("ControlTypeContainer/ControllerTypeE(Clone)"));
                game.Do("tap NextControlButton");
                game.Do("tap NextControlButton");
                // Two presses from E wrap past the last layout: E to F, then F to A. F's absence
                // shows that each layout replaces the one before it.
                Assert.NotNull(game.Find("ControlTypeContainer/ControllerTypeA(Clone)"));
                Assert.Null(game.Find("ControlTypeContainer/ControllerTypeF(Clone)"));
                // The model already holds A before Confirm, so each selector press writes the
                // control type to the model.
                Assert.Equal(ControlType.A, game.Get<IPlayerModel>().Settings.ControllerType);

                Open(game, "ConfirmControlButton");
                Assert.Null(game.Find("Controls(Clone)"));
                // Confirm closes the controls popup and goes back to settings, whose label now
                // names layout A as Tilt.
                Assert.Equal("Tilt", game.Text("ControllersLabel"));

                game.Do("tap NextLanguageButton");
                Open(game, "CloseButton");
                Assert.Null(game.Find("Settings(Clone)"));
                // The language change is saved only by Close; the second host then shows whether
                // it was written.
                saves = game.SaveFolder;
            }

            // No quit: what the next start finds is what Close saved.
            using (var next = GameHost.AtTheGarage(saves))
            {
                Assert.Equal(ControlType.A, next.Get<IPlayerModel>().Settings.ControllerType);
                Assert.Equal("tr", next.Get<IPlayerModel>().Settings.Language);
            }
        }

        [Fact]
        public void TheSelectorsChangeTheSettingsAndTheSaveKeepsThem()
        {
            string saves;
            using (var game = GameHost.AtTheGarage())
            {
                Open(game, "SettingsButton");
                IPlayerModel player = game.Get<IPlayerModel>();

                // All four selectors are changed with no waits between them, because each one
                // updates the model and the engine at once.
                game.Do("tap MuteButton");
                game.Do("slide MusicSlider 0.25");
                game.Do("tap PreviousQualityButton");
                game.Do("tap ReverseCameraButton");

                Assert.Equal(0f, player.Settings.Volume);
                Assert.Equal(0.25f, player.Settings.Music);
                // Mute sets the model's volume to zero and also applies it to
                // AudioListener.volume.
                Assert.Equal(0f, AudioListener.volume);
                Assert.Equal("0.25", game.Text("MusicLabel"));
                Assert.Equal(2, player.Settings.Quality);
                // Previous from the starting quality gives level 2, shown as HIGH, and
                // QualitySettings follows the model at once.
                Assert.Equal(2, QualitySettings.GetQualityLevel());
                Assert.Equal("HIGH", game.Text("QualityLabel"));
                Assert.True(player.Settings.IsReverseCameraOn);
                // Turning the reverse camera on sets followVelocity on the camera's smoothFollow.
                Assert.True(Camera.main.GetComponent<VehicleCameraController>().smoothFollow.followVelocity);
                Assert.Equal("Reverse camera: On", game.Text("ReverseCameraLabel"));

                Open(game, "CloseButton");
                saves = game.SaveFolder;
            }

            using (var next = GameHost.AtTheGarage(saves))
            {
                IPlayerModel player = next.Get<IPlayerModel>();
                Assert.Equal(0f, player.Settings.Volume);
                // After the restart the saved volume of zero is applied to the AudioListener as
                // well, not only kept in the model.
                Assert.Equal(0f, AudioListener.volume);
                Assert.Equal(0.25f, player.Settings.Music);
                Assert.Equal(2, QualitySettings.GetQualityLevel());
                // The reverse camera starts off on every start (InitMainCommand).
                Assert.False(player.Settings.IsReverseCameraOn);
            }
        }

        [Fact]
        public void MuteKeepsTheVolumeToGiveItBack()
        {
            using (var game = GameHost.AtTheGarage())
            {
                Open(game, "SettingsButton");

                game.Do("tap MuteButton");
                Assert.Equal(0f, AudioListener.volume);
                Assert.Equal("0.00", game.Text("VolumeLabel"));

                game.Do("tap MuteButton");
                // Unmuting gives back the volume held before Mute, 0.45, to both the model and the
                // AudioListener. The label shows two decimals, so 0 reads as 0.00.
                Assert.Equal(0.45f, game.Get<IPlayerModel>().Settings.Volume);
                Assert.Equal(0.45f, AudioListener.volume);
                Assert.Equal("0.45", game.Text("VolumeLabel"));
            }
        }

        [Theory]
        [InlineData("NextLanguageButton", "tr", "TÜRKÇE", "Nitro Düğmeleri", "Geri kamera: Kapalı")]
        [InlineData("PreviousLanguageButton", "de", "DEUTSCH", "Nitro-Tasten", "Rückfahrkamera: Aus")]
        public void ALanguageSwitchChangesTheLabels(string button, string code, string name, string controls, string reverseCamera)
        {
            using (var game = GameHost.AtTheGarage())
            {
                Open(game, "SettingsButton");

                // Every label checked below has changed to the new language right after the tap,
                // with no wait.
                game.Do("tap " + button);

                Assert.Equal(code, game.Get<IPlayerModel>().Settings.Language);
                Assert.Equal(name, game.Text("LanguageLabel"));
                Assert.Equal(controls, game.Text("ControllersLabel"));
                Assert.Equal(reverseCamera, game.Text("ReverseCameraLabel"));
            }
        }

        [Fact]
        public void TheLevelScreensSettingsOpensTheSelectControlScreenAndGoesBackOnEscape()
        {
            using (var game = GameHost.AtTheGarage())
            {
                IScreenModel screens = game.Get<IScreenModel>();
                // NextButton leads to the route's level screen, and the three-second wait gives it
                // time to open before its Settings is tapped.
                game.Do("tap NextButton");
                game.Wait(3);
                game.Do("tap SettingsButton");
                game.Wait(1);
                Assert.Equal(GameElement.SettingsScreen, screens.Current);
                Assert.Equal("Nitro Buttons", game.Text("ControllersLabel"));

                Open(game, "ControllersButton");
                Assert.NotNull(game.Find("PanelContainer/SelectControlScreen(Clone)"));
                // Previous from the starting layout E gives D.
                game.Do("tap PreviousControlButton");
                Assert.NotNull(game.Find("ControlTypeContainer/ControllerTypeD(Clone)"));
                Open(game, "ConfirmControlButton");
                Assert.Null(game.Find("SelectControlScreen(Clone)"));
                Assert.Equal(ControlType.D, game.Get<IPlayerModel>().Settings.ControllerType);

                // Escape goes back one step, from the settings screen to the level screen, and
                // removes the settings screen.
                game.Do("key Escape");
                game.Wait(1);
                Assert.Equal(GameElement.LevelScreen, screens.Current);
                Assert.Null(game.Find("SettingsScreen(Clone)"));
            }
        }

        /// <summary>
        /// Frames of 1/16 s, about 16 frames a second, give quality 1. Frames of 1/10 s, about 10
        /// frames a second, give quality 0.
        /// </summary>
        [Theory]
        [InlineData(1f / 16, 1)]
        [InlineData(1f / 10, 0)]
        public void TheFirstLevelStartMeasuresTheFrameRateAndSetsTheQuality(float frameTime, short quality)
        {
            using (var game = GameHost.AtTheGarage())
            {
                // With the key deleted, the level start behaves as a first start and runs the
                // measure.
                PlayerPrefs.DeleteKey("QualityIdentifier");
                // As the level does when it starts.
                game.Dispatch(GameEvent.StartLevel);
                // The alert is up after 0.2 s, and the quality stays 0 while the frames are being
                // measured.
                game.Wait(0.2f);
                Assert.Equal("Graphics quality", game.Text("AlertPanel(Clone)/TitleLabel"));
                Assert.Equal(0, game.Get<IPlayerModel>().Settings.Quality);

                for (float t = 0; t < 4; t += frameTime)
                {
                    // Engine.Step advances one frame of exactly frameTime, so frameTime sets the
                    // measured rate. For 1/16 the loop runs 64 steps, four seconds of frames.
                    Engine.Step(frameTime);
                }

                Assert.Null(game.Find("AlertPanel(Clone)"));
                Assert.True(PlayerPrefs.HasKey("QualityIdentifier"));
                Assert.Equal(quality, game.Get<IPlayerModel>().Settings.Quality);
                // Once the measure ends, the identifier key is stored and the model and
                // QualitySettings agree on the chosen level.
                Assert.Equal(quality, QualitySettings.GetQualityLevel());
            }
        }

        [Fact]
        public void EscapeOnTheAlertClosesIt()
        {
            using (var game = GameHost.AtTheGarage())
            {
                PlayerPrefs.DeleteKey("QualityIdentifier");
                game.Dispatch(GameEvent.StartLevel);
                game.Wait(0.2f);
                Assert.Equal("OK", game.Text("AlertPanel(Clone)/ConfirmButton/ButtonText"));

                // Escape closes the alert at once; the next line checks it with no wait.
                game.Do("key Escape");

                Assert.Null(game.Find("AlertPanel(Clone)"));
            }
        }

        [Fact]
        public void TheQuitQuestionCancelsOrQuits()
        {
            using (var game = GameHost.AtTheGarage())
            {
                // Escape at the garage, with no panel open, asks whether to quit.
                game.Do("key Escape");
                Assert.Equal("Quit Game", game.Text("ConfirmPanel(Clone)/TitleLabel"));
                Assert.Equal("Are you sure?", game.Text("ConfirmPanel(Clone)/DescriptionLabel"));
                Assert.Equal("OK", game.Text("ConfirmButtonText"));
                Assert.Equal("Cancel", game.Text("CancelButtonText"));

                game.Do("tap CancelButton");
                Assert.Null(game.Find("ConfirmPanel(Clone)"));
                // Cancel closes the question without asking the application to quit.
                Assert.False(Application.QuitRequested);

                game.Do("key Escape");
                game.Do("tap ConfirmButton");
                // Only the Confirm button of the quit question sets QuitRequested.
                Assert.True(Application.QuitRequested);
            }
        }
    }
}
