/*
 * Fills one achievements row. It shows as many stars as the level, sets the progress slider and
 * its "current/total" label, and shows the reward amount with an icon loaded from Resources by the
 * reward type.
 */
using Assets.Scripts.Service;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu.Profile
{
    public class AchievementsListItem : EventView
    {
        public Transform StarContainer;
        public Text DescriptionLabel;
        public Slider StepSlider;
        public Text StepSliderLabel;
        public Text RewardAmountLabel;
        public Image RewardIcon;

        public short Level
        {
            set
            {
                // Stars are counted from 1 in child order. Level 3 with five stars shows the first
                // three, and level 0 hides them all.
                var i = 1;

                foreach (Transform childTransform in StarContainer)
                {
                    childTransform.gameObject.SetActive(i <= value);
                    i++;
                }
            }
        }

        public string Description
        {
            set { DescriptionLabel.text = value; }
        }

        public void SetSteps(int currentSteps, int totalSteps)
        {
            StepSliderLabel.text = currentSteps + "/" + totalSteps;
            // The max is set before the value, so the slider does not clamp the new value to the
            // old range.
            StepSlider.maxValue = totalSteps;
            StepSlider.value = currentSteps;
        }

        public RewardVo Reward
        {
            set
            {
                RewardAmountLabel.text = value.Amount.ToString();
                // The sprite name is built from the lower-cased type; a type of "Coin" loads
                // "GUI/Sprites/coinIcon".
                RewardIcon.sprite = Resources.Load<Sprite>("GUI/Sprites/" + value.Type.ToLower() + "Icon");
            }
        }
    }
}
