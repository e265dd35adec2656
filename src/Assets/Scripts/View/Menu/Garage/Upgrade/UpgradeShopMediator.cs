/*
 * Hides the upgrade shop while an ad is on screen and shows it again when the ad closes. Listeners
 * are added on register and in Unity's OnEnable, and removed in OnDisable and on removal, so they
 * follow the object's active state. OnRegister returns early for an inactive object.
 */
using Assets.Scripts.Service.Ad.Enums;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Assets.Scripts.View.Menu.Garage.Upgrade
{
	public class UpgradeShopMediator : EventMediator
	{
		[Inject]
		public UpgradeShopView view { get; set; }

		[Inject]
		public Model.IPlayerModel playerModel { get; set; }

		[Inject]
		public Model.IVehicleModel vehicleModel { get; set; }

		public override void OnRegister()
		{
			// An inactive object adds no listeners here; they are added when OnEnable calls this
			// again.
			if(! gameObject.activeSelf)
			{
				return;
			}
			view.dispatcher.AddListener(UpgradeShopEvent.Back, OnBack);

			dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);
			dispatcher.AddListener(AdEvent.AdOpening, OnAdOpening);
		}

		[UsedImplicitly]
		private void OnEnable()
		{
			OnRegister();
		}

		[UsedImplicitly]
		private void OnDisable()
		{
			OnRemove();
		}

		private void OnBack(IEvent payload)
		{
			
		}

		private void OnAdOpening(IEvent payload)
		{
			// Unity's overloaded null check is false for a destroyed object, so a late ad event
			// then does nothing.
			if(gameObject != null)
			{
				gameObject.SetActive(false);
				// OnDisable removed the listeners; the ad's close has to show the shop again.
				dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);
			}
		}

		private void OnAdClosed(IEvent payload)
		{
			if(gameObject != null)
			{
				gameObject.SetActive(true);
			}
		}

		public override void OnRemove()
		{
			view.dispatcher.RemoveListener(UpgradeShopEvent.Back, OnBack);

			dispatcher.RemoveListener(AdEvent.AdClosed, OnAdClosed);
			dispatcher.RemoveListener(AdEvent.AdOpening, OnAdOpening);
		}
	}
}
