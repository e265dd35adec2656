/*
 * On Awake, empties the ScreenContainer object when the scene has one, then creates
 * SuccessScreenTestContext with this view.
 */
using JetBrains.Annotations;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Tests.Screen.Success.Scripts
{
    public class SuccessScreenTestBootstrap : ContextView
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
                    // GetChild(0) works on each pass because DestroyImmediate removes the child at
                    // once; childCount is read only once, before the loop.
                    DestroyImmediate(screenContainerGo.transform.GetChild(0).gameObject);
                }
            }

            context = new SuccessScreenTestContext(this);
        }
    }
}
