/*
 * Photo screen events: go back, or take a shot.
 */
namespace Assets.Scripts.View.Menu
{
    public enum PhotoScreenEvent
    {
        Back,
        Shoot
    }
}
