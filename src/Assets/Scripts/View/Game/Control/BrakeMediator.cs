/*
 * Turns the brake pedal into braking or reversing for the loaded vehicle. BrakeView raises
 * BrakePress, Brake and BrakeRelease on its own dispatcher. This mediator uses the car's forward
 * speed to decide whether a press means reverse, and re-dispatches Brake and Reverse on the shared
 * dispatcher. While the pedal is held, Update writes brakeInput or a negative throttleInput to the
 * VehicleController. reverseMode is the state shared by the handlers and Update.
 */
using Assets.Scripts.Event;
using EVP;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Game.Control {
	public class BrakeMediator : EventMediator  {
		[Inject]
		public BrakeView view { get; set; }

		[Inject]
		public Model.IVehicleModel vehicleModel { get; set; }

        [Inject]
        public Model.ISceneModel sceneModel { get; set; }
        
        [Inject]
        public Model.IGameModel gameModel { get; set; }

        private VehicleController _controller;

        private bool reverseMode;
        
        private float reverseCountDown;

        /// <summary>
        /// Speed along the car's local z axis that separates braking from reversing.
        /// </summary>
        private float reverseTreshold = 0.82f;

        public override void OnRegister() {
            
            view.dispatcher.AddListener(BrakePedalEvent.Pressed, OnBrakePedalPressed);
            
            dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);
            view.dispatcher.AddListener(GameEvent.Brake, OnBrake);
            view.dispatcher.AddListener(GameEvent.BrakePress, OnBrakePress);
            view.dispatcher.AddListener(GameEvent.BrakeRelease, OnBrakeRelease);

            if (vehicleModel.Vehicle != null) {
                OnStartLevel();
            }
        }

        private void OnBrakePedalPressed(IEvent payload) {
            // Relays the pointer data to the shared dispatcher, where AccSteerMediator moves the
            // brake image.
            dispatcher.Dispatch(BrakePedalEvent.Pressed, payload.data);
        }

        private void OnBrakeRelease(IEvent payload) {
            dispatcher.Dispatch(GameEvent.Reverse, false);
            dispatcher.Dispatch(GameEvent.Brake, false);
            reverseMode = false;
            // Clears brake, throttle and reverse on the controller, so a release leaves the car
            // coasting whichever mode was active.
            _controller.brakeInput = 0;
            _controller.throttleInput = 0;
            _controller.reverseMode = false;
        }

        private void OnBrakePress(IEvent payload) {
            
           
            // BrakeView dispatches BrakePress before Brake, so this runs first. At 0.5 forward or
            // backward the car switches to reverse; at 5 the press stays a brake.
            if (Mathf.Abs(vehicleModel.Vehicle.transform.InverseTransformDirection(vehicleModel.Vehicle.GetComponent<Rigidbody>().velocity).z) <= reverseTreshold) {
                dispatcher.Dispatch(GameEvent.Reverse, true);
                dispatcher.Dispatch(GameEvent.Brake, false);
                reverseMode = true;
                _controller.brakeInput = 0;
                _controller.reverseMode = true;
             
            }

        }

        private void OnBrake(IEvent payload) {
            // In reverse, the outgoing Brake is forced to false so that a reversing press is not
            // reported as braking.
            if (!reverseMode) {
                dispatcher.Dispatch(GameEvent.Brake, payload.data);
            }
            else {
                dispatcher.Dispatch(GameEvent.Brake, false);
            }
        }

        private void OnStartLevel() {
            
            if (sceneModel.CarLoaded) {
                _controller = vehicleModel.Vehicle.GetComponent<VehicleController>();
            }
        }
        
        [UsedImplicitly]
        private void Update() {
         
            if (gameModel.State != Enum.GameState.Playing) {
                return;
            }
            
            // Holding the pedal while moving forward faster than the threshold leaves reverse and
            // brakes instead, zeroing the throttle that reverse had set.
            if (vehicleModel.Vehicle.transform.InverseTransformDirection(vehicleModel.Vehicle.GetComponent<Rigidbody>().velocity).z > reverseTreshold && view.State) {

                reverseMode = false;
                dispatcher.Dispatch(GameEvent.Reverse, false);
                dispatcher.Dispatch(GameEvent.Brake, true);
                _controller.throttleInput = 0;

            }

           

            if (_controller != null) {

                // In reverse, throttle is held at -1 while pressed; otherwise brakeInput follows
                // the pedal as 1 or 0.
                if (reverseMode) {
                    _controller.throttleInput = view.State ? -1f : 0;
                }
                else {
                    _controller.brakeInput = view.State ? 1f : 0;
                }
               
            }
			
        }

        public override void OnRemove() {
            _controller = null;
            dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
            view.dispatcher.RemoveListener(GameEvent.Brake, OnBrake);
        }
	}
}
