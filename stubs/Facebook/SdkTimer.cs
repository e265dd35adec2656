/*
 * Stand-in for the Facebook SDK and its Audience Network: the SDK's object in the scene that hands
 * its answers to the game on the frame loop, never before the next frame and after a moment of
 * real time (Time.realtimeSinceStartup, which runs on while the game's clock is paused), as the
 * device's dialogs and ad views would.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Facebook.Unity
{
    internal sealed class SdkTimer : MonoBehaviour
    {
        /// <summary>Real seconds a call to the service takes, an ad loads, a video plays, and the user takes to close or skip.</summary>
        internal const float AnswerSeconds = 0.2f;
        internal const float LoadSeconds = 1f;
        internal const float PlaySeconds = 3f;
        internal const float CloseSeconds = 0.5f;

        private static SdkTimer _host;

        internal static void After(float seconds, Action action)
        {
            if (_host == null)
            {
                var go = new GameObject("Facebook");
                go.hideFlags = HideFlags.HideAndDontSave;
                DontDestroyOnLoad(go);
                _host = go.AddComponent<SdkTimer>();
            }
            _host.StartCoroutine(Wait(seconds, action));
        }

        private static IEnumerator Wait(float seconds, Action action)
        {
            float at = Time.realtimeSinceStartup + seconds;
            do
            {
                yield return null;
            }
            while (Time.realtimeSinceStartup < at);
            action();
        }
    }
}
