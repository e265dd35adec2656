/*
 * Stand-in for the Facebook SDK (Facebook.Unity.FB): Init answers a moment later that the SDK is
 * initialized; ActivateApp and LogAppEvent are logged (no server); LogInWithReadPermissions signs
 * the user in a moment later (an error when Init has not been called), LogOut signs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        // Real seconds a call to the service takes.
        private const float AnswerSeconds = 0.2f;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        static FB()
        {
            Engine.Resets += () =>
            {
                IsInitialized = false;
                IsLoggedIn = false;
            };
        }

        public static void Init(Action onInitComplete, Action<bool> onHideUnity = null)
        {
            Debug.Log("[Facebook] Init");
            Engine.AfterRealtime(AnswerSeconds, () =>
            {
                IsInitialized = true;
                onInitComplete?.Invoke();
            });
        }

        public static void ActivateApp()
        {
            Debug.Log("[Facebook] ActivateApp");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string values = parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
            Debug.Log("[Facebook] LogAppEvent " + logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : "") + values);
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback)
        {
            Debug.Log("[Facebook] LogInWithReadPermissions " + string.Join(",", permissions));
            Engine.AfterRealtime(AnswerSeconds, () =>
            {
                IsLoggedIn = IsInitialized;
                callback(new LoginResult(IsInitialized ? null : "FB.Init() has not been called"));
            });
        }

        public static void LogOut()
        {
            Debug.Log("[Facebook] LogOut");
            IsLoggedIn = false;
        }

        private sealed class LoginResult : ILoginResult
        {
            public LoginResult(string error)
            {
                Error = error;
            }

            public string Error { get; private set; }
        }
    }
}
