/*
 * Drives the vehicle's throttle and brake from the on-screen pedal and the W/S keys. It also
 * relays pedal events from its view onto the shared dispatcher. The VehicleController is cached
 * when a level starts, or at once in OnRegister if a vehicle already exists, and Update does
 * nothing until it is set and the game is Playing. Each frame, keyboard edges set throttle or
 * brake and dispatch the matching game events. While neither key is held and reverse is off, the
 * throttle follows the pedal view's pressed State.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using EVP;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Game.Control
{
    public class ThrottleMediator : EventMediator
    {
        [Inject]
        public ThrottleView  view { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public ISceneModel sceneModel { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        private VehicleController _controller;
        /// <summary>
        /// Set from the payload of GameEvent.Reverse. While true, Update stops copying the pedal
        /// state into throttleInput.
        /// </summary>
        private bool _reverse;

        public override void OnRegister()
        {
            view.dispatcher.AddListener(ThrottlePedalEvent.Pressed, ThrottlePressed);
            view.dispatcher.AddListener(ThrottlePedalEvent.Released, ThrottleReleased);

            dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);

            dispatcher.AddListener(GameEvent.Reverse, OnReverse);

            // Forward comes from the view's own dispatcher and is re-dispatched globally in
            // OnForward. The view raises it when the pedal changes state.
            view.dispatcher.AddListener(GameEvent.Forward, OnForward);

            // Covers registering after the level has already started, when the StartLevel event
            // has already gone by.
            if (vehicleModel.Vehicle != null)
            {
                OnStartLevel();
            }
        }

        private void ThrottleReleased(IEvent payload) {
            // Forwards the view's event data unchanged to listeners on the shared dispatcher.
            dispatcher.Dispatch(ThrottlePedalEvent.Released, payload.data);
        }

        private void ThrottlePressed(IEvent payload) {
            dispatcher.Dispatch(ThrottlePedalEvent.Pressed, payload.data);
        }

        private void OnReverse(IEvent payload)
        {
            // The cast assumes the Reverse payload is a bool; any other type throws here.
            _reverse = (bool) payload.data;
        }

        private void OnForward(IEvent payload) {
            dispatcher.Dispatch(GameEvent.Forward, payload.data);
        }

        private void OnStartLevel()
        {
            // If the car has not loaded, _controller stays null and Update keeps returning early.
            if (sceneModel.CarLoaded)
            {
                _controller = vehicleModel.Vehicle.GetComponent<VehicleController>();
            }
        }

        [UsedImplicitly]
        private void Update()
        {
            if (gameModel.State != GameState.Playing || _controller == null)
            {
                return;
            }

            if (Input.GetKeyDown(KeyCode.W)) {
                _controller.throttleInput = 1.0f;
                dispatcher.Dispatch(GameEvent.Forward, true);
            }

            if (Input.GetKeyUp(KeyCode.W)) {
                _controller.throttleInput = 0.0f;
                dispatcher.Dispatch(GameEvent.Forward, false);
            }

            // Pressing S drops throttle before applying brake, then sends Brake, BrakePress and
            // BrakeRelease with opposite flags, so both press-style and release-style listeners
            // get an update.
            if (Input.GetKeyDown(KeyCode.S))
            {
                _controller.throttleInput = 0.0f;
                dispatcher.Dispatch(GameEvent.Forward, false);
                _controller.brakeInput = 1.0f;
                dispatcher.Dispatch(GameEvent.Brake, true);
                dispatcher.Dispatch(GameEvent.BrakePress, true);
                dispatcher.Dispatch(GameEvent.BrakeRelease, false);
            }

            // Releasing S sends the opposite flags to the press case.
            if (Input.GetKeyUp(KeyCode.S))
            {
                _controller.brakeInput = 0.0f;
                dispatcher.Dispatch(GameEvent.Brake, false);
                dispatcher.Dispatch(GameEvent.BrakePress, false);
                dispatcher.Dispatch(GameEvent.BrakeRelease, true);
            }

            // While a key is held, the pedal sync below is skipped, so the pedal does not
            // overwrite keyboard input. On the frame a key is released GetKey is already false,
            // and the pedal state takes over at once.
            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S))
            {
                return;
            }

            if (_controller != null && !_reverse)
            {
                // Writes the pedal state every frame, so releasing the pedal drops throttle to 0
                // on the next frame.
                _controller.throttleInput = view.State ? 1.0f : 0.0f;    
            }
        }

        public override void OnRemove() {
            _controller = null;
            dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
            dispatcher.RemoveListener(GameEvent.Reverse, OnReverse);
            view.dispatcher.RemoveListener(GameEvent.Forward, OnForward);
        }
    }
}
