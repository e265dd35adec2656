/*
 * Adds one coin to the game model's last result, sets HUDCounter to false and dispatches
 * GameEvent.CoinChanged.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

namespace Assets.Tests.Screen.HUD.Scripts.Controller
{
    public class ChangeCoinCommand : EventCommand
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            // LastResult must already be set. The HUD init command sets it to a result holding 5
            // coins, so the first run gives 6.
            gameModel.LastResult.CollectedCoin += 1;
            screenModel.HUDCounter = false;
            dispatcher.Dispatch(GameEvent.CoinChanged);
        }
    }
}
