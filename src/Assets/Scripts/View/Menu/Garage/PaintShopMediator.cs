/*
 * Runs the paint shop: it fills the color grid from the player's inventory, previews a clicked
 * color on the current vehicle, and sells unowned colors for coins. A click on a color button
 * dispatches ChangeColor and then ClickColor. ChangeColor sets the model color, asks for a
 * preview, and saves the color on the vehicle if it is owned. ClickColor remembers the color and
 * shows the buy button only when the color is not yet owned. OnPaint then charges the price of the
 * remembered color. It records vehicleModel.Color, which matches the remembered color because
 * ChangeColor runs first on the same click.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service;
using Assets.Scripts.Service.Ad.Enums;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Menu.Garage
{
	public class PaintShopMediator : EventMediator
	{
		[Inject]
		public InventoryService inventoryService { get; set; }

		[Inject]
		public PaintShopView view { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public ILevelModel levelModel { get; set; }

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		[Inject]
		public IScreenModel screenModel { get; set; }

		[Inject]
		public IApplicationLogger applicationLogger { get; set; }

		private ScriptableObjects.VehicleColor selectedColor;

		public override void OnRegister()
		{
			if (!gameObject.activeSelf)
				return;

			// The buy button stays hidden until a color is clicked, because nothing is selected
			// yet.
			view.BuyButton.SetActive(false);
			view.dispatcher.AddListener(PaintShopEvent.ClickColor, OnClickColor);
			view.dispatcher.AddListener(PaintShopEvent.ChangeColor, OnChangeColor);
			view.dispatcher.AddListener(PaintShopEvent.Paint, OnPaint);
			view.FillItems(playerModel.Inventory);
		}

		private void OnClickColor(IEvent payload)
		{
			selectedColor = (ScriptableObjects.VehicleColor)payload.data;
			// The buy button is shown only for colors the inventory does not already hold.
			view.BuyButton.SetActive(!playerModel.Inventory.HaveItem(ItemType.Paintings, ((ScriptableObjects.VehicleColor)payload.data).id));
			// The label joins the localized "BuyButton" text and the color's price string with a
			// space.
			view.BuyButtonText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("BuyButton") + " " + selectedColor.GetPriceString();
			dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
		}

		private void OnPaint(IEvent payload)
		{
			int price = selectedColor.CoinPrice;

			if (selectedColor != null && playerModel.HasCash(price))
			{
				playerModel.CashOut(price);

				VehicleStateVo vehicleStateVo =  playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
				vehicleStateVo.Color = vehicleModel.Color.id;

				applicationLogger.ColorPurchased(selectedColor.id, levelModel.LastPlayedLevelIndex, price);

				inventoryService.BuyItem(ItemType.Paintings, vehicleModel.Color.id);
				// The grid is cleared before it is refilled, so the bought color shows its tick
				// without leaving duplicate buttons.
				view.RemoveItems();
				view.FillItems(playerModel.Inventory);
				view.BuyButton.SetActive(false);
				dispatcher.Dispatch(GameEvent.SaveGame);
			}
			else if (selectedColor != null && !playerModel.HasCash(price))
			{
				dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
				screenModel.ShowEarnCoinPanel(OnConfirmEarnCoin);
			}
		}

		private void OnConfirmEarnCoin()
		{
			dispatcher.Dispatch(AdEvent.ShowRewardedAd, RewardType.Coin);
		}

		private void OnChangeColor(IEvent payload)
		{
			vehicleModel.Color = (ScriptableObjects.VehicleColor)payload.data;
			dispatcher.Dispatch(PaintShopEvent.PreviewColor, (ScriptableObjects.VehicleColor)payload.data);

			// The previewed color is stored on the vehicle only if the player owns it, so an
			// unowned color is shown but not applied.
			if (playerModel.Inventory.HaveItem(ItemType.Paintings, ((ScriptableObjects.VehicleColor)payload.data).id)) {
				VehicleStateVo vehicleStateVo = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
				vehicleStateVo.Color = vehicleModel.Color.id;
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
			// On disable the buttons are removed and EndPreviewColor is dispatched, so listeners
			// can end the preview that OnChangeColor started.
			view.RemoveItems();
			dispatcher.Dispatch(PaintShopEvent.EndPreviewColor);

			view.dispatcher.RemoveListener(PaintShopEvent.ClickColor, OnClickColor);
			view.dispatcher.RemoveListener(PaintShopEvent.ChangeColor, OnChangeColor);
			view.dispatcher.RemoveListener(PaintShopEvent.Paint, OnPaint);
		}
	}
}
