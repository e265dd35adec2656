/*
 * An upgrade button has a single event, Upgrade.
 */
namespace Assets.Scripts.View.Menu.Garage.Upgrade
{
    public enum UpgradeButtonEvent
    {
        Upgrade
    }
}
