/*
 * Marks a coin that destroys itself when it hits anything not tagged Player. On its first Player
 * contact it raises Picked and then End on its own dispatcher.
 */
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class DropCoinView : EventView
    {
        private bool picked;

        [UsedImplicitly]
        private void OnCollisionEnter(Collision collision)
        {
            if (!collision.gameObject.CompareTag("Player"))
            {
                Destroy(gameObject);
                return;
            }
            
            if (picked)
            {
                return;
            }

            // This is set before dispatching, so later Player contacts raise nothing.
            picked = true;

            dispatcher.Dispatch(CoinViewEvent.Picked);
            dispatcher.Dispatch(CoinViewEvent.End);
        }
    }
}
