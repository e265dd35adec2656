/*
 * Declares purchase outcomes and a service that lists ProductVo items, buys by product id,
 * restores purchases, holds an error string and reports whether it is initialised.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Service.Purchase
{
    public enum PurchaseEvent
    {
        Completed,
        DataReady,
        Failed
    }

    public interface IPurchaseService
    {
        List<ProductVo> List { get; }
        string Error { get; set; }
        ProductVo GetPurchasedProduct();
        void Buy(string productId);
        void RestorePurchases();
        bool IsInitialized();
    }
}
