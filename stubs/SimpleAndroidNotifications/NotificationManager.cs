/*
 * Stand-in for the Simple Android Notifications plugin's NotificationManager: no device; scheduled
 * notifications are logged and kept until cancelled. Compiled into the game's assembly, beside the
 * plugin's enums that src/Assets/SimpleAndroidNotifications ships.
 */
using System;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications.Enums;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        /// <summary>The notifications waiting to be shown: when, title and message.</summary>
        public static readonly List<string> Scheduled = new List<string>();

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon, bool executeMode)
        {
            Scheduled.Add(delay + " " + title + " " + message);
            Debug.Log("[Notifications] in " + delay + ": " + title + " - " + message);
            return Scheduled.Count;
        }

        public static void CancelAll()
        {
            Scheduled.Clear();
            Debug.Log("[Notifications] CancelAll");
        }
    }
}
