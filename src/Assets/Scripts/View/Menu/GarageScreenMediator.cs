/*
 * Runs the garage screen. It fills the view with currency, message count, username, level and
 * whether the current vehicle is owned. It turns the view's button events into sounds, screen
 * changes, popups or a race start, and screen-changing handlers dispatch ChangeScreen and then
 * destroy this screen object. The screen also hides itself while an ad is open, refreshes soft
 * currency on CoinChanged and rechecks ownership on VehicleChanged. Next starts the route scene
 * only for an owned vehicle whose damage is below the configured maximum.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service.Ad.Enums;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Assets.Scripts.Service.BackEnd;

namespace Assets.Scripts.View.Menu
{
	public class GarageScreenMediator : EventMediator
	{
		[Inject]
		public GarageScreenView view { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public ILevelModel levelModel { get; set; }

		[Inject]
		public Model.Message.IMessageModel messageModel { get; set; }

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		[Inject]
		public ISceneModel sceneModel { get; set; }

		[Inject]
		public IBackEndService backEndService { get; set; }

		public override void OnRegister()
		{
			view.dispatcher.AddListener(GarageScreenEvent.Next, OnNext);
			view.dispatcher.AddListener(GarageScreenEvent.Settings, OnSettings);
			view.dispatcher.AddListener(GarageScreenEvent.Quit, OnQuit);
			view.dispatcher.AddListener(GarageScreenEvent.Messages, OnMessages);
			view.dispatcher.AddListener(GarageScreenEvent.Profile, OnProfile);

			view.dispatcher.AddListener(GarageScreenEvent.AddHardCurrency, OnAddHardCurrency);
			view.dispatcher.AddListener(GarageScreenEvent.AddSoftCurrency, OnAddSoftCurrency);
			view.dispatcher.AddListener(GarageScreenEvent.Invalid, OnInvalid);
			view.dispatcher.AddListener(GarageScreenEvent.OtherGames, OnOtherGames);

			view.dispatcher.AddListener(ScreenEvent.OpenTab, onOpenTab);
			
			dispatcher.AddListener(GameEvent.CoinChanged, OnCoinChanged);
			dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);
			dispatcher.AddListener(AdEvent.AdOpening, OnAdOpening);

			dispatcher.AddListener(GameEvent.VehicleChanged, OnVehicleChanged);

			// Initial values are read once the listeners are in place. OnVehicleChanged is called
			// directly with null, which it ignores, to set the first ownership state.
			view.SelectedShop = sceneModel.GarageShopType;
			view.SoftCurrency = playerModel.Coin;
			view.HardCurrency = playerModel.HardCurrency;
			view.MessageCount = messageModel.UnreadMessageCount;
			view.Username = backEndService.Username;
			view.Level = playerModel.Level;
			OnVehicleChanged(null);
		}

		private void OnOtherGames(IEvent payload)
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Dalvenia+Games");
		}

		private void onOpenTab(IEvent payload)
		{
			// The tab request is passed on unchanged to the global dispatcher.
			dispatcher.Dispatch(ScreenEvent.OpenTab, payload);
		}

		private void OnInvalid(IEvent payload)
		{
			dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
		}

		private void OnVehicleChanged(IEvent payload)
		{
			// A null state means the player does not own the current car, which clears
			// HasSelectedCar.
			VehicleStateVo state = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
			view.HasSelectedCar = state != null;

		}

		private void OnAddSoftCurrency(IEvent payload)
		{
			dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
			dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.StoreScreen);
			// Destroying the object after dispatching ChangeScreen removes the garage while the
			// store screen opens.
			Destroy(gameObject);
		}

		private void OnAddHardCurrency(IEvent payload)
		{
			dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
			dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.StoreScreen);

			Destroy(gameObject);
		}


		private void OnProfile(IEvent payload)
		{
			dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
			dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.ProfileScreen);
			Destroy(gameObject);
		}

		private void OnMessages(IEvent payload)
		{
			dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
			dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.MessagesScreen);
			Destroy(gameObject);
		}

		/// <summary>
		/// These handlers take no payload; the dispatcher accepts callbacks without one.
		/// </summary>
		private void OnAdOpening()
		{
			gameObject.SetActive(false);
		}

		private void OnAdClosed()
		{
			gameObject.SetActive(true);
		}

		/// <summary>
		/// Only the soft currency is refreshed; hard currency keeps the value read on register.
		/// </summary>
		private void OnCoinChanged()
		{
			view.SoftCurrency = playerModel.Coin;
		}

		private void OnQuit(IEvent payload)
		{
			dispatcher.Dispatch(GameEvent.Quit);
		}

		private void OnSettings(IEvent payload)
		{
			dispatcher.Dispatch(PopupEvents.ShowPopupRequest, Popups.Settings);
		}

		private void OnNext(IEvent payload)
		{
			VehicleStateVo vehicle = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
			// A vehicle with no player state cannot be raced, so the click only plays the invalid
			// sound.
			if(vehicle == null)
			{
				dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
				return;
			}
			// At or above MaxCarDamage the damaged-vehicle popup opens instead of the race.
			if(vehicle.Damage >= GameConfig.MaxCarDamage)
			{
				dispatcher.Dispatch(PopupEvents.ShowPopupRequest, Popups.VehicleDamaged);
			}
			else 
			{
				// The chosen car is stored and saved first. Then the level index is taken from the
				// player's NextLevelIndex, the loading screen is requested and the route scene is
				// loaded.
				playerModel.SelectedCarId = vehicleModel.CurrentVehicle.Id;
				dispatcher.Dispatch(GameEvent.SaveGame);
				dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
				levelModel.CurrentLevelIndex = playerModel.NextLevelIndex;
				dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
				sceneModel.LoadScene("route", SceneLayer.Middle);
				Destroy(gameObject);
			}
		}

		public override void OnRemove()
		{
			view.dispatcher.RemoveListener(GarageScreenEvent.Next, OnNext);
			view.dispatcher.RemoveListener(GarageScreenEvent.Settings, OnSettings);
			view.dispatcher.RemoveListener(GarageScreenEvent.Quit, OnQuit);
			view.dispatcher.RemoveListener(GarageScreenEvent.Messages, OnMessages);
			view.dispatcher.RemoveListener(GarageScreenEvent.Profile, OnProfile);

			view.dispatcher.RemoveListener(GarageScreenEvent.AddHardCurrency, OnAddHardCurrency);
			view.dispatcher.RemoveListener(GarageScreenEvent.AddSoftCurrency, OnAddSoftCurrency);
			view.dispatcher.RemoveListener(GarageScreenEvent.Invalid, OnInvalid);
			view.dispatcher.RemoveListener(GarageScreenEvent.OtherGames, OnOtherGames);

			dispatcher.RemoveListener(GameEvent.CoinChanged, OnCoinChanged);
			dispatcher.RemoveListener(AdEvent.AdClosed, OnAdClosed);
			dispatcher.RemoveListener(AdEvent.AdOpening, OnAdOpening);

			dispatcher.RemoveListener(GameEvent.VehicleChanged, OnVehicleChanged);
		}
	}
}
