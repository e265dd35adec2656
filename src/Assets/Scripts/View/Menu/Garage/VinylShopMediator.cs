/*
 * Connects the vinyl shop view to the rest of the game. Category and preview choices from the view
 * are re-dispatched on the global dispatcher. A buy charges a fixed price, records the vinyl id
 * for its category on the current vehicle's state, and saves. Listeners follow the object's active
 * state through OnEnable and OnDisable, and removal also clears the view's items and ends any
 * preview.
 */
using System.Collections.Generic;
using Assets.Scripts.View.Car;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Assets.Scripts.View.Menu.Garage
{
	public class VinylShopMediator : EventMediator
	{
		/// <summary>
		/// Every vinyl costs this same amount of coins; no per-item price is read.
		/// </summary>
		private int _decalPrice = 100;

		[Inject]
		public VinylShopView view { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		public override void OnRegister()
		{
			if(! gameObject.activeSelf)
			{
				return;
			}
			view.dispatcher.AddListener(VinylShopEvent.PreviewVinyl, OnPreviewVinyl);
			view.dispatcher.AddListener(VinylShopEvent.Buy, OnBuyVinyl);
			view.dispatcher.AddListener(VinylShopEvent.OnCategorySelect, OnCategorySelect);

			view.OnMediatorRegister();
		}

		private void OnCategorySelect(IEvent payload)
		{
			dispatcher.Dispatch(VinylShopEvent.OnCategorySelect, payload);
		}

		private void OnPreviewVinyl(IEvent payload)
		{
			dispatcher.Dispatch(VinylShopEvent.PreviewVinyl, payload);
		}

		private void OnBuyVinyl(IEvent payload)
		{
			VehicleVinylItem purchasedVinyl = (VehicleVinylItem)payload.data;
			
			if(playerModel.HasCash(_decalPrice))
			{
				playerModel.CashOut(_decalPrice);
				VehicleStateVo vehicle = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
				if(vehicle.Vinyls == null)
				{
					// Vinyls can be null in the stored state, so the map is created on the first
					// purchase. Each category holds one id, so a second purchase in a category
					// replaces the first.
					vehicle.Vinyls = new Dictionary<VehicleVinylCategories, string>();
				}
				vehicle.Vinyls[purchasedVinyl.category] = purchasedVinyl.Id;
				dispatcher.Dispatch(Event.GameEvent.SaveGame);
			}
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

		public override void OnRemove()
		{
			view.RemoveItems();

			dispatcher.Dispatch(VinylShopEvent.EndPreviewVinyl);

			view.dispatcher.RemoveListener(VinylShopEvent.PreviewVinyl, OnPreviewVinyl);
			view.dispatcher.RemoveListener(VinylShopEvent.Buy, OnBuyVinyl);
			view.dispatcher.RemoveListener(VinylShopEvent.OnCategorySelect, OnCategorySelect);
		}
	}
}
