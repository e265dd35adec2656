/*
 * Fills a one-button alert from the screen model and reacts both to its own button and to global
 * alert events. The global dispatcher can toggle the view's loading indicator or close the alert;
 * Close destroys the alert without calling the model. The button plays a click sound, calls
 * screenModel.OnConfirm and then destroys the alert.
 */
namespace Assets.Scripts.View.Panel
{
    using Scripts.Model;
    using Scripts.Enum;
    using Scripts.Event;
    using strange.extensions.dispatcher.eventdispatcher.api;
    using strange.extensions.mediation.impl;

    public class AlertPanelMediator : EventMediator
    {
        [Inject]
        public AlertPanelView view { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(AlertPanelEvent.EnableLoadingIndicator, OnEnableLoading);
            dispatcher.AddListener(AlertPanelEvent.DisableLoadingIndicator, OnDisableLoading);
            dispatcher.AddListener(AlertPanelEvent.Close, OnClose);

            // The view listener and the labels are set only when a view was injected; the global
            // listeners above are added regardless.
            if (view != null)
            {
                view.dispatcher.AddListener(AlertPanelEvent.Click, OnClick);

                view.Title = screenModel.Title;
                view.Description = screenModel.Description;
                view.ButtonLabel = screenModel.ButtonLabel;
                view.IconName = screenModel.Icon;
            }
        }

        private void OnEnableLoading(IEvent payload)
        {
            view.LoadingIndicator.SetActive(true);
        }

        private void OnDisableLoading(IEvent payload)
        {
            view.LoadingIndicator.SetActive(false);
        }

        private void OnClose(IEvent payload)
        {
            view.LoadingIndicator.SetActive(false);

            // Unity defers Destroy to the end of the frame, and OnRemove then detaches the
            // listeners added above.
            Destroy(gameObject);
        }

        private void OnClick(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

            screenModel.OnConfirm();

            Destroy(gameObject);
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(AlertPanelEvent.EnableLoadingIndicator, OnEnableLoading);
            dispatcher.RemoveListener(AlertPanelEvent.DisableLoadingIndicator, OnDisableLoading);
            dispatcher.RemoveListener(AlertPanelEvent.Close, OnClose);

            view.dispatcher.RemoveListener(AlertPanelEvent.Click, OnClick);
        }
    }
}
