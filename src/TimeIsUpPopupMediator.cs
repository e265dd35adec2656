/*
 * Mediator for the time-is-up popup. Registration pauses the game and listens for the view's Pay,
 * Retry, Watch, Close and StartTimer events. StartTimer runs a ten-second real-time countdown that
 * sends the player to the fail screen when it runs out. Watch and a successful Pay add bonus
 * seconds and request the start countdown, which resumes play. Retry reloads the level, and Close
 * returns to the garage. Both reset the checkpoint fields first. OnRemove detaches four of the
 * five listeners.
 */
using System.Collections;
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.NetConnection;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using NordeTia;
using UnityEngine;

public class TimeIsUpPopupMediator : EventMediator<TimeIsUpPopupView>
{
    [Inject]
    public IPlayerModel playerModel { get; set; }

    [Inject]
    public ILevelModel levelModel { get; set; }

    [Inject]
    public ISceneModel sceneModel { get; set; }

    [Inject]
    public IGameModel gameModel { get; set; }

    [Inject]
    public IVehicleModel vehicleModel { get; set; }

    [Inject]
    public INetConnectionService netConnectionService { get; set; }
    
    [Inject]
    public IApplicationLogger applicationLogger { get; set; }

    /// <summary>
    /// Seconds left in the countdown, reset to 10 by OnStartTimer.
    /// </summary>
    private int _time = 10;
    public override void OnRegister()
    {
        gameModel.State = GameState.Pause;
        view.dispatcher.AddListener(TimeIsUpPopupEvent.Pay, OnPay);
        view.dispatcher.AddListener(TimeIsUpPopupEvent.Retry, OnRetry);
        view.dispatcher.AddListener(TimeIsUpPopupEvent.Watch, OnWatch);
        view.dispatcher.AddListener(TimeIsUpPopupEvent.Close, OnClose);
        view.dispatcher.AddListener(TimeIsUpPopupEvent.StartTimer, OnStartTimer);
        DispatchToContext(GameEvent.PlayAudio);
    }

    private void OnStartTimer(IEvent payload)
    {
        _time = 10;
        StartCoroutine(CountDownTick());
    }

    IEnumerator CountDownTick()
    {
        // Realtime wait, so the countdown keeps running while the game is paused or timeScale is
        // 0.
        yield return new WaitForSecondsRealtime(1);
        _time--;
        // Starting from 10, ticks show 9 down to 0. The eleventh tick reaches -1 and leaves, about
        // 11 seconds after the start.
        if (_time < 0)
        {
            dispatcher.Dispatch(PopupEvents.ClosePopupRequest, view.gameObject);
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.FailScreen);
            yield break;
        }
        
        // The watch button is only ever enabled here, once a rewarded ad becomes available. It is
        // never disabled.
        if (Ads.instance.IsRewardedAvailable())
        {
            view.watchButton.interactable = true;
        }
        
        view.Time = _time;
        // Each tick starts a fresh coroutine for the next second instead of looping.
        StartCoroutine(CountDownTick());
    }


    private void OnClose(IEvent payload)
    {
        dispatcher.Dispatch(PopupEvents.ClosePopupRequest, view.gameObject);
        // Clearing the checkpoint means the next run doesn't resume from a saved checkpoint.
        gameModel.LastCheckPoint = null;
        gameModel.CheckPointUsed = false;
        // Restores normal speed both in the model and on Unity's clock before leaving for the
        // garage.
        gameModel.CurrentTimeScale = 1f;
        Time.timeScale = 1f;
        vehicleModel.Enable();
        dispatcher.Dispatch(GameEvent.LoadGarage);
    }

    private void OnWatch(IEvent payload)
    {
        applicationLogger.TimeIsUpVideoWatch(levelModel.CurrentLevelIndex, vehicleModel.CurrentVehicle.Id);
        gameModel.State = GameState.Pause;
        // RequestRSGTimer is handled by the start countdown mediator, which runs the 3-2-1 timer
        // and then sets the Playing state.
        dispatcher.Dispatch(TimerEvents.RequestRSGTimer);
        dispatcher.Dispatch(GameEvent.SaveGame);

        
        // The reward seconds are added to the model, and TimerPickUpCollected then announces the
        // change like a collected timer pickup.
        gameModel.RemainingTime +=  GameConfig.CountDownWatchPrizeTimeInSeconds;
        dispatcher.Dispatch(GameEvent.TimerPickUpCollected);
        dispatcher.Dispatch(PopupEvents.ClosePopupRequest, view.gameObject);
    }

    private void OnRetry(IEvent payload)
    {
        applicationLogger.TimeIsUpRetry(levelModel.CurrentLevelIndex, vehicleModel.CurrentVehicle.Id, playerModel.LastLevelIndex);
        dispatcher.Dispatch(PopupEvents.ClosePopupRequest, view.gameObject);
        gameModel.LastCheckPoint = null;
        gameModel.CheckPointUsed = false;
        vehicleModel.Enable();
        dispatcher.Dispatch(GameEvent.LoadLevel);
    }

    private void OnPay(IEvent payload)
    {
        // CashOut decides the outcome. On success the flow matches the watch reward, with the same
        // bonus seconds.
        var success = playerModel.CashOut(GameConfig.TimeIsUpContinuePrice);
        if (success)
        {
            gameModel.State = GameState.Pause;
            dispatcher.Dispatch(TimerEvents.RequestRSGTimer);
            dispatcher.Dispatch(GameEvent.SaveGame);

            gameModel.RemainingTime += GameConfig.CountDownWatchPrizeTimeInSeconds;
            dispatcher.Dispatch(GameEvent.TimerPickUpCollected);
        
            dispatcher.Dispatch(PopupEvents.ClosePopupRequest, view.gameObject);
            // Logged after CashOut, so playerModel.Coin is the remaining balance.
            applicationLogger.TimeIsUpTimePurchased(levelModel.CurrentLevelIndex, vehicleModel.CurrentVehicle.Id, playerModel.LastLevelIndex, playerModel.Coin, GameConfig.TimeIsUpContinuePrice);
        }
        else
        {
            // A failed payment restarts the level. OnRetry does not read its payload, so null is
            // accepted.
            OnRetry(null);
        }
        
    }
    public override void OnRemove()
    {
        view.dispatcher.RemoveListener(TimeIsUpPopupEvent.Pay, OnPay);
        view.dispatcher.RemoveListener(TimeIsUpPopupEvent.Retry, OnRetry);
        view.dispatcher.RemoveListener(TimeIsUpPopupEvent.Watch, OnWatch);
        view.dispatcher.RemoveListener(TimeIsUpPopupEvent.Close, OnClose);
    }
}
