/*
 * Runs on event "2" and opens the fail screen for an exploded car. The command shows the loading
 * screen, loads "CarData" and sets the fail type to Exploded. It adds car 1 with Engine 0, Brakes
 * 1, Tires 2 and FuelTank 3, selects it and opens the fail screen last. FailCount is left as the
 * shared player model holds it.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using strange.extensions.command.impl;
using Event = Assets.Scripts.Event;

namespace Assets.Tests.Screen.Fail.Scripts.Controller
{
    public class ExplodedTestCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(Event.ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            vehicleModel.LoadData("CarData");

            gameModel.FailType = FailType.Exploded;

            int id1 = 1;
            // The vehicle must be added before GetVehicleById can return it for the upgrade writes
            // below.
            playerModel.AddVehicle(new VehicleStateVo(id1));
            playerModel.GetVehicleById(id1).Updrages[UpgradeType.Engine] = 0;
            playerModel.GetVehicleById(id1).Updrages[UpgradeType.Brakes] = 1;
            playerModel.GetVehicleById(id1).Updrages[UpgradeType.Tires] = 2;
            playerModel.GetVehicleById(id1).Updrages[UpgradeType.FuelTank] = 3;
            // SelectedCarId names the vehicle added above, id 1.
            playerModel.SelectedCarId = 1;

            dispatcher.Dispatch(Event.ScreenEvent.ChangeScreen, GameElement.FailScreen);
        }
    }
}
