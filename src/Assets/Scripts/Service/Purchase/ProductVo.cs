/*
 * Plain data for one store product: numeric price, title, formatted price string, ISO currency
 * code and product id.
 */
namespace Assets.Scripts.Service.Purchase
{
    public class ProductVo
    {
        public float price;
        public string title;
        public string priceString;
        public string IsoCurrencyCode;
        public string productId;
    }
}
