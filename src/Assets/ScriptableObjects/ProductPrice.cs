/*
 * Holds a product's price as a coin amount.
 */
namespace Assets.ScriptableObjects
{
    public struct ProductPrice
    {
        public int coinValue;
    }
}
