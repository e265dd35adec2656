/*
 * The controller selection screen has two events, Close and Update.
 */
namespace Assets.Scripts.View.Base
{
    public enum SelectControllerScreenEvent
    {
        Close,
        Update,
    }
}
