/*
 * Connects the nitro button to the vehicle's nos input and to the shared nitro amount. Press and
 * release events from NosView set nosInput and start or stop the exhaust animation. StartLevel, or
 * the view's own request, copies tank capacity and refill rate from the VehicleController into the
 * view. Update adds a Space key shortcut and drains NosView.CurrentNosAmount while the button is
 * held, releasing it when the tank runs out.
 */
using Assets.Scripts.Event;
using EVP;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Game.Control {
    public class NosMediator : EventMediator {
        [Inject]
        public NosView view { get; set; }

        [Inject]
        public Model.IVehicleModel vehicleModel { get; set; }

        [Inject]
        public Model.ISceneModel sceneModel { get; set; }
        
        [Inject]
        public Model.IGameModel gameModel { get; set; }
        
        private VehicleController _controller;

        private bool buttonState;

        private Rigidbody mVehicleRigidbody;

        public override void OnRegister() {
            view.dispatcher.AddListener(NosPedalEvent.Pressed, NosPressed);
            view.dispatcher.AddListener(NosPedalEvent.Released, NosReleased);
            // The view raises this from Start, so the slider and refill rate are taken from the
            // car even if StartLevel came earlier.
            view.dispatcher.AddListener(NosUIEvents.UpdateVehicleSpecificNosProperties, OnStartLevel);
            dispatcher.AddListener(GameEvent.AttractNosButton, OnAttractNosButton);
            dispatcher.AddListener(GameEvent.NosCollected, OnNosCollected);
            dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);

            if (vehicleModel.Vehicle != null) {
                OnStartLevel();
            }
        }

        private void OnAttractNosButton(IEvent payload) {
            view.AttractNosButton();
        }

        private void OnNosCollected(IEvent payload) {
			// The refill is skipped when the view reference is null.
			if (view != null) {
                view.NosCollected();
			}
        }

        private void NosReleased(IEvent payload) {
            buttonState = false;
            dispatcher.Dispatch( CarExhaustEvents.RequestStopExhaustAnim);
            // Expects OnStartLevel to have set _controller before the button is used.
            _controller.nosInput = 0f;
        }
        private void NosPressed(IEvent payload) {
            buttonState = true;
            dispatcher.Dispatch(CarExhaustEvents.RequestPlayExhaustAnim);
            _controller.nosInput = 1f;
        }
        private void OnStartLevel() {
            if (sceneModel.CarLoaded) {
                _controller = vehicleModel.Vehicle.GetComponent<VehicleController>();
                mVehicleRigidbody = vehicleModel.Vehicle.GetComponent<Rigidbody>();
                // The view needs the rigidbody so it can refuse nitro above its speed limit.
                view.mVehicleRigidbody = mVehicleRigidbody;
                view.NosSlider.minValue = 0;
                view.NosSlider.maxValue = _controller.nosTankCapacity;
                view.NosRefillRate = _controller.nosRefillRate;
            }
        }

        [UsedImplicitly]
        private void Update() {

            if (gameModel.State != Enum.GameState.Playing) {
                return;
            }

            if (Input.GetKeyDown(KeyCode.Space)) {
                // Passing null works because NosView only forwards the event data in its dispatch.
                view.OnPointerDown(null);
            }

            if (Input.GetKeyUp(KeyCode.Space)) {
                view.OnPointerUp(null);
            }
            
            // The drain is per frame, not per second. With a refill rate of 0.15 added by the view
            // each frame, the tank falls by a net 0.35 a frame.
            if (buttonState) NosView.CurrentNosAmount -= 0.5f;

            // Near empty this forces a release; when the button is not held, the view's
            // OnPointerUp only resets the pedal image.
            if (NosView.CurrentNosAmount < 0.01f) {
                view.OnPointerUp(null);
            }
        }

        public override void OnRemove() {
            _controller = null;
            view.dispatcher.RemoveListener(NosPedalEvent.Pressed, NosPressed);
            view.dispatcher.RemoveListener(NosPedalEvent.Released, NosReleased);
            view.dispatcher.RemoveListener(NosUIEvents.UpdateVehicleSpecificNosProperties, OnStartLevel);
            dispatcher.RemoveListener(GameEvent.AttractNosButton, OnAttractNosButton);
            dispatcher.RemoveListener(GameEvent.NosCollected, OnNosCollected);
            dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
        }
    }
}
