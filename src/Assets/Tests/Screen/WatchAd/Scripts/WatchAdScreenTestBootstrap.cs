/*
 * On Awake, removes every child of ScreenContainer when that object exists, then creates
 * WatchAdScreenTestContext around this view.
 */
using JetBrains.Annotations;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Tests.Screen.WatchAd.Scripts
{
    public class WatchAdScreenTestBootstrap : ContextView
    {

        [UsedImplicitly]
        private void Awake()
        {
            var screenContainerGo = GameObject.Find("ScreenContainer");
            if (screenContainerGo != null)
            {
                var childCount = screenContainerGo.transform.childCount;
                for (int i = 0; i < childCount; i++)
                {
                    // The count is fixed before the loop, and GetChild(0) is used because
                    // DestroyImmediate shifts the remaining children down at once.
                    DestroyImmediate(screenContainerGo.transform.GetChild(0).gameObject);
                }
            }

            context = new WatchAdScreenTestContext(this);
        }
    }
}
