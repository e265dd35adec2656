/*
 * Runs the pause screen. On registration it wires the view's five button events to handlers,
 * cancels the RSG timer and asks the exhaust effect to stop. It may also show an interstitial ad
 * and disables the main camera's post-process effects. Each handler returns early while
 * _interactive is false. Otherwise it dispatches the matching navigation events and, for every
 * button except extra settings, destroys the pause screen's GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using Assets.Scripts.Event;
using Assets.Scripts.Enum;
using strange.extensions.dispatcher.api;
using NordeTia;
using Assets.Scripts.Model;

namespace Assets.Scripts.View.Game
{
	public class PauseScreenMediator : EventMediator
	{
		private bool isRegistered = false;
		/// <summary>
		/// Gate checked by every button handler. Only OnAdOpening clears it, and AutoActivate sets
		/// it back after one second.
		/// </summary>
		private bool _interactive = true;
		
		[Inject]
		public IApplicationLogger applicationLogger { get; set; }
		
		[Inject]
		public ILevelModel levelModel { get; set; }

		[Inject]
		public PauseScreenView view { get; set; }

		[Inject]
		public IGameModel gameModel { get; set; }

		public override void OnRegister()
		{
			view.dispatcher.AddListener(PauseScreenEvent.Resume, OnResume);
			view.dispatcher.AddListener(PauseScreenEvent.Retry, OnRetry);
			view.dispatcher.AddListener(PauseScreenEvent.ExtraSettings, OnExtraSettings);
			view.dispatcher.AddListener(PauseScreenEvent.MainMenu, OnMainMenu);
			view.dispatcher.AddListener(PauseScreenEvent.Settings, OnSettings);
			
			// Paired with the RequestRSGTimer dispatch in OnResume, which restarts the timer
			// cancelled here.
			dispatcher.Dispatch(TimerEvents.CancelRSGTimer);

			dispatcher.Dispatch(CarExhaustEvents.RequestImmediateExit);
			dispatcher.Dispatch(CarExhaustEvents.RequestStopExhaustAnim);

			// The ad appears only when Ads.IsAMinutePassed returns true, and the level index is
			// logged before it is shown.
			if(Ads.IsAMinutePassed())
			{
				applicationLogger.PauseGameInterstitialSeen(levelModel.CurrentLevelIndex);
				Ads.instance.ShowInterstitial();
				_interactive = true;
			}
			isRegistered = true;

			Camera.main.GetComponent<PostProcessEffects>().DisableEffects();
			
			StartCoroutine(AutoActivate());
		}
		
		/// <summary>
		/// Waits one second, then re-enables the buttons.
		/// </summary>
		IEnumerator AutoActivate()
		{
			yield return new WaitForSeconds(1f);
			_interactive = true;
		}

		/// <summary>
		/// Opens extra settings as a panel and keeps the pause screen, unlike OnSettings, which
		/// changes screen and destroys it.
		/// </summary>
		private void OnExtraSettings(IEvent payload)
		{
			if (!_interactive)
				return;
			dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.ExtraSettingsScreen);
		}

		private void OnMainMenu(IEvent payload)
		{
			if (!_interactive)
				return;
			
			// Time.timeScale is global, so it is reset to 1 before the garage load.
			Time.timeScale = 1f;
			
			dispatcher.Dispatch(GameEvent.LogQuitMainMenu);
			dispatcher.Dispatch(GameEvent.LoadGarage);
			// Both checkpoint fields live in the game model and outlive this screen, so they are
			// cleared before it is destroyed.
			gameModel.LastCheckPoint = null;
			gameModel.CheckPointUsed = false;
			
			Destroy(gameObject);
		}

		private void OnSettings(IEvent payload)
		{
			if (!_interactive)
				return;
			dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SettingsScreen);
			Destroy(gameObject);
		}

		private void OnRetry(IEvent payload)
		{
			if (!_interactive)
				return;
			
			dispatcher.Dispatch(GameEvent.LogLevelRestartCommand);
			// Retry clears only LastCheckPoint, leaving CheckPointUsed as it is, before LoadLevel
			// is dispatched.
			gameModel.LastCheckPoint = null;
			dispatcher.Dispatch(GameEvent.LoadLevel);
			Destroy(gameObject);
		}
		
		private void OnResume(IEvent payload)
		{
			if (!_interactive)
				return;

			dispatcher.Dispatch(TimerEvents.RequestRSGTimer);

			Destroy(gameObject);
		}

		private void OnAdClosed()
		{
			_interactive = true;
		}

		private void OnAdOpening()
		{
			_interactive = false;
			StartCoroutine(AutoActivate());
		}

		/// <summary>
		/// Removes the five listeners added in OnRegister.
		/// </summary>
		public override void OnRemove()
		{
			view.dispatcher.RemoveListener(PauseScreenEvent.Resume, OnResume);
			view.dispatcher.RemoveListener(PauseScreenEvent.Retry, OnRetry);
			view.dispatcher.RemoveListener(PauseScreenEvent.ExtraSettings, OnExtraSettings);
			view.dispatcher.RemoveListener(PauseScreenEvent.MainMenu, OnMainMenu);
			view.dispatcher.RemoveListener(PauseScreenEvent.Settings, OnSettings);
		}
	}
}
