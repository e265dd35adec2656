/*
 * Read state of a message, with Unread defined as 0 and Read as 1.
 */
namespace Assets.Scripts.Model.Message
{
    public enum MessageState{ Unread = 0, Read = 1 }
}
