/*
 * Pause screen choices: retry, resume, main menu, settings and extra settings.
 */
namespace Assets.Scripts.View.Game
{
    public enum PauseScreenEvent
    {
        Retry,
        Resume,
        MainMenu,
        Settings,
        ExtraSettings
    }
}
