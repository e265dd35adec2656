/*
 * Display for the daily reward screen: int setters print reward amounts, bool setters enable or
 * disable the button holding each label, and RemainingTime shows or hides the countdown. Click
 * methods and the Escape key only dispatch events, and the mediator makes every decision.
 */
namespace Assets.Scripts.View.Menu.Reward
{
    using System;
    using Event;
    using JetBrains.Annotations;
    using strange.extensions.mediation.impl;
    using UnityEngine;
    using UnityEngine.UI;

    public class DailyRewardScreenView : EventView
    {
        public Text LikeRewardLabel;
        public Text FollowRewardLabel;
        public Text DownloadRewardLabel;

        public Text RemainingTimeLabel;

        public int LikeReward
        {
            set
            {
                LikeRewardLabel.text = value.ToString();
            }
        }

        public bool LikeRewardState
        {
            set
            {
                // The label's parent must carry the Button, because interactable is set on the
                // parent's Button component.
                LikeRewardLabel.transform.parent.GetComponent<Button>().interactable = value;
            }
        }

        public int FollowReward
        {
            set
            {
                FollowRewardLabel.text = value.ToString();
            }
        }

        public bool FollowRewardState
        {
            set
            {
                FollowRewardLabel.transform.parent.GetComponent<Button>().interactable = value;
            }
        }

        public int DownloadReward
        {
            set
            {
                DownloadRewardLabel.text = value.ToString();
            }
        }

        public bool DownloadRewardState
        {
            set
            {
                DownloadRewardLabel.transform.parent.GetComponent<Button>().interactable = value;
            }
        }

        public int RemainingTime
        {
            set
            {
                // Zero hides the countdown label entirely.
                if (value == 0)
                {
                    RemainingTimeLabel.gameObject.SetActive(false);
                }
                else
                {
                    RemainingTimeLabel.gameObject.SetActive(true);
                    // One second is subtracted before formatting, so 3661 shows as 01:01:00 and 1
                    // shows as 00:00:00; TimeSpan.ToString gives hh:mm:ss, with a leading day
                    // count once the value passes a day.
                    RemainingTimeLabel.text = TimeSpan.FromSeconds(value - 1).ToString();
                }
            }
        }

        public void OnDownloadClick()
        {
            dispatcher.Dispatch(DailyRewardScreenEvent.Download);
        }

        public void OnFollowClick()
        {
            dispatcher.Dispatch(DailyRewardScreenEvent.Follow);
        }

        public void OnLikeClick()
        {
            dispatcher.Dispatch(DailyRewardScreenEvent.Like);
        }

        public void OnCloseClick()
        {
            dispatcher.Dispatch(DailyRewardScreenEvent.Close);
        }

        [UsedImplicitly]
        private void Update()
        {
            // Escape, which is also the Android back button, closes the screen through the same
            // event as the close button.
            if(Input.GetKeyDown(KeyCode.Escape))
                dispatcher.Dispatch(DailyRewardScreenEvent.Close);
        }
    }
}
