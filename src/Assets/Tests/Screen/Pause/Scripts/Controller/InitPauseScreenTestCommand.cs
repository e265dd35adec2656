/*
 * Requests the loading screen and then the pause screen, in that order, through two
 * ScreenEvent.ChangeScreen dispatches on the shared dispatcher.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Pause.Scripts.Controller
{
    public class InitPauseScreenTestCommand : EventCommand
    {
        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.PauseScreen);
        }
    }
}
