/*
 * The reverse camera selector has a single event, Update.
 */
namespace Assets.Scripts.View.Base
{
    public enum ReverseCameraSelectorEvent
    {
        Update,
    }
}
