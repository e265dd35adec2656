/*
 * A store screen item has a single event, ClickItem.
 */
namespace Assets.Scripts.View.Panel
{
    public enum StoreScreenItemEvent
        {
            ClickItem,
        }
}
