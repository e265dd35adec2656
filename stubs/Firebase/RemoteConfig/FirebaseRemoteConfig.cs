/*
 * Stand-in for Firebase Remote Config (Firebase.RemoteConfig.FirebaseRemoteConfig): no server is
 * here, so a fetch completes with nothing newer than the app's defaults, activating it changes
 * nothing, and every value read is the default that the app set (as text, the way the service keeps
 * it; a key with no default reads empty). Every request is logged.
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
        private static readonly Dictionary<string, string> _defaults = new Dictionary<string, string>();

        public static ConfigSettings Settings { get; set; }

        public static ConfigInfo Info { get; private set; } = new ConfigInfo();

        static FirebaseRemoteConfig()
        {
            Engine.Resets += () =>
            {
                _defaults.Clear();
                Info = new ConfigInfo();
            };
        }

        public static void SetDefaults(IDictionary<string, object> defaults)
        {
            Debug.Log("[Firebase] RemoteConfig.SetDefaults (" + defaults.Count + " keys)");
            _defaults.Clear();
            foreach (KeyValuePair<string, object> pair in defaults)
            {
                _defaults[pair.Key] = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
            }
        }

        public static Task FetchAsync()
        {
            Debug.Log("[Firebase] RemoteConfig.FetchAsync: nothing newer than the defaults");
            Info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Success };
            return Task.CompletedTask;
        }

        public static void ActivateFetched()
        {
            Debug.Log("[Firebase] RemoteConfig.ActivateFetched");
        }

        public static ConfigValue GetValue(string key)
        {
            string value;
            _defaults.TryGetValue(key, out value);
            return new ConfigValue(value ?? string.Empty);
        }
    }
}
