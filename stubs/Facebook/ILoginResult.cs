/*
 * Stand-in for the Facebook SDK (Facebook.Unity.ILoginResult): the answer to a login; Error is null
 * when the user is signed in.
 */
namespace Facebook.Unity
{
    public interface ILoginResult
    {
        string Error { get; }
    }
}
