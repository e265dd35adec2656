/*
 * Event ids for the store screen; Close is its only one.
 */
namespace Assets.Scripts.View.Panel
{
    public enum StoreScreenEvent
    {
        Close,
    }
}
