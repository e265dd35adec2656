/*
 * Wires RouteCamera into the application event bus. On register it initializes the view and
 * centres it on the player's last played level. It forwards the view's init and touch-move events
 * to the context dispatcher, and turns RequestMoveToNextPage into paging calls on the view.
 */
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Menu.Level
{
    public class RouteCameraMediator : EventMediator
    {
        [Inject]
        public RouteCamera view { get; set; }
        [Inject]
        public ILevelModel levelModel { get; set; }
        [Inject]
        public IPlayerModel playerModel { get; set; }

        public override void OnRegister()
        {
            // Init has to come first, because Center's clamp relies on the limit rectangle that
            // Init sets.
            view.Init();
            view.Center(playerModel.LastPlayedLevel, levelModel.UnlockLevel);

            dispatcher.AddListener(RouteCameraEvents.RequestMoveToNextPage, OnReqNextPage);

			// Both view events are relayed unchanged, so other listeners receive the same payload:
			// the camera, or the x distance still to travel.
			view.dispatcher.AddListener(RouteCameraEvents.OnRouteCameraInit, OnRouteCameraInit);
			view.dispatcher.AddListener(RouteCameraEvents.MovedWithTouch, OnMovedWithTouch);
		}

        private void OnRouteCameraInit(IEvent payload)
        {
			dispatcher.Dispatch(RouteCameraEvents.OnRouteCameraInit,payload.data);
        }

		private void OnMovedWithTouch(IEvent payload)
		{
			dispatcher.Dispatch(RouteCameraEvents.MovedWithTouch,payload.data);
		}

        private void OnReqNextPage(IEvent payload)
        {
            // The payload must be an int paging factor, or this cast throws.
            view.GotoNextPage((int)payload.data);
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(RouteCameraEvents.RequestMoveToNextPage, OnReqNextPage);
        }
    }
}
