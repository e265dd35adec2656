/*
 * Marks the vehicle model's current vehicle as owned by the player and then dispatches
 * GameEvent.VehicleChanged.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Garage.Scripts.Controller
{
    public class CarBoughtCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        public override void Execute()
        {
            // Only the current vehicle's Id goes into the new state object. Anything else comes
            // from the VehicleStateVo constructor.
            playerModel.AddVehicle(new VehicleStateVo(vehicleModel.CurrentVehicle.Id));
            
            dispatcher.Dispatch(GameEvent.VehicleChanged);
        }
    }
}
