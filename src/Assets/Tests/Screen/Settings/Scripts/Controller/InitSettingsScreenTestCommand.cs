/*
 * Shows the settings screen in a test scene with fixed player settings. After requesting the
 * loading screen, it writes controller type D, volume 0.4, music 0.7, quality 1 and language "en"
 * into the shared player model. It then requests the settings screen.
 */
using Assets.Scripts.Model;
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;

namespace Assets.Tests.Screen.Settings.Scripts.Controller
{
    public class InitSettingsScreenTestCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            // IPlayerModel is a singleton in this scene's context, so settings mediators injected
            // with it see these values.
            playerModel.Settings.ControllerType = ControlType.D;
            playerModel.Settings.Volume = 0.4f;
            playerModel.Settings.Music = 0.7f;
            playerModel.Settings.Quality = 1;
            playerModel.Settings.Language = "en";

            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SettingsScreen);
        }
    }
}
