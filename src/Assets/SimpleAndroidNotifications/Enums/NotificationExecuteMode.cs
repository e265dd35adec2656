/*
 * How precisely a scheduled notification fires: inexact, exact, or exact and allowed while the
 * device is idle.
 */
namespace Assets.SimpleAndroidNotifications.Enums
{
    public enum NotificationExecuteMode
    {
        Inexact,
        Exact,
        ExactAndAllowWhileIdle
    }
}
