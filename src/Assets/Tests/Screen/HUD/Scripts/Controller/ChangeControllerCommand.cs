/*
 * Cycles the player's controller type to the next ControlType value and wraps at the end. The HUD
 * is rebuilt around the change, from the loading screen back to the HUD screen.
 */
using System;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.HUD.Scripts.Controller
{
    public class ChangeControllerCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            // The number of names in ControlType sets the upper bound for the cycle.
            var controlTypeCount = Enum.GetNames(typeof(ControlType)).Length;

            playerModel.Settings.ControllerType += 1;

            // The top value is taken as the name count minus one. With three names, a value of 3
            // after the increment goes back to ControlType.A.
            if (playerModel.Settings.ControllerType > (ControlType) (controlTypeCount - 1))
            {
                playerModel.Settings.ControllerType = ControlType.A;
            }

            // HUDCounter is set to false before the HUD is shown, so the rebuilt HUD opens without
            // the counter.
            screenModel.HUDCounter = false;
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.HudScreen);
        }
    }
}
