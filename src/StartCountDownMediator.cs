/*
 * Mediator for the start countdown, listening on the context dispatcher. A countdown request
 * announces RSGTimerStart and runs the view's 3-2-1 timer. A direct start finishes the timer at
 * once without enabling the vehicle model. A cancel stops the timer, and CarLoaded lets the view
 * cache the animator and vehicle controller. The view hides its text on registration, and OnRemove
 * detaches all four listeners.
 */
using Assets.Scripts.Event;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class StartCountDownMediator : EventMediator<StartCountDownView>
{
    
    public override void OnRegister()
    {
        DispatchToContext(TimerEvents.RSGTimerComplete);
        DispatchToContext(GameEvent.Resume);
        DispatchToContext(GameEvent.Pause);
        dispatcher.AddListener(TimerEvents.RequestRSGTimer, OnRequestRSGTimer);
        dispatcher.AddListener(TimerEvents.RequestDirectStart, OnRequestDirectStart);
        dispatcher.AddListener(GameEvent.CarLoaded, OnCarLoaded);
        dispatcher.AddListener(TimerEvents.CancelRSGTimer, OnCancelRSGTimer);

        view.HideTimerText();
    }

    private void OnCancelRSGTimer(IEvent payload)
    {
        view.CancelRSGTimer();
    }

    private void OnCarLoaded(IEvent payload)
    {
        // Prepare caches the components that FinalizeTimer uses, so it must run before any
        // countdown or direct start completes.
        view.Prepare();
    }


    public override void OnRemove()
    {
        dispatcher.RemoveListener(TimerEvents.RequestRSGTimer, OnRequestRSGTimer);
        dispatcher.RemoveListener(TimerEvents.RequestDirectStart, OnRequestDirectStart);
        dispatcher.RemoveListener(GameEvent.CarLoaded, OnCarLoaded);
        dispatcher.RemoveListener(TimerEvents.CancelRSGTimer, OnCancelRSGTimer);
    }

    private void OnRequestRSGTimer(IEvent payload)
    { 
        // RSGTimerStart is dispatched before the countdown begins.
        dispatcher.Dispatch(TimerEvents.RSGTimerStart);
        view.StartRSGTimer();
    }
    
    private void OnRequestDirectStart(IEvent payload)
    {
        // directStart: true skips vehicleModel.Enable().
        view.FinalizeTimer(directStart:true);
        // Hides the text here because the countdown coroutine, which would otherwise hide it, does
        // not run on this path.
        view.HideTimerText();
    }
}
