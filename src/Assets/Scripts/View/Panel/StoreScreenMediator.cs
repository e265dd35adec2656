/*
 * Builds the store list once both login and the purchase service's product data are ready. If
 * already connected, it builds at once or waits for DataReady. Otherwise it logs in first and
 * makes the same check on LoggedIn. A purchase-completed listener is registered in every case and
 * only writes the bought product id to the log. Close returns to the previous screen.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Authentication;
using Assets.Scripts.Service.Purchase;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.View.Panel
{
    public class StoreScreenMediator : EventMediator
    {
        [Inject] public StoreScreenView view { get; set; }
        [Inject] public IPurchaseService purchaseService { get; set; }
        [Inject] public IAuthenticationService authenticationService { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(StoreScreenEvent.Close, OnClose);

            if (authenticationService.Connected)
            {
                if (purchaseService.IsInitialized())
                {
                    view.CreateItems(purchaseService.List);
                }
                else
                {
                    dispatcher.AddListener(PurchaseEvent.DataReady, OnDataReady);
                }
            }
            else
            {
                // The listener is added before Login is called, so a LoggedIn event dispatched
                // during that call is not missed.
                dispatcher.AddListener(AuthenticationEvent.LoggedIn, OnLoggedIn);
                authenticationService.Login();
            }
            
            dispatcher.AddListener(PurchaseEvent.Completed, OnPurchaseComplete);
        }

        private void OnClose(IEvent payload)
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.Back);
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            Destroy(gameObject);
        }

        private void OnPurchaseComplete(IEvent payload)
        {
            Debug.Log("Satın alma başarılı");
            Debug.Log("ProductID: "+purchaseService.GetPurchasedProduct().productId);
        }

        private void OnLoggedIn(IEvent payload)
        {
            if (purchaseService.IsInitialized())
            {
                view.CreateItems(purchaseService.List);
            }
            else
            {
                dispatcher.AddListener(PurchaseEvent.DataReady, OnDataReady);
            }
        }

        private void OnDataReady(IEvent payload)
        {
          
            view.CreateItems(purchaseService.List);
        }
        

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(StoreScreenEvent.Close, OnClose);
            dispatcher.RemoveListener(PurchaseEvent.DataReady, OnDataReady);
            dispatcher.RemoveListener(AuthenticationEvent.LoggedIn, OnLoggedIn);
            dispatcher.RemoveListener(PurchaseEvent.Completed, OnPurchaseComplete);
        }
    }
}
