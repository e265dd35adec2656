/*
 * Contract for login and logout, with connection state, username and user id.
 */
namespace Assets.Scripts.Service.Authentication
{
    public interface IAuthenticationService
    {
        void Login();
        bool Connected { get; }

        string Username { get; }

        string UserId { get; }
        void Logout();
    }
}
