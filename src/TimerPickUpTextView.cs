/*
 * Shows the timer bonus as text, for example "+5" when GameConfig.CollectTimerValue is 5.
 */
using Assets.Scripts.Config;
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

public class TimerPickUpTextView : EventView
{
    private Text pickUpText;
    private Animation pickUpAnimation;

    protected override void Start()
    {
        pickUpText = GetComponent<Text>();
        pickUpAnimation = GetComponent<Animation>();
        pickUpText.text = "+" + GameConfig.CollectTimerValue;
    }

    internal void OnPickUp()
    {
        // Plays the clip named after this GameObject. PlayNow starts it at once, even if it is
        // already running.
        pickUpAnimation.PlayQueued(pickUpAnimation.name, QueueMode.PlayNow);
    }
}
