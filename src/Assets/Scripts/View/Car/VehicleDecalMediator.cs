/*
 * Connects VehicleDecalController to the global vinyl shop events. On registration the view builds
 * its part map and the current vehicle's saved vinyls are applied. After that, preview,
 * end-preview and category-select events are handled. Ending a preview applies the saved vinyls
 * again, which replaces whatever the preview put on a part. Camera focus requests raised on the
 * view's local dispatcher are dispatched again on the global dispatcher.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.View.Menu.Garage;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Car
{
    public class VehicleDecalMediator : EventMediator
    {
        [Inject]
        public VehicleDecalController view { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        public override void OnEnabled()
        {
            
        }

        public override void OnRegister()
        {
            // Must come before SetInitialVinyls, because SetVinyls uses the map that Initialize
            // builds.
            view.Initialize();
            SetInitialVinyls();
            dispatcher.AddListener(VinylShopEvent.PreviewVinyl, OnPreviewVinyl);
            dispatcher.AddListener(VinylShopEvent.EndPreviewVinyl, OnEndPreviewVinyl);
            dispatcher.AddListener(VinylShopEvent.OnCategorySelect, OnCategorySelect);
            view.dispatcher.AddListener(GameEvent.CameraFocus, OnCameraFocus);
        }

        private void OnCameraFocus(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            // Forwards the view's event under the same key on the context-wide dispatcher.
            dispatcher.Dispatch(GameEvent.CameraFocus, payload);
        }

        private void OnCategorySelect(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            // payload.data must be a VehicleVinylCategories value, and that category must be
            // present in the view's map.
            view.FocusCameraToPart((VehicleVinylCategories)payload.data);
        }

        private void OnEndPreviewVinyl(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            // Applying the saved set again clears every part and so removes the previewed decal.
            SetInitialVinyls();
        }

        private void SetInitialVinyls()
        {
            var vehicleState = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
            // With no saved state for the vehicle, SetVinyls is not called and the parts keep
            // their current decals.
            if (vehicleState != null)
            {
                view.SetVinyls(vehicleState.Vinyls);
            }
        }

        private void OnPreviewVinyl(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            view.Preview((VehicleVinylItem)payload.data);
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(VinylShopEvent.PreviewVinyl, OnPreviewVinyl);
            dispatcher.RemoveListener(VinylShopEvent.EndPreviewVinyl, OnEndPreviewVinyl);
            dispatcher.RemoveListener(VinylShopEvent.OnCategorySelect, OnCategorySelect);
            view.dispatcher.RemoveListener(GameEvent.CameraFocus, OnCameraFocus);
        }
    }
}
