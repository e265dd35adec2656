/*
 * Returns to the HUD by clearing the HUD counter flag and switching screens only when the HUD is
 * not already current; timeScale and game state are left as they are here.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Controller.Game
{
    public class ResumeCommand : EventCommand
    {

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            screenModel.HUDCounter = false;

            if (screenModel.Current != GameElement.HudScreen)
            {
                dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.HudScreen);
            }
        }
    }
}
