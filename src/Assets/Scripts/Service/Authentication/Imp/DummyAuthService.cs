/*
 * Stands in for real authentication. Login marks the service connected, picks a random name from a
 * fixed list and dispatches LoggedIn. Logout clears both and dispatches Logout. Each returns early
 * when already in the target state, so repeated calls dispatch no duplicate events.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

using System.Collections.Generic;

using UnityEngine;

namespace Assets.Scripts.Service.Authentication.Imp
{
    public class DummyAuthService : IAuthenticationService
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        private bool _connected;
        public bool Connected
        {
            get { return _connected; }
        }

        private string _username;
        public string Username
        {
            get { return _username; }
        }

        private string _userId;
        public string UserId
        {
            get { return _userId; }
        }

        public void Login()
        {
            if (Connected) return;

            _connected = true;
            _username = GetRandom(new List<string> { "John", "Sally", "Jimmy", "Caroline" });
            dispatcher.Dispatch(AuthenticationEvent.LoggedIn);
        }

        public void Logout()
        {
            if (!Connected) return;

            _connected = false;
            _username = string.Empty;
            dispatcher.Dispatch(AuthenticationEvent.Logout);
        }

        /// <summary>
        /// The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        /// Count - 1. An empty list would make the index out of range.
        /// </summary>
        private static string GetRandom(IList<string> list)
        {
            return list[Random.Range(0, list.Count)];
        }
    }
}
