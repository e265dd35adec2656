/*
 * Drives the car's lamp groups from global events. Brake and Reverse set a lamp group to the
 * boolean in the event payload. Garage front and back view events only switch a group on, and the
 * "none" view switches every lamp off. All lamps start off on register, and OnRemove removes the
 * same five listeners.
 */
using Assets.Scripts.Event;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Entity
{
    public class CarLightsMediator : EventMediator
    {
        [Inject] public CarLights view { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(Event.GameEvent.Brake, OnBrake);
            dispatcher.AddListener(Event.GameEvent.Reverse, OnReverse);
            dispatcher.AddListener(GarageEvent.ViewCarFront, OnViewCarFront);
            dispatcher.AddListener(GarageEvent.ViewCarBack, OnViewCarBack);
            dispatcher.AddListener(GarageEvent.ViewCarNone, ViewCarNone);
            // Starts dark, so no lamp stays lit from the prefab until the first event arrives.
            view.SwitchAll(false);
        }

        private void ViewCarNone(IEvent payload)
        {
            view.SwitchAll(false);
        }

        private void OnViewCarBack(IEvent payload)
        {
            // This only switches the brake lamps on; ViewCarNone is what turns them off again.
            view.Switch("BrakeLamps", true);
        }

        private void OnViewCarFront(IEvent payload)
        {
            view.Switch("FrontLamps", true);
        }

        private void OnReverse(IEvent payload)
        {
            // Unboxing payload.data needs a bool, so a null or non-bool payload throws here.
            view.Switch("RearLamps", (bool) payload.data);
        }

        private void OnBrake(IEvent payload)
        {
            view.Switch("BrakeLamps", (bool) payload.data);
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(Event.GameEvent.Brake, OnBrake);
            dispatcher.RemoveListener(Event.GameEvent.Reverse, OnReverse);
            dispatcher.RemoveListener(GarageEvent.ViewCarFront, OnViewCarFront);
            dispatcher.RemoveListener(GarageEvent.ViewCarBack, OnViewCarBack);
            dispatcher.RemoveListener(GarageEvent.ViewCarNone, ViewCarNone);
        }
    }
}
