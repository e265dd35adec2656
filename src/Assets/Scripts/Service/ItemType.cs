/*
 * Item categories for services; Paintings is its only value.
 */
namespace Assets.Scripts.Service
{
    public enum ItemType
    {
        Paintings,
    }
}
