/*
 * Shows the store screen in a test scene. It requests the loading screen, calls Login on the
 * injected authentication service, then requests the store screen.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Service.Authentication;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Store.Scripts.Controller
{
    public class InitStoreScreenTestCommand : EventCommand
    {
        [Inject]
        public IAuthenticationService authenticationService { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            // Any work Login does synchronously finishes before the store screen is requested.
            authenticationService.Login();

            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.StoreScreen);
        }
    }
}
