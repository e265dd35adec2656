using Assets.Scripts.Service.NetConnection;

namespace Assets.Scripts.Core.Testing
{
    public class TestNetConnectionService : INetConnectionService
    {
        public void Init(bool auto = false)
        {
            Status = NetConnectionStatus.Reachable;
        }

        public void Check()
        {
        }

        public bool Auto { get; set; }
        public bool Available { get { return Status == NetConnectionStatus.Reachable; } }
        public NetConnectionStatus Status { get; set; }
    }
}
