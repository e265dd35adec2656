/*
 * Drives the route line view once it registers. If the level model flags an unlock, the dots
 * animate up to the player's last level; otherwise they appear at once. When the animation ends,
 * the last played level is set to the last level index and LevelUnlocked is dispatched.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Entity
{
    public class RouteLineMediator : EventMediator 
    {
        [Inject]
        public RouteLineView view { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(RouteLineViewEvent.AnimationEnd, OnAnimationEnd);

            if (levelModel.UnlockLevel)
            {
                view.MoveTo(playerModel.LastLevelIndex);
            }
            else
            {
                // JumpTo never dispatches AnimationEnd, so on this path the last played level is
                // not updated and no unlock event is sent.
                view.JumpTo(playerModel.LastLevelIndex);
            }
        }

        private void OnAnimationEnd(IEvent payload)
        {
            playerModel.LastPlayedLevel = playerModel.LastLevelIndex;
            dispatcher.Dispatch(GameEvent.LevelUnlocked);
        }

        public override void OnRemove()
        {
            // Stops any reveal coroutine that is still running before the listener is removed.
            view.Dispose();
            view.dispatcher.RemoveListener(RouteLineViewEvent.AnimationEnd, OnAnimationEnd);
        }
    }
}
