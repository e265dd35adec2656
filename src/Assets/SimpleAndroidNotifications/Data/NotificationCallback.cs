/*
 * Plain data holder that pairs a notification id with a data string.
 */
namespace Assets.SimpleAndroidNotifications.Data {
  public class NotificationCallback {
    public int Id;
    public string Data;
  }
}
