/*
 * Reloads the leaderboard each time the tab is enabled and fills LeaderboardTabView when the
 * service signals DataReady. It clears the rows when the tab is disabled, so switching tabs always
 * shows fresh data.
 */
using Assets.Scripts.Service;
using Assets.Scripts.Service.Leaderboard;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Menu.Profile
{
    public class LeaderboardTabMediator : EventMediator
    {
        [Inject]
        public LeaderboardTabView view { get; set; }

        [Inject]
        public ILeaderboardService leaderService { get; set; }

        public override void OnRegister()
        {
            // Nothing is requested while the tab is inactive; the load then happens through
            // OnEnable.
            if (!gameObject.activeSelf)
            {
                return;
            }
                
            dispatcher.AddListener(LeaderBoardEvent.DataReady, OnDataReady);
            // The view's Type selects which leaderboard is loaded.
            leaderService.Load(view.Type);
        }

        [UsedImplicitly]
        private void OnEnable()
        {
            // Each re-enable repeats the listener registration and the load.
            OnRegister();
        }

        [UsedImplicitly]
        private void OnDisable()
        {
            OnRemove();
        }

        private void OnDataReady(IEvent payload)
        {
            // One-shot, so a later DataReady cannot add a second copy of the rows.
            dispatcher.RemoveListener(LeaderBoardEvent.DataReady, OnDataReady);

            foreach (LeaderboardVo leaderboardVo in leaderService.List)
            {
                view.Add(leaderboardVo);
            }
        }

        public override void OnRemove()
        {
            // Clears only when the object is inactive, which is the case when called from its own
            // OnDisable.
            if (gameObject.activeSelf)
            {
                return;
            }
            view.Clear();
        }
    }
}
