/*
 * Offers ways to get an AssetBundle: a cached-download coroutine that hands it to a callback, a
 * synchronous file load, and an asynchronous file load that stores it in a LoadData before calling
 * back. The coroutines run only when a caller starts them, for example with StartCoroutine.
 */
using Assets.Scripts.Config;
using System;
using Assets.Scripts.Model;
using System.Collections;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.Helpers
{
    public class AssetBundleLoader
    {
        #region Public

        public delegate void LoadCompleteCallback(AssetBundle assetbundle);
        public delegate void OnAsyncLoadingComplete(LoadData assetBundle);

        #endregion

        private MonoBehaviour root;

        public AssetBundleLoader(MonoBehaviour root)
        {
            this.root = root;
        }

        public void LoadBundle(string bundleName, LoadCompleteCallback OnLoadComplete, bool loading = false)
        {
        }

        /// <summary>
        /// Waits for Caching.ready; LoadFromCacheOrDownload reuses a cached copy whose version
        /// equals GameConfig.BundleVersion and downloads otherwise. A WWW error is thrown inside
        /// the coroutine and no callback runs.
        /// </summary>
        IEnumerator LoadCarModelWithWww(string name, LoadCompleteCallback OnLoadComplete = null)
        {
            while (!Caching.ready)
            {
                yield return null;
            }

            using (WWW www = WWW.LoadFromCacheOrDownload(name, GameConfig.BundleVersion))
            {
                yield return www;
                if (www.error != null)
                {
                    throw new Exception(www.error);
                }

                if (OnLoadComplete != null)
                {
                    OnLoadComplete(www.assetBundle);
                }
            }
        }

        /// <summary>
        /// No separator is added before "!assets/": with dataPath D and relativePath "levels", the
        /// result is D!assets/levels.
        /// </summary>
        public string GetBundlePathForLoadFromFile(string relativePath)
        {
            string localFilePath = Application.dataPath + "!assets/";
            return Path.Combine(localFilePath, relativePath);
        }

        public AssetBundle LoadBundleFromStreamingAssets(string relativePath)
        {
            return AssetBundle.LoadFromFile(relativePath);
        }

        /// <summary>
        /// If the load fails, Bundle is set to null and onComplete still runs.
        /// </summary>
        public IEnumerator LoadBundleFromStreamingAssetsAsync(LoadData data, OnAsyncLoadingComplete onComplete)
        {
            AssetBundleCreateRequest bundleRequest = AssetBundle.LoadFromFileAsync(data.Path);
            yield return bundleRequest;

            data.Bundle = bundleRequest.assetBundle;
            onComplete(data);
        }
    }
}
