/*
 * Single event id, Slip, for balloon marks.
 */
namespace Assets.Scripts.Entity
{
    public enum BalloonMarkEvent
    {
        Slip
    }
}
