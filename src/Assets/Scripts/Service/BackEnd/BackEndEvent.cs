/*
 * Back end outcomes: logged in, data ready, logged out, login error and saved.
 */
namespace Assets.Scripts.Service.BackEnd
{
    public enum BackEndEvent
    {
        LoggedIn,
        DataReady,
        Logout,
        LoginError,
        Saved,
    }
}
