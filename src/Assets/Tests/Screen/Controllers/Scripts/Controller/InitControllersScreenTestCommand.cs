/*
 * Opens the control selection screen with control type A set in the player's settings. The setting
 * is written between the loading screen and the target screen, so the target screen reads it when
 * it opens.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using UnityEngine;
using Event = Assets.Scripts.Event;

namespace Assets.Tests.Screen.Controllers.Scripts.Controller
{
    public class InitControllersScreenTestCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(Event.ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            playerModel.Settings.ControllerType = ControlType.A;

            dispatcher.Dispatch(Event.ScreenEvent.ChangeScreen, GameElement.SelectControlScreen);
        }
    }
}
