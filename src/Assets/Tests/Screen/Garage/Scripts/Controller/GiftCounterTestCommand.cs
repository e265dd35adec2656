/*
 * Builds a garage test state in which the reward model is asked for a reward. It shows the loading
 * screen, adds 2563 coins and loads vehicle data from "CarData". It then calls GetReward(0), adds
 * vehicle 1 with set upgrade levels, selects it and shows the garage screen.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Model.Vo;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Garage.Scripts.Controller
{
    public class GiftCounterTestCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IRewardModel rewardModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            playerModel.CashIn(2563);

            vehicleModel.LoadData("CarData");

            // Unlike the plain init command, this one asks for reward 0 and does not call
            // LoadData, Reset or RecordSession.
            rewardModel.GetReward(0);

            int id = 1;
            playerModel.AddVehicle(new VehicleStateVo(id));
            // Upgrade levels 0, 1, 2 and 3 give each upgrade type a different level to show on
            // screen.
            playerModel.GetVehicleById(id).Updrages[UpgradeType.Engine] = 0;
            playerModel.GetVehicleById(id).Updrages[UpgradeType.Brakes] = 1;
            playerModel.GetVehicleById(id).Updrages[UpgradeType.Tires] = 2;
            playerModel.GetVehicleById(id).Updrages[UpgradeType.FuelTank] = 3;
            // Selects the same id the vehicle was added under, so the garage shows that vehicle.
            playerModel.SelectedCarId = 1;
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.GarageScreen);
        }
    }
}
