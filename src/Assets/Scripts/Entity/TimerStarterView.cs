/*
 * Asks the game to start the race timer the first time the player enters this trigger. It does
 * this by dispatching TimerEvents.RequestDirectStart on the injected context dispatcher. reached
 * is public, so setting it to true beforehand stops the request from being sent.
 */
using Assets.Scripts.Event;
using JetBrains.Annotations;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class TimerStarterView : strange.extensions.mediation.impl.View
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        public bool reached;
        
        [UsedImplicitly]
        void OnTriggerEnter(Collider other)
        {
            if (!other.CompareTag("Player")) return;
            if (reached) return;
            reached = true;
            dispatcher.Dispatch(TimerEvents.RequestDirectStart);
        }
    }
}
