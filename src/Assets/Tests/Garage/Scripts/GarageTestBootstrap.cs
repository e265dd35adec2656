/*
 * Empties the ScreenContainer object, if the scene has one, and then creates the garage test
 * context.
 */
using JetBrains.Annotations;
using UnityEngine;
using strange.extensions.context.impl;

namespace Assets.Tests.Garage.Scripts
{
    public class GarageTestBootstrap : ContextView
    {
        [UsedImplicitly]
        private void Awake()
        {
            var screenContainer = GameObject.Find("ScreenContainer");
            if (screenContainer != null)
            {
                // count is read once and child 0 is removed on every pass, since DestroyImmediate
                // removes it at once and shifts the rest down. Three children take three passes.
                for (int i = 0, count = screenContainer.transform.childCount; i < count; ++i)
                {
                    DestroyImmediate(screenContainer.transform.GetChild(0).gameObject);
                }
            }

            context = new GarageTestContext(this);
        }
    }
}
