/*
 * Turns a click on one store row into a purchase request by passing that row's product id to the
 * purchase service.
 */
using Assets.Scripts.Service.Authentication;
using Assets.Scripts.Service.Purchase;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;


namespace Assets.Scripts.View.Panel
{
    public class StoreScreenItemMediator : EventMediator
    {
        [Inject] public StoreScreenItemView view { get; set; }
        [Inject] public IPurchaseService purchaseService { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(StoreScreenItemEvent.ClickItem, OnClickItem);
        }


        private void OnClickItem(IEvent payload)
        {
            // The payload is the ProductVo stored by the view's Initialize. A click before
            // Initialize carries null, and reading productId then throws.
            purchaseService.Buy(((ProductVo) payload.data).productId);
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(StoreScreenItemEvent.ClickItem, OnClickItem);
        }
    }
}
