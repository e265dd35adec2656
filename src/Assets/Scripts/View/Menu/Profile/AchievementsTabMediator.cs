/*
 * Asks the achievements service to load, then fills AchievementsTabView once the service signals
 * DataReady. The listener is one-shot, and the view's rows are cleared when the mediator is
 * removed.
 */
using Assets.Scripts.Service;
using Assets.Scripts.Service.Achievements;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Menu.Profile
{
    public class AchievementsTabMediator : EventMediator
    {
        [Inject]
        public AchievementsTabView view { get; set; }

        [Inject]
        public IAcvievementsService achService { get; set; }

        public override void OnRegister()
        {
            // The listener is added before Load so that a DataReady dispatched during Load is not
            // missed.
            dispatcher.AddListener(AcvievementsEvent.DataReady, OnDataReady);
            achService.Load();
        }

        private void OnDataReady(IEvent payload)
        {
            // One-shot: removed on the first DataReady, so a later signal does not add duplicate
            // rows.
            dispatcher.RemoveListener(AcvievementsEvent.DataReady, OnDataReady);

            foreach (AcvievementVo achievmentVo in achService.List)
            {
                view.Add(achievmentVo);
            }
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(AcvievementsEvent.DataReady, OnDataReady);
            view.Clear();
        }
    }
}
