/*
 * Removes any children of "ScreenContainer" if the object exists, then creates the photo test
 * context on this view.
 */
using JetBrains.Annotations;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Tests.Screen.Photo.Scripts
{
    public class PhotoScreenTestBootstrap : ContextView
    {
        [UsedImplicitly]
        private void Awake()
        {
            var container = GameObject.Find("ScreenContainer");
            if (container != null)
            {
                var childCount = container.transform.childCount;
                for (var i = 0; i < childCount; i++)
                {
                    // DestroyImmediate takes the child out at once, so index 0 always points at
                    // the next remaining child.
                    DestroyImmediate(container.transform.GetChild(0).gameObject);
                }
            }
            context = new PhotoScreenTestContext(this);
        }
    }
}
