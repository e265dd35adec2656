/*
 * Startup for the purchase test scene. Awake empties the ScreenContainer object, if one exists,
 * and then creates the purchase test context rooted at this view.
 */
using strange.extensions.context.impl;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Tests.Screen.Purchase.Scripts
{
    public class PurchaseScreenTestBootstrap : ContextView
    {
        [UsedImplicitly]
        private void Awake()
        {
            var uiAnchor = GameObject.Find("ScreenContainer");

            if (uiAnchor != null)
            {
                var count = uiAnchor.transform.childCount;

                for (var i = 0; i < count; i++)
                {
                    // Removes index 0 each time because DestroyImmediate removes the child at once
                    // and shifts the rest down. The count was read beforehand, so the loop runs
                    // once per original child.
                    DestroyImmediate(uiAnchor.transform.GetChild(0).gameObject);
                }
            }

            context = new PurchaseScreenTestContext(this);
        }
    }
}
