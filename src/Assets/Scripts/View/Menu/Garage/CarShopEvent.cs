/*
 * Car shop actions: buy, fuel, previous, next, photo, gift, earn coin and rate us.
 */
namespace Assets.Scripts.View.Menu.Garage
{
    public enum CarShopEvent
    {
        Buy,
        Fuel,
        Previous,
        Next,
        Photo,
        Gift,
        EarnCoin,
        RateUs
    }
}
