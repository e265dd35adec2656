/*
 * Garage event ids for choosing the car camera view and opening a tab.
 */
namespace Assets.Scripts.Entity
{
    public enum GarageEvent
    {
        ViewCarFront, ViewCarBack, ViewCarNone, TabOpen
    }
}
