/*
 * HUD screen events: camera change, pause and settings.
 */
namespace Assets.Scripts.View.Game
{
    public enum HudScreenEvent
    {
        ChangeCamera,
        Pause,
        Settings,
    }
}
