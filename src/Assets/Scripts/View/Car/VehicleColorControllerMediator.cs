/*
 * Keeps the car's paint in step with the player's saved color and with paint shop events. On
 * registration it subscribes to the car-loaded event and to the paint shop change, preview and
 * end-preview events, then applies a color at once. The saved color comes from the player model's
 * entry for the current vehicle. Without one, the default color on the loaded vehicle's
 * VehicleColorController is used. Previews and changes pass the event's VehicleColor to the view
 * with the flag true, while restoring the saved color passes false.
 */
using Assets.Scripts.Event;
using Assets.Scripts.View.Menu.Garage;
using strange.extensions.mediation.impl;
using Assets.Scripts.Model;
using UnityEngine;
using Assets.ScriptableObjects;
using Assets.Scripts.Model.Vo;

namespace Assets.Scripts.View.Car
{
    public class VehicleColorControllerMediator : EventMediator
    {
        [Inject]
        public VehicleColorController view { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.CarLoaded, CarLoaded);
            dispatcher.AddListener(PaintShopEvent.ChangeColor, OnColorChanged);
            dispatcher.AddListener(PaintShopEvent.PreviewColor, OnColorPreview);
            dispatcher.AddListener(PaintShopEvent.EndPreviewColor, OnPreviewEnded);
            // Called directly with a null payload so that a car loaded before this mediator
            // registered still gets its color; the handler never reads the payload.
            CarLoaded(null);
        }

        private void CarLoaded(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            VehicleStateVo vehicleState = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
            // Stays empty when there is neither a saved color nor a default color on the loaded
            // vehicle, and it is passed to the view unchanged.
            string colorId = string.Empty;
            if (vehicleState == null || vehicleState.Color == null)
            {
                if (vehicleModel.Vehicle != null)
                {
                    VehicleColorController vehicleColorController = vehicleModel.Vehicle.GetComponent<VehicleColorController>();
                    if (vehicleColorController != null && vehicleColorController.defaultColor != null)
                    {
                        colorId = vehicleColorController.defaultColor.id;
                    }
                }
            }
            else
            {
                colorId = vehicleState.Color;
            }

            view.ChangeColorById(colorId, false);
        }

        private void OnPreviewEnded(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            // Painting tweens are stopped before the saved color is applied again with the flag
            // false.
            view.KillPaintingTweens();
            VehicleStateVo vehicleState = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
            // Uses the same choice as CarLoaded in one expression: the saved color if both the
            // state and its Color are non-null, otherwise the default color id of the loaded
            // vehicle's VehicleColorController.
            var colorId = (vehicleState != null ? vehicleState.Color : null) ?? vehicleModel.Vehicle.GetComponent<VehicleColorController>().defaultColor.id;
            view.ChangeColorById(colorId, false);
        }

        private void OnColorPreview(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            // payload.data must be a VehicleColor, or the cast throws; a preview and a confirmed
            // change both reach the view the same way.
            view.ChangeColor((VehicleColor)payload.data, true);
        }

        private void OnColorChanged(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            view.ChangeColor((VehicleColor)payload.data, true);
        }

        public override void OnRemove()
        {
            // Removes the same four listeners that OnRegister added.
            dispatcher.RemoveListener(GameEvent.CarLoaded, CarLoaded);
            dispatcher.RemoveListener(PaintShopEvent.ChangeColor, OnColorChanged);
            dispatcher.RemoveListener(PaintShopEvent.PreviewColor, OnColorPreview);
            dispatcher.RemoveListener(PaintShopEvent.EndPreviewColor, OnPreviewEnded);
        }
    }
}
