/*
 * Runs the continue offer shown after a failed run: a ten-second countdown during which the player
 * can pay coins, watch a rewarded ad, retry, or close to the garage. OnRegister wires the view's
 * button events, fills the labels and starts the countdown, which re-arms itself every second and
 * opens the fail screen when time runs out. Each choice sets the checkpoint flags on the game
 * model, dispatches save or load events and destroys the panel. Watching an ad stops the countdown
 * and polls for the ad result instead.
 */
using System.Collections;
using Assets.Scripts.Config;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.NetConnection;
using SmartLocalization;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using NordeTia;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Panel
{
    public class ContinuePanelMediator : EventMediator
    {
        [Inject] public ContinuePanelView view { get; set; }
        [Inject] public IScreenModel screenModel { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }
        [Inject] public IGameModel gameModel { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public INetConnectionService netConnectionService { get; set; }
        [Inject] public IApplicationLogger applicationLogger { get; set; }

        /// <summary>
        /// Seconds left on the offer. The view shows it as mm:ss, and the countdown ends once it
        /// drops below zero.
        /// </summary>
        private int _time = 10;

        public override void OnRegister()
        {
            view.dispatcher.AddListener(ContinuePanelEvent.Pay, OnPay);
            view.dispatcher.AddListener(ContinuePanelEvent.Retry, OnRetry);
            view.dispatcher.AddListener(ContinuePanelEvent.Watch, OnWatch);
            view.dispatcher.AddListener(ContinuePanelEvent.Close, OnClose);

            dispatcher.Dispatch(GameEvent.PlayAudio, Enum.AudioClipType.Fail);
            view.LastCheckPointTimeLabel.text =
                LanguageManager.Instance.GetTextValue("ContinuePopupLastCheckPointDescription") + " " +
                TimeHelper.ConvertFloatToMMSSssFormat(
                    gameModel.CheckPointTimeRemaining);
            view.Price = GameConfig.checkPointContinuePrice;
            view.Time = _time;
            view.WatchButton.GetComponentInChildren<Button>().interactable = false;
            // The watch button is enabled here only if a rewarded ad is already loaded. The
            // countdown checks again every second, so the button can become enabled later when an
            // ad finishes loading.
            if (Ads.instance.IsRewardedAvailable())
            {
                view.WatchButton.GetComponent<Button>().interactable = true;
            }

            // Pay is enabled only when the player holds at least the continue price. Otherwise the
            // button keeps whatever state the prefab gives it.
            if (playerModel.HasCash(GameConfig.checkPointContinuePrice))
            {
                view.PayButton.GetComponent<Button>().interactable = true;
            }

            // The handle is kept so that OnWatch can stop the pending tick.
            timerRoutine = StartCoroutine(CountDownTick());
        }

        /// <summary>
        /// Leaves for the garage. The vehicle is disabled and the game is saved before the garage
        /// load is requested.
        /// </summary>
        private void OnClose(IEvent payload)
        {
            vehicleModel.Disable();
            dispatcher.Dispatch(GameEvent.SaveGame);
            dispatcher.Dispatch(GameEvent.LoadGarage);
            Destroy(gameObject);
        }

        private Coroutine timerRoutine;

        /// <summary>
        /// Each call runs one tick: it waits a second, decrements, then starts a fresh copy of
        /// itself and stores that handle in timerRoutine. Starting from 10, the label reads 9 after
        /// one second and 0 after ten seconds. On the eleventh tick _time becomes -1, the fail
        /// screen opens, and no new tick is started.
        /// </summary>
        private IEnumerator CountDownTick()
        {
            yield return new WaitForSeconds(1f);
            _time -= 1;

            if (_time < 0)
            {
                dispatcher.Dispatch(ScreenEvent.ChangeScreen, Enum.GameElement.FailScreen);
                yield break;
            }

            if (Ads.instance.IsRewardedAvailable())
            {
                view.WatchButton.GetComponent<Button>().interactable = true;
            }
            view.Time = _time;
            timerRoutine = StartCoroutine(CountDownTick());
        }

        private void OnWatch(IEvent payload)
        {
            // Stops the countdown so the fail screen cannot open while the ad is playing.
            StopCoroutine(timerRoutine);
            // ADS WATCH
            Ads.instance.ShowRewarded();

            StartCoroutine(WaitForAdResult());
        }

        /// <summary>
        /// Polls the ad result every 0.1 seconds. Rewarded logs the video, marks the checkpoint used
        /// and reloads the level.
        /// FailedToLoad or Skipped first clears the checkpoint and marks it unused, then reloads.
        /// Any other result keeps the loop polling, and because the countdown is stopped, the panel
        /// waits until one of those results arrives.
        /// </summary>
        private IEnumerator WaitForAdResult()
        {
            var isWaitingForResults = true;
            while (isWaitingForResults)
            {
                yield return new WaitForSeconds(0.1f);
                switch (Ads.instance.GetRewardedResult())
                {
                    case AdResult.Rewarded:
                        applicationLogger.CheckpointVideoClicked(levelModel.CurrentLevelIndex,
                            vehicleModel.CurrentVehicle.Id, 0);
                        gameModel.CheckPointUsed = true;
                        FinalizeAdEvents();
                        isWaitingForResults = false;
                        yield break;
                    case AdResult.FailedToLoad:
                    case AdResult.Skipped:
                        gameModel.LastCheckPoint = null;
                        gameModel.CheckPointUsed = false;
                        FinalizeAdEvents();
                        isWaitingForResults = false;
                        yield break;
                }
            }
        }
        private void OnCheckPointWatched(IEvent payload)
        {
            applicationLogger.CheckpointVideoClicked(levelModel.CurrentLevelIndex, vehicleModel.CurrentVehicle.Id, 0);
            gameModel.CheckPointUsed = true;
            FinalizeAdEvents();
        }

        private void OnCheckPointSkipped(IEvent payload)
        {
            gameModel.LastCheckPoint = null;
            gameModel.CheckPointUsed = false;
            FinalizeAdEvents();
        }

        private void FinalizeAdEvents()
        {
            // Destroy takes effect at the end of the frame, so the LoadLevel dispatch that follows
            // still runs on this object.
            if (gameObject != null)
            {
                Destroy(gameObject);
                dispatcher.Dispatch(GameEvent.LoadLevel);
            }
        }

        /// <summary>
        /// Restarts without the checkpoint: the checkpoint is cleared and marked unused before the
        /// level load is requested.
        /// </summary>
        private void OnRetry(IEvent payload)
        {
            applicationLogger.CheckpointRetry(levelModel.CurrentLevelIndex, vehicleModel.CurrentVehicle.Id,
                playerModel.LastLevelIndex);
            gameModel.LastCheckPoint = null;
            gameModel.CheckPointUsed = false;
            dispatcher.Dispatch(GameEvent.LoadLevel);
            Destroy(gameObject);
        }

        private void OnPay(IEvent payload)
        {
            // If CashOut refuses the payment, the handler returns with the panel still open and
            // the countdown still running. On success, the purchase is logged with
            // playerModel.Coin as read after CashOut. The checkpoint is then marked used and the
            // game saved before the level reloads.
            if (!playerModel.CashOut(GameConfig.checkPointContinuePrice)) return;
            applicationLogger.CheckpointPurchased(levelModel.CurrentLevelIndex, vehicleModel.CurrentVehicle.Id,
                playerModel.LastLevelIndex, playerModel.Coin, GameConfig.checkPointContinuePrice);
            gameModel.CheckPointUsed = true;
            dispatcher.Dispatch(GameEvent.SaveGame);
            dispatcher.Dispatch(GameEvent.LoadLevel);
            Destroy(gameObject);
        }


        public override void OnRemove()
        {
            StopCoroutine(CountDownTick());
            view.dispatcher.RemoveListener(ContinuePanelEvent.Pay, OnPay);
            view.dispatcher.RemoveListener(ContinuePanelEvent.Retry, OnRetry);
            view.dispatcher.RemoveListener(ContinuePanelEvent.Watch, OnWatch);
            view.dispatcher.RemoveListener(ContinuePanelEvent.Close, OnClose);
        }
    }
}
