/*
 * Loads the items asset bundle from streaming assets asynchronously and keeps it in a static field
 * shared by every instance of this command.
 */
using Assets.Scripts.Helpers;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

namespace Assets.Scripts.Controller.Load
{
    public class LoadItemsCommand : EventCommand
    {
        private static AssetBundle _assetBundle;

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        public override void Execute()
        {
            // Retain keeps the command alive after Execute returns, until OnLoadCompleted calls
            // Release, because the bundle loads in a coroutine run on the context view's
            // MonoBehaviour.
            Retain();
            MonoBehaviour monoView = contextView.GetComponent<strange.extensions.context.impl.ContextView>();
            var path = AssetBundles.Utility.GetAssetBundlePath("items");
            var loadData = new LoadData();
            loadData.Path = path;
            monoView.StartCoroutine(new AssetBundleLoader(monoView).LoadBundleFromStreamingAssetsAsync(loadData, OnLoadCompleted));
        }

        private void OnLoadCompleted(LoadData loadData)
        {
            _assetBundle = loadData.Bundle;
            Release();
        }
    }
}
