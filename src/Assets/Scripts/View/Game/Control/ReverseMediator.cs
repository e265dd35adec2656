/*
 * Relays reverse pedal presses from ReverseView to the shared dispatcher and records the latest
 * Forward flag. The VehicleController is looked up at level start, or at once if a vehicle already
 * exists, and is released in OnRemove.
 */
using Assets.Scripts.Event;
using EVP;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Game.Control {
    public class ReverseMediator : EventMediator {
        [Inject]
        public ReverseView view { get; set; }

        [Inject]
        public Model.IVehicleModel vehicleModel { get; set; }

        [Inject]
        public Model.ISceneModel sceneModel { get; set; }
        
        [Inject]
        public Model.IGameModel gameModel { get; set; }

        private VehicleController _controller;

        private bool _forward;

        public override void OnRegister() {
            view.dispatcher.AddListener(GameEvent.Reverse, OnReverse);
            dispatcher.AddListener(GameEvent.Forward, OnForward);
            dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);

            if (vehicleModel.Vehicle != null) {
                OnStartLevel();
            }
        }

        private void OnForward(IEvent payload) {
            // The payload must be a boxed bool; null or any other type throws when unboxed.
            _forward = (bool) payload.data;
        }
      

        private void OnReverse(IEvent payload) {
            // Forwards the view's bool state unchanged: true on press and false on release.
            dispatcher.Dispatch(GameEvent.Reverse, payload.data);
        }

        private void OnStartLevel() {
            
            // Also checks Vehicle itself, so a loaded flag without a vehicle leaves _controller
            // null.
            if (sceneModel.CarLoaded && vehicleModel.Vehicle != null) {
                _controller = vehicleModel.Vehicle.GetComponent<VehicleController>();
            }
        }
        
        [UsedImplicitly]
        private void Update() {
        }

        public override void OnRemove() {
            _controller = null;
            view.dispatcher.RemoveListener(GameEvent.Reverse, OnReverse);
            dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
            dispatcher.RemoveListener(GameEvent.Forward, OnForward);
        }
    }
}
