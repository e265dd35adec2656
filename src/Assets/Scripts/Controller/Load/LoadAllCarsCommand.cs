/*
 * Loads the vehicles asset bundle from streaming assets and caches it in the vehicle model's
 * BundleMap, where LoadCarCommand reads it back to instantiate cars. Before caching, each material
 * in the bundle is switched to the shader of the same name found at runtime.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Helpers;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Load
{
    public class LoadAllCarsCommand : EventCommand
    {

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public ISceneModel sceneModel { get; set; }

        private Transform view;

        public override void Execute()
        {
            Retain();
            view = evt.data as Transform;

            MonoBehaviour _context = contextView.GetComponent<ContextView>();
            AssetBundleLoader _loader = new AssetBundleLoader(_context);
            AssetBundle _bundle = _loader.LoadBundleFromStreamingAssets(AssetBundles.Utility.GetAssetBundlePath("vehicles"));
            Material[] _materials = _bundle.LoadAllAssets<Material>();
            for (int i = 0; i < _materials.Length; i++)
            {
                // Shader.Find returns null for names not available at runtime; such materials keep
                // the shader they were loaded with.
                string _shaderName = _materials[i].shader.name;
                Shader _newShader = Shader.Find(_shaderName);
                if (_newShader != null)
                {
                    _materials[i].shader = _newShader;
                }
            }
            // The key is built from the bundle's own name, while LoadCarCommand looks up the path
            // built from "vehicles", so the two must match.
            vehicleModel.BundleMap.Add(AssetBundles.Utility.GetAssetBundlePath(_bundle.name), _bundle);

            Release();
        }
    }
}
