using Assets.Scripts.Service.Social;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Assets.Scripts.Core.Testing
{
    public class TestSocialService : ISocialService
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher dispatcher { get; set; }

        public void Login()
        {
            Connected = true;
            dispatcher.Dispatch(SocialEvent.LoggedIn);
            dispatcher.Dispatch(SocialEvent.StatusChanged);
        }

        public bool Connected { get; private set; }

        public void Logout()
        {
            Connected = false;
            dispatcher.Dispatch(SocialEvent.Logout);
            dispatcher.Dispatch(SocialEvent.StatusChanged);
        }
    }
}
