/*
 * Notification importance levels: Unspecified is -1000 and None is 0, then Min through Max run
 * from 1 to 5.
 */
namespace Assets.SimpleAndroidNotifications.Enums
{
    public enum NotificationImportance
    {
        Unspecified = -1000,
        None = 0,
        Min,
        Low,
        Default,
        High,
        Max
    }
}
