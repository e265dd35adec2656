/*
 * Contract for social login and logout, with a connection flag.
 */
namespace Assets.Scripts.Service.Social
{
    public interface ISocialService
    {
        void Login();
        bool Connected { get; }
        void Logout();
    }
}
