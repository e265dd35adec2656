/*
 * The upgrade shop has a single event, Back.
 */
namespace Assets.Scripts.View.Menu.Garage.Upgrade
{
    public enum UpgradeShopEvent
    {
        Back,
    }
}
