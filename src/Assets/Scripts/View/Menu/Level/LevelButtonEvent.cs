/*
 * Level button events: click, ready and audio playback.
 */
namespace Assets.Scripts.View.Menu.Level
{
    public enum LevelButtonEvent
    {
        Click,
        Ready,
        PlayAudio
    }
}
