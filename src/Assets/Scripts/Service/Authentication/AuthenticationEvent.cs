/*
 * Authentication outcomes: logged in, logged out, or a login error.
 */
namespace Assets.Scripts.Service.Authentication
{
    public enum AuthenticationEvent
    {
        LoggedIn,
        Logout,
        LoginError,
    }
}
