/*
 * Volume control events: update, toggle mute, mute and unmute.
 */
namespace Assets.Scripts.View.Base
{
    public enum VolumeControlEvent
    {
        Update,
        ToggleMute,
        Mute,
        Unmute,
    }
}
