/*
 * Stand-in for Firebase Remote Config (Firebase.RemoteConfig.FirebaseRemoteConfig): the app sets its
 * defaults; a fetch asks the project's console (Published: no values unless a test publishes
 * some) and answers a moment later, failing while the device is offline; ActivateFetched makes the
 * fetched values the ones read; a value read is the activated one, else the app's default (as text,
 * the way the service keeps it; a key with neither reads empty). As with the SDK, a continuation of
 * the fetch's task that asks no scheduler runs on a worker thread, not the frame loop's. Every
 * request is logged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    public static class FirebaseRemoteConfig
    {
        // Real seconds a fetch takes.
        private const float FetchSeconds = 1f;

        /// <summary>The values published on the project's console (the server); a test sets them.</summary>
        public static readonly Dictionary<string, string> Published = new Dictionary<string, string>();

        private static readonly Dictionary<string, string> _defaults = new Dictionary<string, string>();
        private static Dictionary<string, string> _fetched;
        private static Dictionary<string, string> _activated = new Dictionary<string, string>();

        public static ConfigSettings Settings { get; set; }

        public static ConfigInfo Info { get; private set; } = new ConfigInfo();

        static FirebaseRemoteConfig()
        {
            // The app's defaults stay: every start sets them again.
            Engine.Resets += () =>
            {
                Published.Clear();
                _fetched = null;
                _activated = new Dictionary<string, string>();
                Info = new ConfigInfo();
            };
        }

        public static void SetDefaults(IDictionary<string, object> defaults)
        {
            Debug.Log("[Firebase] RemoteConfig.SetDefaults (" + defaults.Count + " keys)");
            lock (_defaults)
            {
                _defaults.Clear();
                foreach (KeyValuePair<string, object> pair in defaults)
                {
                    _defaults[pair.Key] = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                }
            }
        }

        public static Task FetchAsync()
        {
            Debug.Log("[Firebase] RemoteConfig.FetchAsync");
            var answer = new TaskCompletionSource<bool>();
            Engine.AfterRealtime(FetchSeconds, () =>
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    Debug.Log("[Firebase] RemoteConfig fetch failed: no connection");
                    Info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Failure, LastFetchFailureReason = FetchFailureReason.Error };
                }
                else
                {
                    _fetched = new Dictionary<string, string>(Published);
                    Debug.Log("[Firebase] RemoteConfig fetched " + _fetched.Count + " published values");
                    Info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Success };
                }
                answer.SetResult(true);
            });
            return answer.Task;
        }

        public static void ActivateFetched()
        {
            Debug.Log("[Firebase] RemoteConfig.ActivateFetched");
            if (_fetched != null)
            {
                _activated = _fetched;
                _fetched = null;
            }
        }

        public static ConfigValue GetValue(string key)
        {
            string value;
            if (!_activated.TryGetValue(key, out value))
            {
                lock (_defaults)
                {
                    _defaults.TryGetValue(key, out value);
                }
            }
            return new ConfigValue(value ?? string.Empty);
        }
    }
}
