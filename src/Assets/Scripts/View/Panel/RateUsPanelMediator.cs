/*
 * Handles the answer to the rate-the-app prompt. Rating opens the store page and pays a coin
 * prize, "don't ask" switches the prompt off for good, and "later" only closes it. Every answer
 * plays a click, dispatches RateUsClosed and destroys the panel.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;

using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.View.Panel
{
    public class RateUsPanelMediator : EventMediator
    {
        [Inject]
        public RateUsPanelView view { get; set; }
        [Inject]
        public IPlayerModel playerModel { get; set; }
        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(RateUsPanelView.ResultEvent, OnResult);
        }

        private void OnResult(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

            // The view dispatches its short constants boxed, so this unboxing cast needs the
            // payload to be exactly a short. Later (1) matches neither branch below and only
            // closes the panel.
            var result = (short) payload.data;


            if (result == RateUsPanelView.Rate)
            {
                    screenModel.RateUsAdviced = true;
                playerModel.Settings.ShowRateUs = false;
                playerModel.NeverShowRate = true;
   
                dispatcher.Dispatch(GameEvent.SaveGame);

                Application.OpenURL("market://details?id=" + Application.identifier);
                dispatcher.Dispatch(GameEvent.HideRateUsButton);

                playerModel.CashIn(GameConfig.rateUsCoinPrize);
                dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.CashIn);
                screenModel.ClearCallbacks();
                // Clears the screen model's callbacks and passes the prize as the description,
                // which the reward panel reads when it opens. A second save follows so the granted
                // coins are stored.
                screenModel.Description = GameConfig.rateUsCoinPrize.ToString();
                dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.RewardPanel);
                dispatcher.Dispatch(GameEvent.SaveGame);
            }
            else if (result == RateUsPanelView.Dontask)
            {
                playerModel.NeverShowRate = true;
                playerModel.Settings.ShowRateUs = false;
                dispatcher.Dispatch(GameEvent.SaveGame);
            }

            dispatcher.Dispatch(ScreenEvent.RateUsClosed);

            Destroy(gameObject);
        }



        public override void OnRemove()
        {
      
            view.dispatcher.RemoveListener(RateUsPanelView.ResultEvent, OnResult);
        }
    }
}
