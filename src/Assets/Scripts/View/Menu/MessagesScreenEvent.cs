/*
 * The messages screen has a single event, Close.
 */
namespace Assets.Scripts.View.Menu
{
    public enum MessagesScreenEvent
    {
        Close,
    }
}
