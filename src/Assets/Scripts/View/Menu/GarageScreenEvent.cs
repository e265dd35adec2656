/*
 * Garage screen actions: settings, quit, add either currency, messages, profile, next, other
 * games, and Invalid.
 */
namespace Assets.Scripts.View.Menu
{
    public enum GarageScreenEvent
    {
        Settings,
        Quit,
        AddSoftCurrency,
        AddHardCurrency,
        Messages,
        Profile,
        Next,
        Invalid,
        OtherGames
    }
}
