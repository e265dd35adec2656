/*
 * UI side of the time-is-up popup. Start fills the description and price, enables the watch button
 * only if a rewarded ad is ready, and disables buying when the player has fewer coins than the
 * price. It then plays the fail sound and tells the mediator to start the countdown. The button
 * handlers dispatch Pay, Retry and Close on the view's dispatcher. Watch first shows the ad and
 * polls its result.
 */
using SmartLocalization;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using Assets.Scripts.Model;
using Assets.Scripts.Service.NetConnection;
using NordeTia;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;

public class TimeIsUpPopupView : EventView
{
    public Button buyTimeButton;
    public Button watchButton;
    public Button retryButton;

    public Text PriceLabel;
    public Text descriptionText;
    public Text TimeLabel;

    [Inject] 
    public IPlayerModel playerModel { get; set; }

    [Inject]
    public INetConnectionService netConnectionService { get; set; }

    /// <summary>
    /// Write-only. The seconds are formatted as mm:ss, so 75 shows "01:15" and 10 shows "00:10".
    /// </summary>
    public int Time
    {
        set
        {
            var min = value / 60;
            var sec = value % 60;
            var builder = new System.Text.StringBuilder();
            builder.Remove(0, builder.Length);
            builder.Append(min.ToString("00"));
            builder.Append(":");
            builder.Append(sec.ToString("00"));
            TimeLabel.text = builder.ToString();
        }
    }

    protected override void Start()
    {
        string descriptionString = LanguageManager.Instance.GetTextValue("TimeIsUpDescription");
        watchButton.interactable = false;
        if (Ads.instance.IsRewardedAvailable())
        {
            watchButton.interactable = true;
        }
        descriptionText.text = descriptionString;
        
        if(playerModel.Coin < GameConfig.TimeIsUpContinuePrice)
        {
            buyTimeButton.interactable = false;
        }

        PriceLabel.text = GameConfig.TimeIsUpContinuePrice.ToString();
        dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Fail); 
        // The mediator's countdown starts only after the labels and buttons above are set.
        dispatcher.Dispatch(TimeIsUpPopupEvent.StartTimer); 
    }
    
    public void OnWatchClick()
    {
        Ads.instance.ShowRewarded();
        StartCoroutine(WaitForAdResult());
    }

    IEnumerator WaitForAdResult()
    {
        var isWaitingForResults = true;

        while (isWaitingForResults)
        {
            // Polls every 0.1 real seconds, so it keeps working while the game is paused.
            yield return new WaitForSecondsRealtime(0.1f);
            
            // Rewarded grants the extra time through Watch. FailedToLoad or Skipped falls back to
            // Retry, which restarts the level. Any other result keeps polling.
            switch (Ads.instance.GetRewardedResult()) 
            {
                case AdResult.Rewarded:
                    dispatcher.Dispatch(TimeIsUpPopupEvent.Watch);
                    isWaitingForResults = false;
                    yield break;
                    
                case AdResult.FailedToLoad:
                case AdResult.Skipped:
                    dispatcher.Dispatch(TimeIsUpPopupEvent.Retry);
                    isWaitingForResults = false;
                    yield break;
            }
        }
    }
    
    public void OnPayClick()
    {
        dispatcher.Dispatch(TimeIsUpPopupEvent.Pay); 
    }
    
    public void OnRetryClick()
    { 
        dispatcher.Dispatch(TimeIsUpPopupEvent.Retry);
    }

    public void OnCloseClick()
    {
        dispatcher.Dispatch(TimeIsUpPopupEvent.Close); 
    }
}
