/*
 * Fail screen choices: retry, main menu, upgrade or settings.
 */
namespace Assets.Scripts.View.End
{
    public enum FailScreenEvent
    {
        Retry,
        MainMenu,
        Upgrade,
        Settings,
    }
}
