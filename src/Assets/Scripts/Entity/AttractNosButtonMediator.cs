/*
 * Passes the trigger pad's local event on to the whole game. When the paired view dispatches
 * AttractNosButton on its own dispatcher, the mediator dispatches GameEvent.AttractNosButton on
 * its own dispatcher. The listener is removed on OnRemove, so no handler is left behind.
 */
using Assets.Scripts.Event;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Entity
{
    public class AttractNosButtonMediator : EventMediator<AttractNosButtonView>
    {
        public override void OnRegister()
        {
            view.dispatcher.AddListener(AttractNosButtonEvent.AttractNosButton, OnAttractNosButtonRequest);
        }

        void OnAttractNosButtonRequest(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.AttractNosButton);
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(AttractNosButtonEvent.AttractNosButton, OnAttractNosButtonRequest);
        }

    
    }
}
