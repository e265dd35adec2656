/*
 * Creates a KeyboardListener game object under the context view so keyboard input can be turned
 * into dispatched events during testing.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

namespace Assets.Scripts.Core.Testing
{
    public class AddKeyboardListener : EventCommand
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }

        public override void Execute()
        {
            GameObject go = new GameObject("KeyboardListener");
            go.AddComponent<KeyboardListenerView>();
            go.transform.SetParent(ContextView.transform);
        }
    }
}
