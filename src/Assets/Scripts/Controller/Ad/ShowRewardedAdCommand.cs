/*
 * Shows a rewarded ad, then polls for its result every tenth of a second from a coroutine on the
 * context view. The command is kept alive until a final result arrives. A load failure opens a
 * localized try-later alert, and a skip simply ends the command. A reward logs the event, adds the
 * coin prize, plays a sound, opens the reward panel and saves; any other result keeps the loop
 * polling.
 */
using Assets.Scripts.Service.NetConnection;
using strange.extensions.command.impl;
using System.Collections;
using NordeTia;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using strange.extensions.context.api;
using Assets.Scripts.Config;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using strange.extensions.context.impl;

namespace Assets.Scripts.Controller.Ad
{
    public class ShowRewardedAdCommand : EventCommand
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public INetConnectionService netConnectionService { get; set; }
        [Inject]
        public IApplicationLogger applicationLogger { get; set; }
        public override void Execute()
        {
            // Retain stops the command from being released when Execute returns, because the
            // outcome only arrives later in WaitForAdResult. Each of the three final cases below
            // calls Release to end it.
            Retain();
            // The coroutine is started on the ContextView component, because a command is not a
            // MonoBehaviour and cannot start one itself.
            MonoBehaviour monoBehaviour = contextView.GetComponent<ContextView>();
            Ads.instance.ShowRewarded();
            monoBehaviour.StartCoroutine(WaitForAdResult());
        }
        IEnumerator WaitForAdResult()
        {
            bool isWaitingForResults = true;

            while (isWaitingForResults)
            {
                // The wait comes before the first check, so the earliest result is read about 0.1
                // seconds after the ad is requested. WaitForSeconds uses scaled time, so polling
                // stalls while Time.timeScale is 0.
                yield return new WaitForSeconds(.1f);
                // A result value not listed here leaves isWaitingForResults true, so polling
                // continues. If none of the three listed results ever arrives, Release is never
                // called.
                switch (Ads.instance.GetRewardedResult())
                {
                    case AdResult.FailedToLoad:
                        screenModel.PanelName = PanelName.TryLaterWarning;
                        screenModel.Icon = "infoIcon";
                        screenModel.Title = LanguageManager.Instance.GetTextValue("TryLaterTitle");
                        screenModel.Description = LanguageManager.Instance.GetTextValue("TryLaterDescription");
                        screenModel.ButtonLabel = LanguageManager.Instance.GetTextValue("ConfirmButton");
                        screenModel.ClearCallbacks();
                        dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.AlertPanel);
                        Release();
                        isWaitingForResults = false;
                        break;
                    case AdResult.Skipped:
                        Release();
                        isWaitingForResults = false;
                        break;
                    case AdResult.Rewarded:
                        applicationLogger.MainMenuRewardedVideoClicked(GameConfig.garageWatchAdCoinPrize, playerModel.LastLevelIndex);
                        // This path adds the prize to Coin directly, where AdClosedCommand calls
                        // CashIn instead. For example, a prize of 50 on 120 coins leaves 170.
                        playerModel.Coin += GameConfig.garageWatchAdCoinPrize;
                        dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.CashIn);
                        screenModel.ClearCallbacks();
                        screenModel.Description = GameConfig.garageWatchAdCoinPrize.ToString();
                        dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.RewardPanel);
                        dispatcher.Dispatch(GameEvent.SaveGame);
                        Release();
                        isWaitingForResults = false;
                        break;
                }
            }

        }
    }
}
