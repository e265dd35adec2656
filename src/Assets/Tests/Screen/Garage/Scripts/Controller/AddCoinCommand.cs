/*
 * Gives the player 500 coins through CashIn each time it runs.
 */
using Assets.Scripts.Model;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Garage.Scripts.Controller
{
    public class AddCoinCommand : EventCommand
    {
        [Inject]
        public IPlayerModel playerModel { get; set; }

        public override void Execute()
        {
            playerModel.CashIn(500);
        }
    }
}
