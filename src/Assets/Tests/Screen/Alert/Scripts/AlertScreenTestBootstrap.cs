/*
 * Empties the ScreenContainer object, when the scene has one, and then creates the alert screen
 * test context on this view.
 */
using strange.extensions.context.impl;
using Assets.Tests.Screen.Alert.Scripts;
using UnityEngine;
using JetBrains.Annotations;

namespace Assets.Tests.Screen.Alert.Scripts {
    public class AlertScreenTestBootstrap : ContextView {
        [UsedImplicitly]
        private void Awake() {
            GameObject container = GameObject.Find("ScreenContainer");
            if (container != null) {
                int count = container.transform.childCount;
                // DestroyImmediate removes a child at once and childCount shrinks, so count is
                // read first and child 0 is destroyed each pass; 3 children means three passes.
                for (int i = 0; i < count; i++) {
                    DestroyImmediate(container.transform.GetChild(0).gameObject);
                }
            }
            
            context = new AlertScreenTestContext(this);
        }
    }
}
