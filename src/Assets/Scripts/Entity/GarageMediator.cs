/*
 * Connects the garage scene to global events. On register it marks the garage as loaded and clears
 * the last checkpoint and the checkpoint coin count. A vehicle change asks for the car to be
 * loaded under CarHolder, and the loaded car's rigidbody is made kinematic so physics does not
 * move it. The garage object stays active only for the garage and photo screens. Ad and loader
 * events are subscribed, but their handlers take no action.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Enums;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class GarageMediator : EventMediator
    {
        [Inject] public Garage view { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }
        
        [Inject] public ISceneModel sceneModel { get; set; }
        [Inject] public IGameModel gameModel { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(Event.GameEvent.VehicleChanged, OnVehicleChanged);
            dispatcher.AddListener(ScreenEvent.ChangeScreen, OnChangeScreen);
            
            dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);
            dispatcher.AddListener(AdEvent.AdOpening,OnAdOpening);
            
            dispatcher.AddListener(ScreenEvent.HideLoader, OnHideLoader);

            dispatcher.AddListener(Event.GameEvent.CarLoaded, OnCarLoaded);
            
            sceneModel.GarageLoaded = true;
            // LevelMediator resets the car to the start position only when LastCheckPoint is null.
            // Clearing it here means a level entered from the garage starts at the line.
            gameModel.LastCheckPoint = null;
            gameModel.CheckPointCoin = 0;
        }

        private void OnCarLoaded(IEvent payload)
        {
            vehicleModel.Vehicle.GetComponent<Rigidbody>().isKinematic = true;
        }

        private void OnAdOpening(IEvent payload)
        {
            
        }

        private void OnHideLoader()
        {
            
        }

        private void OnAdClosed()
        {
            
        }

        private void OnChangeScreen(IEvent payload)
        {
            // The payload must carry a GameElement, or the cast throws.
            var element = (GameElement) payload.data;
            gameObject.SetActive(element == GameElement.GarageScreen || element == GameElement.PhotoScreen);
        }
        
        private void OnVehicleChanged(IEvent payload)
        {
            // CarHolder is sent as the transform the loaded car should be placed under.
            dispatcher.Dispatch(Event.GameEvent.LoadCar, view.CarHolder);
        }

        public override void OnRemove()
        {
            // Reset so the scene model reports the garage as unloaded once this mediator is
            // removed.
            sceneModel.GarageLoaded = false;
            dispatcher.RemoveListener(Event.GameEvent.CarLoaded, OnCarLoaded);
            dispatcher.RemoveListener(Event.GameEvent.VehicleChanged, OnVehicleChanged);
            dispatcher.RemoveListener(ScreenEvent.ChangeScreen, OnChangeScreen);
            dispatcher.RemoveListener(AdEvent.AdClosed, OnAdClosed);
            dispatcher.RemoveListener(AdEvent.AdOpening,OnAdOpening);
            dispatcher.RemoveListener(ScreenEvent.HideLoader, OnHideLoader);
        }
    }
}
