/*
 * Requests the loading screen through ScreenEvent.ChangeScreen. The loading test context runs this
 * command on START and again on event "1".
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Loading.Scripts.Controller
{
    public class InitLoadingScreenTestCommand : EventCommand
    {
        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
        }
    }
}
