/*
 * Loads scenes stored in asset bundles into layers, at most one scene per SceneLayer, and unloads
 * them again. LoadScene turns a request into a LoadData. It then starts the load, queues it while
 * another bundle load runs, or rejects it when that bundle path is already loaded.
 * AssetBundleLoader runs as a coroutine on the context view and calls OnLoadingComplete. That
 * callback replaces the layer's previous scene, loads the new one additively and starts the next
 * queued request. Add and Clear keep the two maps, by layer and by path, in step.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Helpers;
using Assets.Scripts.View.Menu;
using AssetBundles;
using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Model
{
    public class SceneModel : ISceneModel
    {
        private Dictionary<SceneLayer, LoadData> _layerDataMap;
        private Dictionary<string, LoadData> _pathDataMap;

        private bool _isBusy;
        private Queue<LoadData> _queue;

        public SceneModel()
        {
        }

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [PostConstruct]
        public void OnPostConstruct()
        {
            _layerDataMap = new Dictionary<SceneLayer, LoadData>();
            _pathDataMap = new Dictionary<string, LoadData>();
            _queue = new Queue<LoadData>();
            GarageShopType = ShopType.Car;
        }

        /// <summary>
        /// Returns false only when the path is already loaded and no same-layer reload was asked
        /// for; queued requests also return true. Example: with "garage" on layer L, a reload on L
        /// reloads it, while any other layer gets a warning and false. The reload branch does not
        /// invoke the new OnComplete.
        /// </summary>
        public bool LoadScene(string name, SceneLayer layer, bool reload, Action OnComplete = null)
        {
            var data = new LoadData
            {
                Layer = layer,
                Name = name,
                Path = Utility.GetAssetBundlePath(name),
                OnComplete = OnComplete
            };

            if (_pathDataMap.ContainsKey(data.Path))
            {
                var loadedData = _pathDataMap[data.Path];

                if (loadedData.Layer == layer && reload)
                {
                    ReloadLayer(layer);
                }
                else
                {
                    Debug.LogWarning("Already loaded.");
                    return false;
                }
            }
            else if (!_isBusy)
            {
                LoadBundleInner(data);
            }
            else // if busy then add to queue
            {
                _queue.Enqueue(data);
            }

            return true;
        }

        public bool LoadScene(string name, SceneLayer layer)
        {
            return LoadScene(name,layer,false,null);
        }

        /// <summary>
        /// The unload and the reload are both asynchronous and are issued back to back under the
        /// SceneName set in Add; an empty layer is ignored.
        /// </summary>
        public void ReloadLayer(SceneLayer layer)
        {
            if (!_layerDataMap.ContainsKey(layer))
            {
                return;
            }

            var loadData = _layerDataMap[layer];

            SceneManager.UnloadSceneAsync(loadData.SceneName);
            SceneManager.LoadSceneAsync(loadData.SceneName, LoadSceneMode.Additive);
        }

        /// <summary>
        /// _isBusy is set before the coroutine starts, so requests that arrive meanwhile are
        /// queued; if starting throws, the next queued request is tried instead.
        /// </summary>
        private void LoadBundleInner(LoadData data)
        {
            var view = contextView.GetComponent<ContextView>();

            _isBusy = true;

            try
            {
                view.StartCoroutine(new AssetBundleLoader(view).LoadBundleFromStreamingAssetsAsync(data, OnLoadingComplete));
                _isBusy = true;
            }
            catch (Exception e)
            {
                Debug.LogWarning(data.Name + " scene loading problem. " + e.Message);
                CheckQueue();
            }
        }

        /// <summary>
        /// The finished scene is registered before CheckQueue can start the next bundle load.
        /// </summary>
        private void OnLoadingComplete(LoadData loadData)
        {
            LoadSceneInner(loadData);
            _isBusy = false;
            CheckQueue();
        }

        /// <summary>
        /// Clears the busy flag and starts at most one queued request, which sets the flag again.
        /// </summary>
        private void CheckQueue()
        {
            _isBusy = false;

            if (_queue.Count > 0)
            {
                LoadBundleInner( _queue.Dequeue());
            }
        }



        private void OnLoadCompleted(LoadData data)
        {
            CheckQueue();
            LoadSceneInner(data);
        }

        /// <summary>
        /// Clearing the layer first frees its entries in both maps, since Dictionary.Add throws on
        /// a key already present.
        /// </summary>
        private void LoadSceneInner(LoadData data)
        {
            Clear(data.Layer);
            Add(data);
        }

        private void Add(LoadData data)
        {
            _layerDataMap.Add(data.Layer, data);
            _pathDataMap.Add(data.Path, data);

            // Scene names are bundle names with a capital first letter, e.g. "garage" becomes
            // "Garage".
            data.SceneName = FirstLetterToUpper(data.Name);
            SceneManager.LoadSceneAsync(data.SceneName, LoadSceneMode.Additive);

            // OnComplete runs right after the async load is requested, before the scene has
            // finished loading.
            if (data.OnComplete != null)
            {
                data.OnComplete();
            }
        }

        /// <summary>
        /// Removes the layer from both maps and unloads its scene. It then unloads the bundle with
        /// true, which also destroys objects loaded from it, and drops the reference.
        /// </summary>
        public void Clear(SceneLayer layer)
        {
            if (!_layerDataMap.ContainsKey(layer))
            {
                return;
            }

            var data = _layerDataMap[layer];

            _layerDataMap.Remove(layer);

            if (data != null)
            {
                _pathDataMap.Remove(data.Path);
                
                if (!string.IsNullOrEmpty(data.SceneName))
                {
                    SceneManager.UnloadSceneAsync(data.SceneName);
                }

                data.Bundle.Unload(true);
                data.Dispose();
            }
        }

        public void ClearLayers(SceneLayer[] layers)
        {
            foreach (var layer in layers)
            {
                Clear(layer);
            }
        }

        public bool EnvironmentLoaded { get; set; }
        public bool CarLoaded { get; set; }
        public bool GarageLoaded { get; set; }
        public ShopType GarageShopType { get; set; }
        public bool LevelLoading { get; set; }
        public GameElement AfterGarageLoadedScreen { get; set; }
        public string LastEnvironment { get; set; }

        /// <summary>
        /// null stays null, a single character is upper-cased, "" stays empty, and longer strings
        /// change only their first character.
        /// </summary>
        private string FirstLetterToUpper(string str)
        {
            if (str == null)
                return null;

            if (str.Length > 1)
                return Char.ToUpper(str[0]) + str.Substring(1);

            return str.ToUpper();
        }
    }
}
