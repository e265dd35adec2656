/*
 * Loads the shaders asset bundle from streaming assets asynchronously; the command stays retained
 * until the load finishes, and the loaded bundle is not stored.
 */
using Assets.Scripts.Helpers;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

namespace Assets.Scripts.Controller.Load
{
    public class LoadShadersCommand : EventCommand
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        public override void Execute()
        {
            // Without Retain the command would be released when Execute returns, before the
            // coroutine reports completion.
            Retain();
            MonoBehaviour monoView = contextView.GetComponent<strange.extensions.context.impl.ContextView>();
            var path = AssetBundles.Utility.GetAssetBundlePath("shaders");
            var loadData = new LoadData();
            loadData.Path = path;
            monoView.StartCoroutine(new AssetBundleLoader(monoView).LoadBundleFromStreamingAssetsAsync(loadData, OnLoadCompleted));
        }

        private void OnLoadCompleted(LoadData loadData)
        {
            Release();
        }
    }
}
