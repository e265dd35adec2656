/*
 * Callback receiving the swipe movement as one float delta.
 */
namespace Assets.Scripts.Core.UI
{
    public delegate void SwipeCallback(float delta);
}
