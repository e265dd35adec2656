/*
 * Reports network reachability from Unity's Application.internetReachability. Status and Available
 * read that value directly on every access, so they are current even if Check is never called.
 * Check copies the current reachability into the private setter. The setter stores it in _status
 * and dispatches NetConnectionEvent.StatusChanged on the context dispatcher only when the value
 * differs from the last one stored.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Service.NetConnection
{
    public class NetConnectionService : INetConnectionService
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher dispatcher { get; set; }

        public bool Available
        {
            get { return Status == NetConnectionStatus.Reachable; }
        }

        /// <summary>
        /// Last status that Check wrote. The Status getter does not read it; the setter uses it
        /// only to decide whether the value changed.
        /// </summary>
        private NetConnectionStatus _status;

        public NetConnectionStatus Status
        {
            get
            {
                // Any reachability other than NotReachable counts as reachable, whether over a
                // carrier network or a local network.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    return NetConnectionStatus.NotReachable;
                }
                else
                {
                    return NetConnectionStatus.Reachable;
                }
            }
            private set
            {
                // Repeated Check calls with unchanged reachability return here, so each real
                // change raises StatusChanged once.
                if(_status == value)
                    return;
                _status = value;
                dispatcher.Dispatch(NetConnectionEvent.StatusChanged);
            }
        }
       
        
        public void Check()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Status = NetConnectionStatus.NotReachable;
            }
            else
            {
                Status = NetConnectionStatus.Reachable;
                return;
            }
        }
        
            
        
    }
}
