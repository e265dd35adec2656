/*
 * The mark that a balloon's drop leaves where it lands (BalloonDrop.MarkTemplate). When the player's
 * car drives onto it, it dispatches BalloonMarkEvent.Slip.
 */
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class BalloonMark : EventView
    {
        [UsedImplicitly]
        private void OnTriggerEnter(Collider other)
        {
            if (!other.CompareTag("Player"))
            {
                return;
            }

            dispatcher.Dispatch(BalloonMarkEvent.Slip);
        }
    }
}
