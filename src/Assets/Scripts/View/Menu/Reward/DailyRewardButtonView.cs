/*
 * Shows one calendar day as either active or passive and reports a claim click to its mediator.
 * The private _active flag gates clicks, so only a button put into the active state can dispatch
 * GetReward, and only once per activation.
 */
namespace Assets.Scripts.View.Menu.Reward
{
    using Core.UI;
    using Event;
    using strange.extensions.mediation.impl;
    using UnityEngine;
    using UnityEngine.UI;

    public class DailyRewardButtonView : EventView
    {
        public Sprite NormalState;

        public Sprite ActiveState;

        public Image GetRewardButton;

        public Text RewardLabel;

        public Color ActiveButtonColor;

        public Color NormalButtonColor;

        private bool _active;

        /// <summary>
        /// Writes to the Text on the first child transform, so that child must carry one.
        /// </summary>
        public string Title { set { transform.GetChild(0).GetComponent<Text>().text = value; } }

        public void Active(int amount)
        {
            GetComponent<Image>().sprite = ActiveState;
            RewardLabel.text = "+" + amount;
            GetRewardButton.color = ActiveButtonColor;
            _active = true;
        }

        public void Passive(int amount, bool interactable)
        {
            // The button stays clickable only when the second argument is true, but clicks still
            // dispatch nothing because _active is cleared below.
            GetComponent<Button>().interactable = interactable;
            GetComponent<Image>().sprite = NormalState;
            RewardLabel.text = "+" + amount;
            GetRewardButton.color = NormalButtonColor;
            _active = false;
        }

        public void OnGetRewardClick()
        {
            if (!_active)
                return;

            // Dispatch runs the mediator's handler before the lines below reset the look and block
            // further clicks.
            dispatcher.Dispatch(DailyRewardButtonEvent.GetReward);

            GetComponent<Button>().interactable = false;
            GetComponent<Image>().sprite = NormalState;
            GetRewardButton.color = NormalButtonColor;
            _active = false;
        }
    }
}
