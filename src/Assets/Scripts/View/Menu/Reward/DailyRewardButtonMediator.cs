/*
 * Drives one day button of the daily reward calendar, using the button's sibling index as its day
 * index into the reward list. On registration it titles the button "Day N" and makes it active
 * only if it is today's claimable day. A claim credits the player, plays a sound, records the
 * claim in the reward model and logs it.
 */
namespace Assets.Scripts.View.Menu.Reward
{
    using Enum;
    using Event;
    using Model;
    using Model.Reward;
    using SmartLocalization;
    using strange.extensions.dispatcher.eventdispatcher.api;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class DailyRewardButtonMediator : EventMediator
    {
        [Inject]
        public DailyRewardButtonView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IRewardModel rewardModel { get; set; }

        [Inject]
        public IApplicationLogger applicationLogger { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(DailyRewardButtonEvent.GetReward, OnGetReward);

            // The reward list needs at least as many entries as there are sibling buttons, or this
            // indexing throws.
            var data = rewardModel.RewardData.List[transform.GetSiblingIndex()];

            view.Title = LanguageManager.Instance.GetTextValue("Day") + " " + (transform.GetSiblingIndex() + 1);

            // Example: with SuccessiveSessionCount 2 and IsReady true, only index 2 ("Day 3") is
            // active; indices 0 and 1 pass false and index 3 and above pass true to Passive.
            if (transform.GetSiblingIndex() == rewardModel.UserData.SuccessiveSessionCount && rewardModel.IsReady)
            {
                view.Active(data.Amount);
            }
            else
            {
                view.Passive(data.Amount, transform.GetSiblingIndex() >= rewardModel.UserData.SuccessiveSessionCount);
            }
        }

        private void OnGetReward(IEvent payload)
        {
            var i = transform.GetSiblingIndex();

            var data = rewardModel.RewardData.List[i];

            // Only "Coin" rewards are paid; any other type logs a warning and changes nothing.
            switch (data.Type)
            {
                case "Coin":
                    playerModel.CashIn(data.Amount);

                    dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.CashIn);

                    rewardModel.GetReward(i);

                    // The logged day number is 1-based, matching the title.
                    applicationLogger.GiftClaimed(transform.GetSiblingIndex() + 1, playerModel.LastLevelIndex, data.Amount);

                    break;

                default:
                    Debug.LogWarning("Reward type not found! " + data.Type);
                    break;
            }
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(DailyRewardButtonEvent.GetReward, OnGetReward);
        }
    }
}
