/*
 * Empties the ScreenContainer object, when the scene has one, and then creates the confirm screen
 * test context on this view.
 */
using strange.extensions.context.impl;
using Assets.Tests.Screen.Confirm.Scripts;
using UnityEngine;
using JetBrains.Annotations;

namespace Assets.Tests.Screen.Confirm.Scripts {
    public class ConfirmScreenTestBootstrap : ContextView {
        [UsedImplicitly]
        private void Awake() {
            GameObject container = GameObject.Find("ScreenContainer");
            if (container != null) {
                int count = container.transform.childCount;
                // count is read once because each DestroyImmediate shrinks childCount; child 0 is
                // always the next one left, so 3 children take three passes.
                for (int i = 0; i < count; i++) {
                    DestroyImmediate(container.transform.GetChild(0).gameObject);
                }
            }
            
            context = new ConfirmScreenTestContext(this);
        }
    }
}
