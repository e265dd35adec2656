/*
 * Fills a two-button confirm popup from the screen model and reports the player's choice. Both
 * handlers follow the same order: play the click sound, call the matching screenModel callback,
 * then destroy the popup, so the model acts before the GameObject goes away. The view is injected
 * by interface, so any view type bound to IConfirmPanelView works.
 */
namespace Assets.Scripts.View.Panel
{
    using Scripts.Model;
    using Scripts.Enum;
    using Scripts.Event;
    using strange.extensions.dispatcher.eventdispatcher.api;
    using strange.extensions.mediation.impl;

    public class ConfirmPanelMediator : EventMediator
    {
        [Inject]
        public IConfirmPanelView view { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(ConfirmPanelEvent.Confirm, OnConfirm);
            view.dispatcher.AddListener(ConfirmPanelEvent.Cancel, OnCancel);

            view.Title = screenModel.Title;
            view.Description = screenModel.Description;
            // The model's ButtonLabel feeds the confirm button, and CancelButtonLabel feeds the
            // cancel button.
            view.ConfirmButtonLabel = screenModel.ButtonLabel;
            view.CancelButtonLabel = screenModel.CancelButtonLabel;
            view.IconName = screenModel.Icon;
        }

        private void OnConfirm(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

            screenModel.OnConfirm();

            // Destroy takes effect at the end of the frame, and OnRemove then detaches both
            // listeners.
            Destroy(gameObject);
        }

        private void OnCancel(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

            screenModel.OnCancel();

            Destroy(gameObject);
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(ConfirmPanelEvent.Confirm, OnConfirm);
            view.dispatcher.RemoveListener(ConfirmPanelEvent.Cancel, OnCancel);
        }
    }
}
