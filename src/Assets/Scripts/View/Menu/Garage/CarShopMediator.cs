/*
 * Drives the garage car shop screen by turning the view's button events and global game, ad and
 * network events into model calls and new dispatches. On register it syncs the gift button, the
 * reward label, the upgrade sliders and the price for the current vehicle. It also starts two
 * endless coroutines: one refreshes the gift countdown every half second, and the other enables
 * the watch-ad button when a rewarded video is available. A purchase goes from OnBuy to a
 * confirmation panel whose confirm callback is OnConfirmPurchase. When cash is short, both steps
 * lead to the earn-coin panel and a rewarded coin ad. OnEnable and OnDisable forward to OnRegister
 * and OnRemove, so listeners are added again each time the object is shown.
 */
using System.Collections;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service;
using Assets.Scripts.Service.Ad.Enums;
using Assets.Scripts.Service.NetConnection;
using JetBrains.Annotations;
using SmartLocalization;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu.Garage
{
	public class CarShopMediator : EventMediator
	{
		[Inject]
		public CarShopView view {  get; set; }

		[Inject]
		public IGameModel gameModel { get; set; }

		[Inject]
		public IScreenModel screenModel { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		[Inject]
		public INetConnectionService netConnectionService { get; set; }

		[Inject]
		public Assets.Scripts.Model.Reward.IRewardModel rewardModel { get; set; }

		[Inject]
		public IApplicationLogger applicationLogger { get; set; }

		public override void OnRegister()
		{
			// When the mediator is registered on an inactive object, setup is skipped here and
			// happens later through OnEnable, when the object becomes active.
			if (!gameObject.activeSelf)
				return;

			if (view == null)
				return;

			view.dispatcher.AddListener(CarShopEvent.Buy, OnBuy);
			view.dispatcher.AddListener(CarShopEvent.EarnCoin, OnEarnCoin);
			view.dispatcher.AddListener(CarShopEvent.Previous, OnPrevious);
			view.dispatcher.AddListener(CarShopEvent.Next, OnNext);
			view.dispatcher.AddListener(CarShopEvent.Gift, OnGift);
			view.dispatcher.AddListener(CarShopEvent.Photo, OnPhoto);
			view.dispatcher.AddListener(CarShopEvent.RateUs, OnRateUs);
			dispatcher.AddListener(GameEvent.HideRateUsButton, OnHideRateUsButton);
			dispatcher.AddListener(GameEvent.VehicleChanged, OnVehicleChanged);
			dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);
			dispatcher.AddListener(AdEvent.AdOpening, OnAdOpening);
			dispatcher.AddListener(NetConnectionEvent.StatusChanged, OnNetStatusChanged);

			// The handlers are called directly so the view shows the current network and vehicle
			// state without waiting for the next event.
			OnNetStatusChanged();
			OnVehicleChanged();

			// The watch button starts disabled and only becomes clickable once CheckVideoAvailable
			// finds a rewarded video.
			view.WatchButton.GetComponent<Button>().interactable = false;

			// The rate-us button is hidden if the settings turn it off or the player was already
			// prompted in this screen model.
			if (!playerModel.Settings.ShowRateUs || screenModel.RateUsAdviced)
			{
				view.RateUsButton.SetActive(false);
			}

			// Unity stops these coroutines when the GameObject is deactivated, so each activation
			// starts a fresh pair.
			StartCoroutine(CheckVideoAvailable());
			StartCoroutine(UpdateRewardTime());
		}

		private void OnHideRateUsButton(IEvent payload)
		{
			view.RateUsButton.SetActive(false);
		}

		private void OnRateUs(IEvent payload)
		{
			dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.RateUsPanel);
		}

		private IEnumerator UpdateRewardTime()
		{
			// The next reward time is validated once before polling, so RemainingTime is current
			// from the first tick.
			rewardModel.ValidateNextRewardTime();

			while (true)
			{
				yield return new WaitForSeconds(0.5f);

				// GiftTime takes the remaining seconds, so the countdown label changes at most
				// every 0.5 s.
				view.GiftTime = rewardModel.RemainingTime;
			}
		}

		private IEnumerator CheckVideoAvailable()
		{
			while (true)
			{
				// This loop only turns the button on. OnEarnCoin turns it off after a request, and
				// a later poll turns it back on when another video is ready.
				if (NordeTia.Ads.instance.IsRewardedAvailable())
				{
					view.WatchButton.GetComponent<Button>().interactable = true;
				}

				yield return new WaitForSeconds(10f);
			}
		}

		private void OnNetStatusChanged()
		{
			// The gift button is visible only while the network is available, and its countdown is
			// refreshed only in that case.
			view.GiftButton.SetActive(netConnectionService.Available);

			if (netConnectionService.Available)
			{
				view.GiftTime = rewardModel.RemainingTime;
			}

			// The reward label always shows the fixed coin prize from the config, whatever the
			// network state.
			view.RewardAmountLabel.text = Assets.Scripts.Config.GameConfig.garageWatchAdCoinPrize.ToString();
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

		private IEnumerator TickTime()
		{
			// Uses realtime seconds, so a paused timescale does not slow it, and it reschedules
			// itself until the reward is ready.
			yield return new WaitForSecondsRealtime(1f);
			view.GiftTime = rewardModel.RemainingTime;
			if (!rewardModel.IsReady)
			{
				StartCoroutine(TickTime());
			}
		}

		private void OnPhoto(IEvent payload)
		{
			dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.PhotoScreen);
		}

		private void OnGift(IEvent payload)
		{
			dispatcher.Dispatch(PopupEvents.ShowPopupRequest, Popups.DailyReward);
		}

		private void OnNext(IEvent payload)
		{
			dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
			// The loader is shown before the model switches vehicles, so it covers the swap.
			dispatcher.Dispatch(ScreenEvent.ShowLoader);
			vehicleModel.NextVehicle();
		}

		private void OnPrevious(IEvent payload)
		{
			dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
			dispatcher.Dispatch(ScreenEvent.ShowLoader);
			vehicleModel.PreVehicle();
		}

		private void OnAdOpening()
		{
			if (gameObject != null)
			{
				// The shop GameObject is hidden while an ad is opening, and OnAdClosed shows it
				// again.
				gameObject.SetActive(false);
			}
		}

		private void OnAdClosed()
		{
			if (gameObject != null)
			{
				gameObject.SetActive(true);
			}
		}

		private void OnVehicleChanged()
		{
			// A null result means the player does not own the current vehicle, and that decides
			// whether the price or owned upgrades are shown.
			VehicleStateVo vehicleStateVo = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);

			// Each slider first gets its type's maximum and the vehicle's base value, which is
			// what an unowned car displays.
			view.EngineSlider.maxValue = vehicleModel.UpgradeMaxValueByType(UpgradeType.Engine);
			view.EngineSlider.value = vehicleModel.CurrentVehicleUpgradeBaseValueByType(UpgradeType.Engine);
			view.BrakesSlider.maxValue = vehicleModel.UpgradeMaxValueByType(UpgradeType.Brakes);
			view.BrakesSlider.value = vehicleModel.CurrentVehicleUpgradeBaseValueByType(UpgradeType.Brakes);
			view.TiresSlider.maxValue = vehicleModel.UpgradeMaxValueByType(UpgradeType.Tires);
			view.TiresSlider.value = vehicleModel.CurrentVehicleUpgradeBaseValueByType(UpgradeType.Tires);
			view.FuelTankSlider.maxValue = vehicleModel.UpgradeMaxValueByType(UpgradeType.FuelTank);
			view.FuelTankSlider.value = vehicleModel.CurrentVehicleUpgradeBaseValueByType(UpgradeType.FuelTank);

			if (vehicleStateVo == null)
			{
				// For an unowned car the price stays visible and the base slider values remain in
				// place.
				view.Price = vehicleModel.CurrentVehicle.Price;
				return;
			}

			// For an owned car the sliders are overwritten with the upgrade values stored in its
			// state. Price 0 then hides the price tag in CarShopView.
			view.EngineSlider.value = vehicleModel.CurrentVehicleUpgradeValueByType(UpgradeType.Engine, vehicleStateVo);
			view.BrakesSlider.value = vehicleModel.CurrentVehicleUpgradeValueByType(UpgradeType.Brakes, vehicleStateVo);
			view.TiresSlider.value = vehicleModel.CurrentVehicleUpgradeValueByType(UpgradeType.Tires, vehicleStateVo);
			view.FuelTankSlider.value = vehicleModel.CurrentVehicleUpgradeValueByType(UpgradeType.FuelTank, vehicleStateVo);
			view.Price = 0;
		}

		private void OnConfirmPurchase()
		{
			// CashOut reports whether the deduction succeeded. The check is repeated here because
			// the balance may have changed since OnBuy checked HasCash.
			if (playerModel.CashOut(vehicleModel.CurrentVehicle.Price))
			{
				applicationLogger.CarPurchased(vehicleModel.CurrentVehicle.Id, playerModel.LastLevelIndex, vehicleModel.CurrentVehicle.Price);
				playerModel.AddVehicle(new VehicleStateVo(vehicleModel.CurrentVehicle.Id));
				// The car's own paint is granted on purchase, so the paint shop lists it as owned.
				// It is only added if not already owned, which avoids a duplicate entry.
				if (!playerModel.Inventory.HaveItem(ItemType.Paintings, vehicleModel.CurrentVehicle.Color))
					playerModel.Inventory.AddItem(ItemType.Paintings, vehicleModel.CurrentVehicle.Color);
				dispatcher.Dispatch(GameEvent.SaveGame);
				// Re-dispatching VehicleChanged reruns OnVehicleChanged, which now finds the
				// vehicle owned, so it shows the upgrade values and hides the price.
				dispatcher.Dispatch(GameEvent.VehicleChanged);
			}
			else
			{
				dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
				screenModel.ShowEarnCoinPanel(OnConfirmEarnCoin);
			}
		}

		private void OnConfirmEarnCoin()
		{
			dispatcher.Dispatch(AdEvent.ShowRewardedAd, RewardType.Coin);
		}

		private void OnEarnCoin(IEvent payload)
		{
			dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
			dispatcher.Dispatch(AdEvent.ShowRewardedAd, RewardType.Coin);
			// The button is disabled right after an ad request, so it cannot be pressed again
			// until CheckVideoAvailable re-enables it.
			view.WatchButton.GetComponent<Button>().interactable = false;
		}

		private void OnBuy(IEvent payload)
		{
			VehicleStateVo vehicleStateVo = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
			// Buy only acts on cars the player does not own, so pressing it for an owned car does
			// nothing.
			if (vehicleStateVo == null)
			{
				if (playerModel.HasCash(vehicleModel.CurrentVehicle.Price))
				{
					screenModel.PanelName = PanelName.PurchaseCar;
					// The shared screen model is reused by other panels, so old callbacks are
					// cleared before OnConfirm is set. Otherwise a stale callback could run on
					// confirm.
					screenModel.ClearCallbacks();
					screenModel.OnConfirm = OnConfirmPurchase;
					screenModel.Title = vehicleModel.CurrentVehicle.Name.ToUpper();
					screenModel.Description = LanguageManager.Instance.GetTextValue("Sure");
					// The confirm button shows the car's price as its label, for example "1500"
					// for a car priced at 1500.
					screenModel.ButtonLabel = vehicleModel.CurrentVehicle.Price.ToString();
					dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.PurchasePanel);
				}
				else
				{
					dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
					screenModel.ShowEarnCoinPanel(OnConfirmEarnCoin);
				}
			}
		}

		/// <summary>
		/// Each listener added in OnRegister is removed here, so the next OnEnable does not
		/// register a handler twice.
		/// </summary>
		public override void OnRemove()
		{
			StopCoroutine(TickTime());
			view.dispatcher.RemoveListener(CarShopEvent.Buy, OnBuy);
			view.dispatcher.RemoveListener(CarShopEvent.EarnCoin, OnEarnCoin);
			view.dispatcher.RemoveListener(CarShopEvent.Previous, OnPrevious);
			view.dispatcher.RemoveListener(CarShopEvent.Next, OnNext);
			view.dispatcher.RemoveListener(CarShopEvent.Gift, OnGift);
			view.dispatcher.RemoveListener(CarShopEvent.Photo, OnPhoto);
			view.dispatcher.RemoveListener(CarShopEvent.RateUs, OnRateUs);
			dispatcher.RemoveListener(GameEvent.HideRateUsButton, OnHideRateUsButton);
			dispatcher.RemoveListener(GameEvent.VehicleChanged, OnVehicleChanged);
			dispatcher.RemoveListener(AdEvent.AdClosed, OnAdClosed);
			dispatcher.RemoveListener(AdEvent.AdOpening, OnAdOpening);
			dispatcher.RemoveListener(NetConnectionEvent.StatusChanged, OnNetStatusChanged);
		}
	}
}
