/*
 * Listens on the mediator's dispatcher for TimerPickUpEvents.OnPickUp and tells the view to replay
 * its pickup animation. The listener is removed in OnRemove.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Assets.Scripts.Event;
using UnityEngine.UI;

public class TimerPickUpTextMediator : EventMediator<TimerPickUpTextView>
{
    public override void OnRegister()
    {
        dispatcher.AddListener(TimerPickUpEvents.OnPickUp, OnTimerPickUp);
    }

    void OnTimerPickUp(IEvent payload)
    {
        view.OnPickUp();
    }

    public override void OnRemove()
    {
        dispatcher.RemoveListener(TimerPickUpEvents.OnPickUp, OnTimerPickUp);
    }
}
