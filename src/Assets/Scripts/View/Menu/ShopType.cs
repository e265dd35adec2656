/*
 * Garage shop kinds; ISceneModel.GarageShopType holds one of these values.
 */
namespace Assets.Scripts.View.Menu
{
    public enum ShopType
    {
        Car,
        Upgrade,
        Paint,
        Rim,
        Vinyl,
    }
}
