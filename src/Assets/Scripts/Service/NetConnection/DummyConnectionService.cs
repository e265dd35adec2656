/*
 * Connection service whose Status is fixed at Reachable, so Available is always true; Init and
 * Check do nothing, and no StatusChanged event is ever dispatched. The injected dispatcher and the
 * Auto flag are not read by anything here.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Assets.Scripts.Service.NetConnection
{
    public class DummyConnectionService : INetConnectionService
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher dispatcher { get; set; }

        public void Init(bool auto = false)
        {

        }
        
        public void Check()
        {
          
        }


        public bool Auto { get; set; }
        public bool Available { get { return Status == NetConnectionStatus.Reachable; } }
        public NetConnectionStatus Status { get { return NetConnectionStatus.Reachable; } }
        
    } 
}
