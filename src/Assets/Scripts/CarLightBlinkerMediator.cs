/*
 * Relays the blinker view's light-state events (none, back, front) onto the context-wide
 * dispatcher under the same event names. It then switches on the view's angle check, so blinking
 * can start only after registration.
 */
using Assets.Scripts.Entity;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;

namespace Assets.Scripts
{
    public class CarLightBlinkerMediator : EventMediator
    {
        [Inject]
        public CarLightBlinker view { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(GarageEvent.ViewCarNone, () => dispatcher.Dispatch(GarageEvent.ViewCarNone));
            view.dispatcher.AddListener(GarageEvent.ViewCarBack, () => dispatcher.Dispatch(GarageEvent.ViewCarBack));
            view.dispatcher.AddListener(GarageEvent.ViewCarFront, () => dispatcher.Dispatch(GarageEvent.ViewCarFront));
            
            // The view's Update returns at once until this flag is set.
            view.checkAngle = true;
        }

        private void OnCarLoaded(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
        	
        }

        public override void OnRemove()
        {
        }
    }
}
