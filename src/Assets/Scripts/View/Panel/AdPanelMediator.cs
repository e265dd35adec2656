/*
 * Shows the screen model's sprite in the ad popup and passes the player's choice back to the
 * screen model. Confirm calls OnConfirm, and any other result, including Escape, calls OnCancel;
 * the popup's GameObject is destroyed either way.
 */
namespace Assets.Scripts.View.Panel
{
    using Model;
    using strange.extensions.dispatcher.eventdispatcher.api;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class AdPanelMediator : EventMediator
    {
        [Inject]
        public AdPanelView view { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(AdPanelView.ResultEvent, OnResult);

            view.Image.sprite = screenModel.Sprite;
        }

        private void OnResult(IEvent payload)
        {
            // The payload must be a boxed short, as AdPanelView sends; a different boxed type
            // would fail this unboxing cast.
            if ((short)payload.data == AdPanelView.Confirm)
                screenModel.OnConfirm();
            else
            {
                screenModel.OnCancel();
            }

            Destroy(gameObject);
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(AdPanelView.ResultEvent, OnResult);
        }

    }
}
