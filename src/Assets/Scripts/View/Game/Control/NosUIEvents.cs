/*
 * A single event that updates the vehicle specific Nos properties in the UI.
 */
namespace Assets.Scripts.View.Game.Control
{
    public enum NosUIEvents
    {
        UpdateVehicleSpecificNosProperties
    }
}
