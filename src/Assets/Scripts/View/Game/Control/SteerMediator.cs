/*
 * Steers the loaded vehicle each frame during play, from the A and D keys when they are held and
 * from SteerView.Value otherwise. StartLevel, or registration with a vehicle already present,
 * caches the VehicleController. Update does nothing until that controller exists and the game is
 * in the playing state.
 */
using Assets.Scripts.Event;
using EVP;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Game.Control {
    public class SteerMediator : EventMediator  {
        
        [Inject]
        public SteerView view { get; set; }
        
        [Inject]
        public Model.IVehicleModel vehicleModel { get; set; }
    
        [Inject]
        public Model.IPlayerModel playerModel { get; set; }

        [Inject]
        public Model.ISceneModel sceneModel { get; set; }
        
        [Inject]
        public Model.IGameModel gameModel { get; set; }

        private VehicleController _controller;
        
        private bool down;
        
        public bool leftSide;
        
        public bool rightSide;

        public override void OnRegister() {
            dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);
            
          
            if (vehicleModel.Vehicle != null) {
                OnStartLevel();
            }
        }

        private void OnStartLevel() {
         
            if (sceneModel.CarLoaded) {
                _controller =  vehicleModel.Vehicle.GetComponent<VehicleController>();
            }
            
        }
        
        [UsedImplicitly]
        private void Update() {
            
            if (gameModel.State != Enum.GameState.Playing || _controller == null) {
                return;
            }
            
            // The flags are recomputed every frame from key state alone.
            leftSide = false;
            rightSide = false;
            down = false;
            
            if (Input.GetKey(KeyCode.A)) {
                leftSide = true;
                down = true;
            }

            if (Input.GetKey(KeyCode.D)) {
                rightSide = true;
                down = true;
            }

            if (down) {
                // With both keys held, left wins.
                if (leftSide) {
                    // Eases toward full lock. At a 0.02 second frame the factor is 0.06, so from 0
                    // steerInput moves to -0.06 and then to about -0.116.
                    _controller.steerInput = Mathf.Lerp(_controller.steerInput, -1f, Time.deltaTime * 3f);
                }
                else {
                    _controller.steerInput = Mathf.Lerp(_controller.steerInput, 1f, Time.deltaTime * 3f);
                }
            }
            else {
                // With no key held, the input decays toward centre at 1.5 times the steering rate.
                _controller.steerInput = Mathf.Lerp(_controller.steerInput, 0f, Time.deltaTime * 4.5f);
            }

            // Keyboard steering ends the frame here. Without keys, the view value below replaces
            // the decay that was just computed.
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D)) {
                return;
            }
            
            if (_controller != null) {
                _controller.steerInput = view.Value;
            }
            
          
        }

        public override void OnRemove() {
            _controller = null;
            dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
        }
    }
}
