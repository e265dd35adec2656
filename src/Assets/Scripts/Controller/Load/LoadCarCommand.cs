/*
 * Instantiates the current vehicle from the cached vehicles bundle under the Transform passed as
 * event data, replacing any previous vehicle. LoadAllCarsCommand must have cached the bundle
 * first. On success it sets CarLoaded and links the car's controller to the camera's post-process
 * effects. It then dispatches CarLoaded and HideLoader; a missing asset only hides the loader.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Helpers;
using Assets.Scripts.Model;
using EVP;
using GhostCar;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using AssetBundles;

namespace Assets.Scripts.Controller.Load
{
    public class LoadCarCommand : EventCommand
    {

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public ISceneModel sceneModel { get; set; }

        private Transform view;
        private AssetBundle _assetBundle;
        private string _bundleName;

        public override void Execute()
        {
            Retain();
            view = evt.data as Transform;

            MonoBehaviour _context = contextView.GetComponent<ContextView>();

            _bundleName = AssetBundles.Utility.GetAssetBundlePath("vehicles");
            _assetBundle = vehicleModel.BundleMap[_bundleName];

            // Assets are looked up by the vehicle's Name, so it must equal the prefab's asset name
            // in the bundle.
            GameObject _car = _assetBundle.LoadAsset<GameObject>(vehicleModel.CurrentVehicle.Name);
            if (_car == null)
            {
                dispatcher.Dispatch(ScreenEvent.HideLoader);
                Release();
                return;
            }

            // The old vehicle is destroyed immediately rather than at frame end, so it is gone
            // before the new instance takes its place.
            Object.DestroyImmediate(vehicleModel.Vehicle);

            GameObject _instance = Object.Instantiate(_car, view);
            // Position is zeroed relative to the parent, while rotation is reset in world space.
            _instance.transform.localPosition = Vector3.zero;
            _instance.transform.rotation = Quaternion.identity;
            vehicleModel.Vehicle = _instance;
            sceneModel.CarLoaded = true;

            VehicleController _controller = _instance.GetComponent<VehicleController>();
            Camera main = Camera.main;
            if (_controller != null && main != null)
            {
                PostProcessEffects _processEffects = main.GetComponent<PostProcessEffects>();
                if (_processEffects != null)
                {
                    _processEffects.controller = _controller;
                }
            }

            dispatcher.Dispatch(GameEvent.CarLoaded);
            dispatcher.Dispatch(ScreenEvent.HideLoader);

            view = null;
            Release();
        }
    }
}
