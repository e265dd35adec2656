/*
 * Seeds the garage test player with 2563 cash and car 1 and a fresh reward record, sets that car's
 * upgrade entries and selects it. It then switches to the garage screen,
 * shows the loader and announces the vehicle change.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Model.Vo;
using strange.extensions.command.impl;

namespace Assets.Tests.Garage.Scripts.Controller
{
    public class InitGarageTestCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }
        [Inject]
        public IVehicleModel vehicleModel { get; set; }
        [Inject]
        public IRewardModel rewardModel { get; set; }

        public override void Execute()
        {
            playerModel.CashIn(2563);

            vehicleModel.LoadData("CarData");

            // A fresh reward record: the car shop shows the gift's remaining time from it.
            rewardModel.Reset();

            var carId = 1;

            // The car has to be added before GetVehicleById can return it for the upgrade lines
            // below.
            playerModel.AddVehicle(new VehicleStateVo(carId));

            playerModel.GetVehicleById(carId).Updrages[UpgradeType.Engine] = 0;
            playerModel.GetVehicleById(carId).Updrages[UpgradeType.Brakes] = 1;
            playerModel.GetVehicleById(carId).Updrages[UpgradeType.Tires] = 2;
            playerModel.GetVehicleById(carId).Updrages[UpgradeType.FuelTank] = 3;

            // Matches carId, so the selected car is the one just seeded.
            playerModel.SelectedCarId = 1;

            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.GarageScreen);
            dispatcher.Dispatch(ScreenEvent.ShowLoader);
            dispatcher.Dispatch(GameEvent.VehicleChanged);

        }
    }
}
