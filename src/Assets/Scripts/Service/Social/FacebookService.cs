/*
 * The social service on Facebook: Login signs the user in through the Facebook SDK and, once it
 * answers, tells the context (SocialEvent.LoggedIn when signed in, then StatusChanged); Logout
 * signs out and tells it at once (Logout, StatusChanged).
 */
using System.Collections.Generic;
using Facebook.Unity;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Service.Social
{
    public class FacebookService : ISocialService
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher dispatcher { get; set; }

        public bool Connected { get; set; }

        public void Login()
        {
            FB.LogInWithReadPermissions(new List<string> { "public_profile" }, OnLogin);
        }

        private void OnLogin(ILoginResult result)
        {
            Connected = FB.IsLoggedIn;
            if (Connected)
            {
                dispatcher.Dispatch(SocialEvent.LoggedIn);
            }
            else
            {
                Debug.Log("Facebook login failed: " + result.Error);
            }
            dispatcher.Dispatch(SocialEvent.StatusChanged);
        }

        public void Logout()
        {
            FB.LogOut();
            Connected = false;
            dispatcher.Dispatch(SocialEvent.Logout);
            dispatcher.Dispatch(SocialEvent.StatusChanged);
        }
    }
    
    
}
