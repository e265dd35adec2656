/*
 * Marks the finish-line trigger. It reacts only to the first entry by an object tagged Player: it
 * stops the border particles, disables its own collider, and raises StopTime and then its local
 * result event, in that order.
 */
using Assets.Scripts.Behaviour;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class FinishPoint : EventView
    {
        internal const string ResultEvent = "RESULT_EVENT";
        public ParticleSystem FinishLineBorderVfx;
        private bool reached;

        #region BEHAVIOUR

        [UsedImplicitly]
        private void OnTriggerEnter(Collider other)
        {
            if (!other.CompareTag("Player"))
            {
                return;
            }
            
            if (reached)
            {
                return;
            }
            
            // The flag and the disabled collider together keep any later overlap from restarting
            // the finish sequence.
            reached = true;
            FinishLineBorderVfx.Stop();
            GetComponent<Collider>().enabled = false;
            dispatcher.Dispatch(GameEvent.StopTime);
            dispatcher.Dispatch(ResultEvent);
        }

        #endregion
    }
}
