/*
 * Contract for checking network reachability, exposed both as a bool and as a NetConnectionStatus.
 */
namespace Assets.Scripts.Service.NetConnection
{
    public interface INetConnectionService
    {
        void Check();
        bool Available { get; }
        NetConnectionStatus Status { get; }
    }
}
