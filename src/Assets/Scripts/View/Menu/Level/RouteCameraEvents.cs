/*
 * Route camera events: next and previous page requests, touch moves, and initialisation.
 */
namespace Assets.Scripts.View.Menu.Level
{
    public enum RouteCameraEvents
    {
        RequestMoveToNextPage,
        RequestMoveToPreviousPage,
        MovedWithTouch,
        OnRouteCameraInit
    }
}
