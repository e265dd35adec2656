/*
 * Prepares the continue panel for a player with no network connection. It shows the loading
 * screen, writes fixed coin, time and checkpoint price values into the shared models, and forces
 * the connection status to NotReachable. It opens the continue panel last, so the panel reads that
 * state. The injected connection service must be a TestNetConnectionService, or the cast throws.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using Assets.Scripts.Service.NetConnection;
using strange.extensions.command.impl;
using Event = Assets.Scripts.Event;

namespace Assets.Tests.Screen.Continue.Scripts.Controller
{
    public class NoConnectionCommand : EventCommand
    {
        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public INetConnectionService netConnectionService { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(Event.ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            // 60 coins against a checkpoint price of 54 is enough to pay, so only the missing
            // connection sets this case apart from NotEnoughCashCommand.
            playerModel.Coin = 60;
            gameModel.CurrentTime = 15.568f;
            gameModel.CheckPointPrice = 54;

            ((TestNetConnectionService)netConnectionService).Status = NetConnectionStatus.NotReachable;

            dispatcher.Dispatch(Event.ScreenEvent.ChangeScreen, GameElement.ContinuePanel);
        }
    }
}
