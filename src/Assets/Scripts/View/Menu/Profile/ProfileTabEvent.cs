/*
 * Profile tab connect events: FacebookConnect and GameServiceConnect.
 */
namespace Assets.Scripts.View.Menu.Profile
{
    public enum ProfileTabEvent
    {
        FacebookConnect,
        GameServiceConnect,
    }
}
