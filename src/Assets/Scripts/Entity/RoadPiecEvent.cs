/*
 * Single event id for the player touching a road piece.
 */
namespace Assets.Scripts.Entity
{
    public enum RoadPiecEvent
    {
        PlayerContact
    }
}
