/*
 * Shows the continue panel with a prepared game state. It requests the loading screen, sets the
 * player's coins, the elapsed time and the checkpoint price, and loads the vehicle data. It gives
 * the player vehicle 1 and selects it, then runs a network check before requesting the continue
 * panel.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.NetConnection;
using strange.extensions.command.impl;
using Assets.Scripts.Model.Vo;

namespace Assets.Tests.Screen.Continue.Scripts.Controller {
    public class InitContinueScreenTestCommand : EventCommand {
        [Inject]
        public IGameModel gameModel { get; set; }
        
        [Inject]
        public IPlayerModel playerModel { get; set; }
        
        [Inject]
        public IVehicleModel vehicleModel { get; set; }
        
        [Inject]
        public INetConnectionService netConnectionService { get; set; }

        public override void Execute() {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            // With 60 coins against a checkpoint price of 54, the player holds 6 more than the
            // price.
            playerModel.Coin = 60;
            gameModel.CurrentTime = 15.568f;
            gameModel.CheckPointPrice = 54;

            vehicleModel.LoadData("CarData");
            
            // SelectedCarId is set to the same id as the vehicle just added, so the selection
            // points at a vehicle the player owns.
            int id = 1;
            playerModel.AddVehicle(new VehicleStateVo(id));
            playerModel.SelectedCarId = 1;
            
            // The check runs before the panel is requested.
            netConnectionService.Check();

            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.ContinuePanel);
        }
    }
}
