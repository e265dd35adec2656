/*
 * Network connection event; StatusChanged is its only value.
 */
namespace Assets.Scripts.Service.NetConnection
{
    public enum NetConnectionEvent
    {
        StatusChanged,
    }
}
