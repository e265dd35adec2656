/*
 * Rebuilds the HUD with the counter turned on. It asks for the loading screen first, then sets
 * HUDCounter to true and asks for the HUD screen again.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.HUD.Scripts.Controller
{
    public class StartCounterCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, Assets.Scripts.Enum.GameElement.LoadingScreen);

            // Every other HUD test command sets this flag to false, so this is the only one that
            // shows the HUD with the counter.
            screenModel.HUDCounter = true;
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, Assets.Scripts.Enum.GameElement.HudScreen);
        }
    }
}
