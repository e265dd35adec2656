/*
 * Maps context-wide events onto the garage camera controller. A focus event carrying a GameObject
 * starts FocusObject, and the end of a vinyl preview releases the camera. Opening a tab shifts the
 * camera sideways. Popup events and explicit lock and unlock events toggle the locked flag.
 */
using Assets.Scripts.View.Menu;
using Assets.Scripts.View.Menu.Garage;
using strange.extensions.mediation.impl;
using UnityEngine;
using Assets.Scripts.Event;

namespace Assets.Scripts.View.Garage
{
	public class GarageCameraMediator : EventMediator
	{
        [Inject]
        public GarageCameraController view { get; set; }
        
		public override void OnRegister()
		{
			dispatcher.AddListener(GameEvent.CameraFocus, OnCameraFocus);
			dispatcher.AddListener(VinylShopEvent.EndPreviewVinyl, OnCameraRelease);
			dispatcher.AddListener(ScreenEvent.OpenTab, onOpenTab);
            // Popup events go straight to the controller's own handlers, which set or clear
            // locked.
            dispatcher.AddListener(PopupEvents.PopupOpened, view.OnPopupOpened );
            dispatcher.AddListener(PopupEvents.PopupClosed, view.OnPopupClosed );
			dispatcher.AddListener(GameEvent.LockGarageCamera, OnLockCamera);
			dispatcher.AddListener(GameEvent.UnlockGarageCamera, OnUnlockCamera);
		}

		private void OnUnlockCamera(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
		{
			view.locked = false;
		}

		private void OnLockCamera(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
		{
			view.locked = true;
		}

		private void onOpenTab(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
		{
			// The payload must be a ShopType. Paint and Vinyl tabs tween xShift to -0.6, moving
			// the camera 0.6 to the right, and every other tab recentres it at 0.
			ShopType data = (ShopType)payload.data;
			if (data == ShopType.Paint || data == ShopType.Vinyl) view.MoveToTarget(-0.6f);
			else view.MoveToTarget(0f);
		}

		private void OnCameraRelease(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
		{
			view.CameraRelease();
		}

		private void OnCameraFocus(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
		{
			// The payload must be the GameObject to focus on, since the cast throws for any other
			// type.
			GameObject data = (GameObject)payload.data;
				
			view.FocusObject (data);
		}

		public override void OnRemove()
		{
		}
	}
}
