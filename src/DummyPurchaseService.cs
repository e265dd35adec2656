/*
 * A purchase service that completes every purchase at once with a fixed product. Buy records that
 * product and dispatches PurchaseEvent.Completed on the context dispatcher. GetPurchasedProduct
 * returns the recorded product, and IsInitialized fills the product list and reports true.
 */
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using Assets.Scripts.Service.Purchase;

public class DummyPurchaseService : IPurchaseService
{
    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher dispatcher { get; set; }

    public List<ProductVo> List { get; private set; }

    public string Error { get; set; }

    private ProductVo purchasedProduct;

    [PostConstruct]
    public void OnPostConstruct()
    {
        // List exists only after the injector calls this PostConstruct method. An instance built
        // without injection has a null List.
        List = new List<ProductVo>();
    }

    public ProductVo GetPurchasedProduct()
    {
        // Returns null until Buy has been called.
        return purchasedProduct;
    }

    public void Buy(string productId)
    {
        // productId is ignored; every call records the same product and overwrites the previous
        // one.
        purchasedProduct = new ProductVo() { productId = "123", title = "Merhaba", IsoCurrencyCode = "Tr", price = 2, priceString = "2.0TL" };
        dispatcher.Dispatch(PurchaseEvent.Completed);
    }

    public void RestorePurchases()
    {
    }

    public bool IsInitialized()
    {
        // Each call appends ten identical products, so two calls leave twenty in List.
        for (var i = 0; i < 10; i++)
        {
            List.Add(new ProductVo() { productId = "123", title = "Merhaba", IsoCurrencyCode = "Tr", price = 2, priceString = "2.0TL" });
        }

        return true;
    }
}
