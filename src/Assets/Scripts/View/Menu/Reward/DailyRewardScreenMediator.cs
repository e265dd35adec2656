/*
 * Fills the daily reward screen with the bonus reward amounts and their enabled states, and keeps
 * its countdown fresh. OnTimeReady runs once at registration and again on each global TimeReady
 * event; it copies RemainingTime to the view and, while the reward is not ready, starts a tick
 * loop that repeats the copy every 0.2 seconds. Like, Follow and Download clicks only write a log
 * line, and Close asks the popup system to close this GameObject.
 */
namespace Assets.Scripts.View.Menu.Reward
{
    using System.Collections;
    using Event;
    using Model;
    using Model.Reward;
    using strange.extensions.dispatcher.eventdispatcher.api;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class DailyRewardScreenMediator : EventMediator
    {
        [Inject]
        public DailyRewardScreenView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IRewardModel rewardModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(DailyRewardScreenEvent.Close, OnClose);
            view.dispatcher.AddListener(DailyRewardScreenEvent.Download, OnDownload);
            view.dispatcher.AddListener(DailyRewardScreenEvent.Follow, OnFollow);
            view.dispatcher.AddListener(DailyRewardScreenEvent.Like, OnLike);

            dispatcher.AddListener(DailyRewardScreenEvent.TimeReady, OnTimeReady);

            // Each amount comes from RewardData, and each button's interactable state comes from
            // UserData.
            view.DownloadReward = rewardModel.RewardData.DownloadReward.Amount;
            view.DownloadRewardState = rewardModel.UserData.DownloadRewardState;

            view.LikeReward = rewardModel.RewardData.LikeReward.Amount;
            view.LikeRewardState = rewardModel.UserData.LikeRewardState;

            view.FollowReward = rewardModel.RewardData.FollowReward.Amount;
            view.FollowRewardState = rewardModel.UserData.FollowRewardState;

            OnTimeReady();
        }

        private void OnTimeReady()
        {
            view.RemainingTime = rewardModel.RemainingTime;

            // When the reward is already ready, no loop is started and the single copy above is
            // the only update.
            if (!rewardModel.IsReady)
                StartCoroutine(TimeTick());
        }

        IEnumerator TimeTick()
        {
            // Real-time wait, so the countdown keeps moving even when Time.timeScale is zero.
            yield return new WaitForSecondsRealtime(0.2f);

            view.RemainingTime = rewardModel.RemainingTime;

            // Each tick starts a fresh copy of itself instead of looping, so the chain runs until
            // Unity stops this component's coroutines, as on deactivation or destruction.
            StartCoroutine(TimeTick());
        }


        private void OnLike(IEvent payload)
        {
            Debug.Log("Like");
        }

        private void OnFollow(IEvent payload)
        {
            Debug.Log("Follow");
        }

        private void OnDownload(IEvent payload)
        {
            Debug.Log("Download");
        }

        private void OnClose(IEvent payload)
        {
            dispatcher.Dispatch(PopupEvents.ClosePopupRequest, gameObject);
        }

        public override void OnRemove()
        {
            StopCoroutine(TimeTick());

            dispatcher.RemoveListener(DailyRewardScreenEvent.TimeReady, OnTimeReady);

            view.dispatcher.RemoveListener(DailyRewardScreenEvent.Close, OnClose);
            view.dispatcher.RemoveListener(DailyRewardScreenEvent.Download, OnDownload);
            view.dispatcher.RemoveListener(DailyRewardScreenEvent.Follow, OnFollow);
            view.dispatcher.RemoveListener(DailyRewardScreenEvent.Like, OnLike);
        }
    }
}
