/*
 * Handles the vehicle falling onto the fail plane. After a level loads, it moves the plane 35
 * units below the lowest Road-tagged object. When the plane's result event arrives during play, it
 * disables the vehicle, camera follow and post effects. It then starts a rewind camera effect and
 * requests the fail animation. The _exploded flag limits this to once per attempt, and Retry or
 * CheckPoint events clear it.
 */
using Assets.Scripts.Behaviour;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System.Collections;
using UnityEngine;
using Assets.Scripts.Event;

namespace Assets.Scripts.Entity
{
    public class FailPlaneMediator : EventMediator
    {
        [Inject] public FailPlane view { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public IGameModel gameModel { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }
        /// <summary>
        /// True once the fail sequence has run; it blocks repeats until a retry or checkpoint.
        /// </summary>
        private bool _exploded;

        public override void OnRegister()
        {
            view.dispatcher.AddListener(FailPlane.ResultEvent, OnResult);
            dispatcher.AddListener(GameEvent.Retry, OnRetry);
            dispatcher.AddListener(GameEvent.CheckPoint, OnCheckPoint);
            dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);
            dispatcher.AddListener(LevelDataManager.LevelEvents.LevelLoaded, OnLevelLoaded);
        }

        private void OnLevelLoaded(IEvent payload)
        {
            // Without a registered level view the plane keeps its current height.
            if (levelModel.LevelView == null)
            {
                return;
            }
            
            // Starting at float.MaxValue lets the first road's height always win the comparison.
            var minY = float.MaxValue;
            var roads = GameObject.FindGameObjectsWithTag("Road");
            for (var index = 0; index < roads.Length; index++)
            {
                var road = roads[index];
                minY = road.transform.position.y < minY ? road.transform.position.y : minY;
            }

            // Example: roads at y 10, -4 and 2 give minY -4, so the plane goes to y -39. With no
            // Road objects, minY stays float.MaxValue and the plane goes to that height.
            transform.position = new Vector3(transform.position.x, minY - 35, transform.position.z);
        }

        private void OnStartLevel(IEvent payload)
        {
        }

        private void OnCheckPoint(IEvent payload)
        {
            _exploded = false;
        }

        private void OnRetry(IEvent payload)
        {
            _exploded = false;
        }

        private void OnResult()
        {
            // Contacts outside the Playing state are ignored, for example once FinishPointMediator
            // has set Completed.
            if (gameModel.State != GameState.Playing)
            {
                return;
            }
            
            if (_exploded)
            {
                return;
            }

            var vsv = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);

            // This hides the vehicle's second child by index, so the child order in the vehicle
            // prefab matters.
            vehicleModel.Vehicle.transform.GetChild(1).gameObject.SetActive(false);
            vehicleModel.Disable();
            Camera.main.gameObject.GetComponent<VehicleCameraController>().enabled = false;

            Camera.main.GetComponent<PostProcessEffects>().DisableEffects();

            _exploded = true;

            // The rewind effect runs before the fail animation is requested.
            Camera.main.gameObject.GetComponent<FailCameraController>().CreateRewindEffect();
            CreateExplosion();
        }

        private void CreateExplosion()
        {
            dispatcher.Dispatch(GameEvent.RequestFailAnimation);
        }

        /// <summary>
        /// Waits half a second of real time, unaffected by time scale. It then hides the vehicle
        /// and reports a FellDown failure.
        /// </summary>
        public IEnumerator Finish()
        {
            yield return new WaitForSecondsRealtime(0.5f);
            vehicleModel.Vehicle.SetActive(false);
            dispatcher.Dispatch(GameEvent.Failed, FailType.FellDown);
            yield break;
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
            dispatcher.RemoveListener(GameEvent.Retry, OnRetry);
            dispatcher.RemoveListener(GameEvent.CheckPoint, OnCheckPoint);
            dispatcher.RemoveListener(LevelDataManager.LevelEvents.LevelLoaded, OnLevelLoaded);
            view.dispatcher.RemoveListener(FailPlane.ResultEvent, OnResult);
        }
    }
}
