/*
 * A road piece that reports player contact. When a collider tagged Player enters its trigger, it
 * dispatches PlayerContact on its own view dispatcher; any other collider is ignored.
 */
using JetBrains.Annotations;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class Road : EventView
    {
        public GameObject Next;
        public GameObject Previous;
        public int Index;
        public int Key;

		[UsedImplicitly]
        private void OnTriggerEnter(Collider other)
        {
            if (!other.gameObject.CompareTag("Player"))
            {
                return;
            }

            // Only the event name is sent, so listeners must read Index from the view itself.
            dispatcher.Dispatch(RoadPiecEvent.PlayerContact);
        }
    }
}
