/*
 * Drives the loaded vehicle's steering from the device accelerometer during play, and moves the
 * on-screen throttle and brake images to where those pedals are touched. OnRegister subscribes to
 * level start and to both pedal events on the shared dispatcher. OnStartLevel caches the
 * VehicleController and sets its steer limit. FixedUpdate then writes steerInput each physics
 * step, until OnRemove drops the controller and the listeners.
 */
using Assets.Scripts.Event;
using EVP;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.View.Game.Control  {
    public class AccSteerMediator : EventMediator {
        
        [Inject]
        public AccSteerView view { get; set; }
        
        [Inject]
        public Model.IVehicleModel vehicleModel { get; set; }
    
        [Inject]
        public Model.IPlayerModel playerModel { get; set; }

        [Inject]
        public Model.ISceneModel sceneModel { get; set; }
        
        [Inject]
        public Model.IGameModel gameModel { get; set; }

        public VehicleController _controller;
        
        private bool down;
        
        public bool leftSide;
        
        public bool rightSide;

        public override void OnRegister() {
            dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);
            dispatcher.AddListener(ThrottlePedalEvent.Pressed, ThrottlePedalPressed);
            dispatcher.AddListener(BrakePedalEvent.Pressed, BrakeePedalPressed);
          
            // Handles registering after a vehicle already exists, when waiting for StartLevel
            // alone would leave _controller unset.
            if (vehicleModel.Vehicle != null) {
                OnStartLevel();
            }
        }

        private void BrakeePedalPressed(IEvent payload) {
            // The payload must be PointerEventData; BrakeMediator forwards BrakeView's press and
            // drag events here.
            this.view.SetBrakePedalPositon((PointerEventData) payload.data);
        }

        private void ThrottlePedalPressed(IEvent payload) {
            this.view.SetThrottlePedalPosition((PointerEventData) payload.data);
        }

        private void OnStartLevel() {
         
            // Without a loaded car, _controller stays null, and FixedUpdate treats that as nothing
            // to steer.
            if (sceneModel.CarLoaded) {
                _controller =  vehicleModel.Vehicle.GetComponent<VehicleController>();
                _controller.maxSteerAngle = Config.GameConfig.TireSteeringMaxAngle;
            }
            
        }
        
        [UsedImplicitly]
        private void FixedUpdate() {
             
            if (gameModel.State != Enum.GameState.Playing) {
                return;
            }
            if (_controller != null) {
               
                // Tilt maps linearly to steering: an acceleration.x of 0.5 gives half of
                // AccelerometerSensitivity as steerInput, and the sign picks the direction.
                _controller.steerInput = Input.acceleration.x * Config.GameConfig.AccelerometerSensitivity;
            }

            
          
        }
        
         

        public override void OnRemove() {
            _controller = null;
            dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
            dispatcher.RemoveListener(ThrottlePedalEvent.Pressed, ThrottlePedalPressed);
            dispatcher.RemoveListener(BrakePedalEvent.Pressed, BrakeePedalPressed);
        }
    }
}
