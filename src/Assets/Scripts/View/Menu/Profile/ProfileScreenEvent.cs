/*
 * The profile screen has a single event, Close.
 */
namespace Assets.Scripts.View.Menu.Profile
{
    public enum ProfileScreenEvent
    {
        Close,
    }
}
