/*
 * On Start, schedules five identical Android reminders, one, two, three, seven and thirty days
 * ahead. Each uses the app icon, a star icon, the same title and text, and a yellowish color with
 * zero blue.
 */
using UnityEngine;
using Assets.SimpleAndroidNotifications;

public class LocalNotificationManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // CancelAll runs before scheduling, so each launch sets the five reminders afresh relative
        // to the current time instead of adding to those from earlier launches.
        NotificationManager.CancelAll();
        NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(1), "New levels ready !", "Come back and play...", new Color(0.5f, 0.5f, 00), Assets.SimpleAndroidNotifications.Enums.NotificationIcon.Star, false);
        NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(2), "New levels ready !", "Come back and play...", new Color(0.5f, 0.5f, 00), Assets.SimpleAndroidNotifications.Enums.NotificationIcon.Star, false);
        NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(3), "New levels ready !", "Come back and play...", new Color(0.5f, 0.5f, 00), Assets.SimpleAndroidNotifications.Enums.NotificationIcon.Star, false);
        NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(7), "New levels ready !", "Come back and play...", new Color(0.5f, 0.5f, 00), Assets.SimpleAndroidNotifications.Enums.NotificationIcon.Star, false);
        NotificationManager.SendWithAppIcon(System.TimeSpan.FromDays(30), "New levels ready !", "Come back and play...", new Color(0.5f, 0.5f, 00), Assets.SimpleAndroidNotifications.Enums.NotificationIcon.Star, false);


    }
}
