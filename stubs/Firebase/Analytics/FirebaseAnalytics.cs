/*
 * Stand-in for Firebase Analytics (Firebase.Analytics.FirebaseAnalytics): an event is logged with
 * its parameters (no server).
 */
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("[Firebase] LogEvent " + name + " " + string.Join(", ", parameters.Select(p => p.name + "=" + p.value)));
        }
    }
}
