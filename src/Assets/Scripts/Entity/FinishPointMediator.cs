/*
 * Runs the end-of-level sequence after the finish trigger fires. It forwards the view's StopTime
 * to the global dispatcher and starts two coroutines. AutoPilot steps a state machine from
 * throttle, to a random half steer, to full braking. Compositor marks the game Completed, may show
 * an interstitial, dispatches Success and hands the camera to the success camera. FixedUpdate
 * applies the current autopilot state to the vehicle controller on each physics step once
 * StageStarted is set. AutoPilot assigns _controller synchronously inside OnResult, before the
 * first FixedUpdate reads it.
 */
using Assets.Scripts.Behaviour;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using GhostCar;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System;
using System.Collections;
using NordeTia;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class FinishPointMediator : EventMediator
    {
        [Inject]
        public IApplicationLogger applicationLogger { get; set; }
        
        [Inject] public FinishPoint view { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public IGameModel gameModel { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }
        private EVP.VehicleController _controller;
        private bool StageStarted;

        /// <summary>
        /// FixedUpdate reads these states. AutoPilot moves through them in order: Throttle, then
        /// SteerLeft or SteerRight, then Brake.
        /// </summary>
        private enum AutoPilotStates
        {
            Idle,
            Throttle,
            SteerLeft,
            SteerRight,
            Brake
        }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(GameEvent.StopTime, OnStopTime);
            view.dispatcher.AddListener(FinishPoint.ResultEvent, OnResult);
        }

        private void OnStopTime()
        {
            dispatcher.Dispatch(GameEvent.StopTime);
        }

        private void OnResult()
        {
            StageStarted = true;
            StartCoroutine(AutoPilot());
            StartCoroutine(Compositor());
        }

        #region AUTO PILOT

        private AutoPilotStates autoPilotStage = AutoPilotStates.Idle;

        private IEnumerator AutoPilot()
        {
            _controller = vehicleModel.Vehicle.GetComponent<EVP.VehicleController>();
            Camera.main.GetComponent<PostProcessEffects>().DisableEffects();
            dispatcher.Dispatch(CarExhaustEvents.RequestImmediateExit);
            dispatcher.Dispatch(CarExhaustEvents.RequestStopExhaustAnim);
            // Clears nitro input so the boost stops at once.
            _controller.nosInput = 0;
            var vel = vehicleModel.Vehicle.GetComponent<Rigidbody>().velocity;
            autoPilotStage = AutoPilotStates.Throttle;
            // Throttle time shrinks as forward speed grows and is capped at 0.1 s. A vel.z of 20
            // gives 0.05 s, 5 gives 0.2 capped to 0.1, and 0 gives infinity, also capped to 0.1.
            yield return new WaitForSeconds(Math.Min(1f / Math.Abs(vel.z), 0.1f));

            // Integer Range(0, 2) returns 0 or 1, so each steering direction has an even chance.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                autoPilotStage = AutoPilotStates.SteerLeft;
            }
            else
            {
                autoPilotStage = AutoPilotStates.SteerRight;
            }

            yield return new WaitForSeconds(0.1f);

            // Raises the brake force limit before the Brake state applies full brake input.
            _controller.maxBrakeForce = 15000;
            autoPilotStage = AutoPilotStates.Brake;
        }

        #endregion

        private IEnumerator Compositor()
        {
            dispatcher.Dispatch(GameEvent.StopAudio, AudioClipType.Time_Is_Up);

            var vehicleCameraController = Camera.main.GetComponent<VehicleCameraController>();
            var successCameraController = Camera.main.GetComponent<SuccessCameraController>();
            vehicleModel.SetCamera(CameraMode.LookAt);
            // Completed makes the fail plane's handler ignore any later contact.
            gameModel.State = GameState.Completed;
            yield return new WaitForSeconds(1);

            // The interstitial appears only from level index 4 up, and it adds another second
            // before Success is dispatched.
            if (levelModel.CurrentLevelIndex > 3)
            {
                applicationLogger.EndGameInterstitialSeen(levelModel.CurrentLevelIndex);
                Ads.instance.ShowInterstitial();
                yield return new WaitForSeconds(1);
            }

            dispatcher.Dispatch(GameEvent.Success);

            vehicleCameraController.enabled = true;
            successCameraController.Target = vehicleModel.Vehicle.transform;
            successCameraController.enabled = true;
            successCameraController.rotateAround = false;
            vehicleCameraController.enabled = false;
            successCameraController.rotateAround = true;
            successCameraController.CameraEffect();
            
            vehicleModel.Vehicle.GetComponent<GhostCarView>().StopRecording();
            // The last result's elapsed time is saved along with the recorded ghost run.
            vehicleModel.Vehicle.GetComponent<GhostCarView>().SaveValues(false, gameModel.LastResult.ElapsedTime);
        }

        #region Behaviour

        [UsedImplicitly]
        private void FixedUpdate()
        {
            if (!StageStarted)
            {
                return;
            }

            // Inputs are zeroed on every step so that each state sets only what it needs. The
            // brake-light event is sent as false each step, and only the Brake state sends it as
            // true again.
            _controller.throttleInput = 0f;
            _controller.steerInput = 0f;
            _controller.brakeInput = 0f;
            dispatcher.Dispatch(GameEvent.Brake, false);

            switch (autoPilotStage)
            {
                case AutoPilotStates.Idle:
                    break;
                case AutoPilotStates.Throttle:
                    _controller.throttleInput = 1;
                    break;
                case AutoPilotStates.SteerLeft:
                    _controller.throttleInput = 0;
                    _controller.steerInput = 0.5f;
                    break;
                case AutoPilotStates.SteerRight:
                    _controller.throttleInput = 0;
                    _controller.steerInput = -0.5f;
                    break;
                case AutoPilotStates.Brake:
                    _controller.throttleInput = 0;
                    _controller.steerInput = 0f;
                    _controller.brakeInput = 1;
                    dispatcher.Dispatch(GameEvent.Brake, true);
                    break;
            }
        }

        #endregion

        public override void OnRemove()
        {
            _controller = null;
            view.dispatcher.RemoveListener(GameEvent.StopTime, OnStopTime);
            view.dispatcher.RemoveListener(FinishPoint.ResultEvent, OnResult);
        }
    }
}
