/*
 * Drives one upgrade button in the garage: it shows the owned level and the next price of one
 * upgrade type for the current vehicle, and on click either opens a purchase confirmation panel
 * or, when the player lacks cash, offers coins through a rewarded ad. Init reads prices from the
 * vehicle model's upgrade map and the owned level from the player's vehicle state. OnUpgrade fills
 * the shared screen model and sets OnConfirmPurchase as its confirm callback. That callback pays,
 * raises the stored level, saves and calls Init again to redraw the button.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Enums;
using Assets.Scripts.Model.Vo;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Assets.Scripts.View.Menu.Garage.Upgrade
{
	public class UpgradeButtonMediator : EventMediator
	{
		[Inject]
		public UpgradeButtonView view { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		[Inject]
		public IScreenModel screenModel { get; set; }

		public override void OnRegister()
		{
			view.dispatcher.AddListener(UpgradeButtonEvent.Upgrade, OnUpgrade);
			Init();
		}

		/// <summary>The shop shows the car selected since it was last shown.</summary>
		public override void OnEnabled()
		{
			Init();
		}

		private void Init()
		{
			VehicleStateVo vehicle = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
			UpgradeVo upgradeVo = vehicleModel.CurrentVehicle.UpdrageMap[view.Type];

			// A vehicle with no player state is not owned, so the button keeps whatever values it
			// already shows.
			if(vehicle == null)
			{
				return;
			}

			if(vehicle.Updrages.ContainsKey(view.Type))
			{
				view.Level = vehicle.Updrages[view.Type];
				// The stored level counts upgrades bought and is also the index of the next price,
				// so with a three-price list level 3 means full: the button is disabled and no
				// price is written.
				view.Disabled = view.Level == upgradeVo.PriceList.Count;
				if(!view.Disabled)
				{
					view.Price = upgradeVo.PriceList[view.Level].ToString();
				}
			}
			else 
			{
				// No entry for this type means nothing has been bought yet, so the first price is
				// shown.
				view.Level = 0;
				view.Price = upgradeVo.PriceList[0].ToString();
			}
		}

		private void OnUpgrade()
		{
			if(view.Disabled)
			{
				return;
			}

			UpgradeVo upgradeVo = vehicleModel.CurrentVehicle.UpdrageMap[view.Type];
			
			// Cash is only checked here; coins are taken in OnConfirmPurchase once the player
			// confirms.
			if(playerModel.HasCash(upgradeVo.PriceList[view.Level]))
			{
				dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

				string upgradeName = SmartLocalization.LanguageManager.Instance.GetTextValue(view.Type.ToString());
				UpgradeVo nextPriceVo = vehicleModel.CurrentVehicle.UpdrageMap[view.Type];

				screenModel.PanelName = PanelName.PurchaseUpgrade;
				// Callbacks are cleared before OnConfirm is set, so the shared panel keeps no
				// callback left from another caller.
				screenModel.ClearCallbacks();
				screenModel.OnConfirm = OnConfirmPurchase;

				// Title and description show the level being bought, one past the current one,
				// e.g. level 1 shows 2.
				screenModel.Title = string.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("UpgradeBuyTitle"), upgradeName, view.Level + 1);
				screenModel.Description = string.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("UpgradeBuyDescription"),
				                                        upgradeName, view.Level + 1, nextPriceVo.PriceList[view.Level]);
				screenModel.ButtonLabel = nextPriceVo.PriceList[view.Level].ToString();
				dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.PurchasePanel);
			}
			else 
			{
				dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
				screenModel.ShowEarnCoinPanel(OnConfirmEarnCoin);
			}
		}

		private void OnConfirmPurchase()
		{
			// TryGetValue leaves level at 0 when the type has no entry, so the first purchase
			// stores 1.
			playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id).Updrages.TryGetValue(view.Type, out int level);
			UpgradeVo upgradeVo = vehicleModel.CurrentVehicle.UpdrageMap[view.Type];

			if(playerModel.CashOut(upgradeVo.PriceList[view.Level]))
			{
				level++;
				playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id).Updrages[view.Type] = level;
				dispatcher.Dispatch(GameEvent.SaveGame);
				// Init redraws the bar and price from the new level, and disables the button once
				// the list is used up.
				Init();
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

		public override void OnRemove()
		{
			view.dispatcher.RemoveListener(UpgradeButtonEvent.Upgrade, OnUpgrade);
		}
	}
}
