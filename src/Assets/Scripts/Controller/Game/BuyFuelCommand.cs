/*
 * Takes the vehicle, game, player and screen models by injection. Its Execute body is empty, so
 * running it changes no state and dispatches nothing.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using strange.extensions.command.impl;

namespace Assets.Scripts.Controller.Game
{
    public class BuyFuelCommand : EventCommand
    {
        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
        }
    }
}
