/*
 * Keeps the profile tab in step with the player model, the back-end service and the social
 * service. On registration it listens to the view's two connect buttons and to the global
 * DataReady and StatusChanged events, then runs both handlers once. Button presses only toggle the
 * login state of the matching service; the labels change when a later event reaches this mediator.
 * OnRemove detaches the same four listeners.
 */
namespace Assets.Scripts.View.Menu.Profile
{
    using Model;
    using Service.BackEnd;
    using Service.Social;
    using strange.extensions.dispatcher.eventdispatcher.api;
    using strange.extensions.mediation.impl;

    public class ProfileTabMediator : EventMediator
    {
        [Inject]
        public ProfileTabView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IBackEndService backEndService { get; set; }

        [Inject]
        public ISocialService socialService { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(ProfileTabEvent.FacebookConnect, OnFacebookConnect);
            view.dispatcher.AddListener(ProfileTabEvent.GameServiceConnect, OnGameServiceConnect);

            dispatcher.AddListener(BackEndEvent.DataReady, OnDataReady);
            dispatcher.AddListener(SocialEvent.StatusChanged, OStatusChanged);

            // Called directly so the view is filled at once rather than waiting for the first
            // event.
            OnDataReady();
            OStatusChanged();
        }

        private void OnDataReady()
        {
            view.Level = playerModel.Level;

            view.GameServiceState = backEndService.Connected;
            view.Username = backEndService.Username;

            view.SetStats(playerModel.AveragePoint, playerModel.TotalGainedCoin, playerModel.TotalGainedDiamond);
        }

        private void OStatusChanged()
        {
            view.FacebookState = socialService.Connected;
        }

        private void OnGameServiceConnect(IEvent payload)
        {
            // Toggle: a connected service is logged out and a disconnected one logged in; the view
            // is not touched here.
            if (backEndService.Connected)
                backEndService.Logout();
            else backEndService.Login();
        }

        private void OnFacebookConnect(IEvent payload)
        {
            if (socialService.Connected)
                socialService.Logout();
            else socialService.Login();
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(BackEndEvent.DataReady, OnDataReady);
            dispatcher.RemoveListener(SocialEvent.StatusChanged, OStatusChanged);

            view.dispatcher.RemoveListener(ProfileTabEvent.FacebookConnect, OnFacebookConnect);
            view.dispatcher.RemoveListener(ProfileTabEvent.GameServiceConnect, OnGameServiceConnect);
        }
    }
}
