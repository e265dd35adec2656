/*
 * Social events: logged in, status changed and logged out.
 */
namespace Assets.Scripts.Service.Social
{
    public enum SocialEvent
    {
        LoggedIn,
        StatusChanged,
        Logout,
    }
}
