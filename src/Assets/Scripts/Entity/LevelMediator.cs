/*
 * Sets up and watches over a level. On register it publishes its view through the level model and
 * listens for time, checkpoint and start events. On enable it makes LevelScene active, requests
 * level data for the current index, and finds the spawned start and finish lines. It then asks for
 * the car to be loaded at the start point and announces StartLevel. StartLevel places the car and
 * camera and caches the vehicle controller. FixedUpdate uses that controller during play to fail
 * the level when fewer than three wheels stay grounded for too long.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.View.Game;
using EVP;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Entity
{
    public class LevelMediator : EventMediator
    {
        private const int EffectDissolveSpeed = 8;
        /// <summary>
        /// Seconds spent with fewer than three wheels grounded. Checkpoints, level start and any
        /// step with three or more grounded wheels reset it.
        /// </summary>
        private float _stuckTime;
        private float _initialDrag;
        private float _initialGrip;
        private VehicleController _controller;
        
        [Inject] public LevelView view { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }
        [Inject] public IGameModel gameModel { get; set; }
        [Inject] public ISceneModel sceneModel { get; set; }

        public override void OnRegister()
        {
            levelModel.LevelView = view;
            dispatcher.AddListener(Event.GameEvent.StartTime, OnStartTime);
            dispatcher.AddListener(Event.GameEvent.StopTime, OnStopTime);
            dispatcher.AddListener(Event.GameEvent.CheckPoint, OnCheckPoint);
            dispatcher.AddListener(Event.GameEvent.StartLevel, OnStartLevel);
            sceneModel.LevelLoading = false;
            Input.multiTouchEnabled = true;
        }

        public override void OnEnabled()
        {
            Input.multiTouchEnabled = true;
            StartCoroutine(BuildLevelFromData());
        }
        
        private IEnumerator BuildLevelFromData()
        {
            var levelScene = SceneManager.GetSceneByName("LevelScene");

            // When the scene is not yet loaded this waits one frame only, then continues either
            // way.
            if (!levelScene.isLoaded)
            {
                yield return null;
            }

            SceneManager.SetActiveScene(levelScene);
            
            // The request carries the current level item's i value, as a string.
            dispatcher.Dispatch(LevelDataManager.LevelEvents.RequestLoad, LevelItemsHelper.GetLevelItem(levelModel.CurrentLevelIndex).i.ToString());
            
            // These lookups succeed only if the spawned lines, named with the "(Clone)" suffix,
            // are direct children of levelContainerRoot when this line runs.
            view.StartPoint = view.levelContainerRoot.transform.Find("StartLine(Clone)");
            view.FinishPoint = view.levelContainerRoot.transform.Find("FinishLine(Clone)");

            dispatcher.Dispatch(Event.GameEvent.LoadCar, view.StartPoint.Find("StartPoint"));

            dispatcher.Dispatch(Event.GameEvent.StartLevel);

            // Leaves the HUD timer paused after StartLevel has been dispatched.
            HudScreenMediator.timerPaused = true;
        }

        private IEnumerator ChangeCarTransform()
        {
            yield return new WaitForSeconds(3f);

            vehicleModel.Vehicle.transform.parent = view.StartPoint.parent;
        }

        private void OnCheckPoint(IEvent payload)
        {
            _stuckTime = 0;
        }

        private void OnStartLevel()
        {
            if (vehicleModel.Vehicle == null)
            {
                return;
            }
            
            // With no last checkpoint, the car resets to 0.4 above its parent's origin with no
            // rotation. With a checkpoint, its current placement is kept.
            if (gameModel != null && gameModel.LastCheckPoint == null)
            {
                vehicleModel.Vehicle.transform.localPosition = new Vector3(0, 0.4f, 0);
                vehicleModel.Vehicle.transform.localRotation = Quaternion.identity;
            }

            _controller = vehicleModel.Vehicle.GetComponent<VehicleController>();
            // Places the camera 5 units behind the car along world -z, facing forward.
            Camera.main.transform.position = vehicleModel.Vehicle.transform.position + Vector3.back * 5;
            Camera.main.transform.rotation = Quaternion.identity;
            _stuckTime = 0;
        }

        private void OnStopTime(IEvent payload)
        {
            // StopTime and StartTime only set the model's time scale to 0 or 1; applying it is
            // left to whatever reads CurrentTimeScale.
            gameModel.CurrentTimeScale = 0;
        }

        private void OnStartTime(IEvent payload)
        {
            gameModel.CurrentTimeScale = 1;
        }

        [UsedImplicitly]
        private void FixedUpdate()
        {
            if (gameModel.State != GameState.Playing)
            {
                return;
            }

            if (_controller == null)
            {
                return;
            }
            
            var groundedWheelCount = _controller.GetGroundedWheelCount();
            // Example: with two wheels grounded, each fixed step adds Time.deltaTime to
            // _stuckTime. Once that passes GameConfig.StuckTime, Failed with Stuck is dispatched,
            // and again on every later step while the state stays Playing.
            if (groundedWheelCount < 3)
            {
                _stuckTime += Time.deltaTime;
                if (_stuckTime > GameConfig.StuckTime)
                {
                    dispatcher.Dispatch(Event.GameEvent.Failed, FailType.Stuck);
                }
            }
            else
            {
                _stuckTime = 0;
            }
        }

        public override void OnRemove()
        {
            // Clearing LevelView makes FailPlaneMediator skip repositioning while no level is
            // registered.
            levelModel.LevelView = null;
            _controller = null;
            dispatcher.RemoveListener(Event.GameEvent.StartTime, OnStartTime);
            dispatcher.RemoveListener(Event.GameEvent.StopTime, OnStopTime);
            dispatcher.RemoveListener(Event.GameEvent.CheckPoint, OnCheckPoint);
            dispatcher.RemoveListener(Event.GameEvent.StartLevel, OnStartLevel);
        }
    }
}
