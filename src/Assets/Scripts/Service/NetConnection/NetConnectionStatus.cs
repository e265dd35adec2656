/*
 * Whether the network is reachable; this is the type of INetConnectionService.Status.
 */
namespace Assets.Scripts.Service.NetConnection
{
    public enum NetConnectionStatus
    {
        NotReachable,
        Reachable,
    }
}
