/*
 * On each frame where some key went down, dispatches the characters typed that frame; keys that
 * produce no text are ignored.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Core.Testing
{
    public class KeyboardListenerView : EventView
    {
        private void Update()
        {
            if (!Input.anyKeyDown)
            {
                return;
            }

            if (Input.inputString != string.Empty)
            {
                dispatcher.Dispatch(KeyboardEvent.KeyPressed, Input.inputString);
            }
        }
    }
}
