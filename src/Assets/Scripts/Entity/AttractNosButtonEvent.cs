/*
 * Single event id, visible only inside this assembly, for AttractNosButton.
 */
namespace Assets.Scripts.Entity
{
    internal enum AttractNosButtonEvent
    {
        AttractNosButton
    }
}
