/*
 * Single event id raised when the route line animation ends.
 */
namespace Assets.Scripts.Entity
{
    public enum RouteLineViewEvent
    {
        AnimationEnd
    }
}
