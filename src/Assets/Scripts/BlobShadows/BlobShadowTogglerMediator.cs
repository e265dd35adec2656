/*
 * Mediator that forwards quality-selector updates to the blob shadow view; the listener is added
 * on register and removed on remove, so a removed view is no longer called.
 */
using Assets.Scripts.Model;
using Assets.Scripts.View.Base;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.BlobShadows
{
    public class BlobShadowTogglerMediator : EventMediator<BlobShadowToggler>
    {
        public override void OnRegister()
        {
            dispatcher.AddListener(QualitySelectorEvent.Update, OnQualityChanged);
        }

        private void OnQualityChanged(IEvent payload)
        {
            // Events without data are ignored; the data must box a short, because unboxing any
            // other numeric type throws.
            if (payload != null && payload.data != null)
            {
                view.OnQualityChanged((short)payload.data);
            }
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(QualitySelectorEvent.Update, OnQualityChanged);
        }
    }
}
