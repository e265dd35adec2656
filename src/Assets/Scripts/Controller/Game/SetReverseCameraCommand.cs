/*
 * Applies the player's reverse-camera setting to the vehicle and dispatches SaveGame;
 * InitMainCommand dispatches it after forcing that setting to false at startup.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;

namespace Assets.Scripts.Controller.Game
{
    public class SetReverseCameraCommand : EventCommand
    {
        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        public override void Execute()
        {
            vehicleModel.SetReverseCamera(playerModel.Settings.IsReverseCameraOn);
            dispatcher.Dispatch(GameEvent.SaveGame);
        }

    }
}
