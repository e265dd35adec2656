/*
 * Handles a collected timer pickup. It counts the pickup, moves CollectTimerValue from CurrentTime
 * to RemainingTime, and then dispatches audio, OnPickUp and TimerPickUpCollected on the context
 * dispatcher. OnPickUp is routed back to the view.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class TimerPickUpMediator : EventMediator<TimerPickUpView>
{
    [Inject] 
    public IGameModel gameModel { get; set; }

    public override void OnRegister()
    {
        view.dispatcher.AddListener(GameEvent.TimerPickUpCollected, OnTimerPickedUp);
        // This listener is on the context dispatcher, so one dispatched OnPickUp reaches every
        // registered pickup mediator, and each calls its own view's OnPickUp.
        dispatcher.AddListener(TimerPickUpEvents.OnPickUp, OnPickUp);
    }

    void OnTimerPickedUp(IEvent payload)
    {
        gameModel.LastResult.CollectedTimer++;
        // Both values shift by the same amount. With CollectTimerValue 3, CurrentTime 20 and
        // RemainingTime 4 become 17 and 7.
        gameModel.CurrentTime -= GameConfig.CollectTimerValue;
        gameModel.RemainingTime += GameConfig.CollectTimerValue;
        dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Timer_Pick_Up);
        dispatcher.Dispatch(TimerPickUpEvents.OnPickUp);
        dispatcher.Dispatch(GameEvent.TimerPickUpCollected);
    }

    private void OnPickUp(IEvent payload)
    {
        view.OnPickUp();
    }

    public override void OnRemove()
    {
        dispatcher.RemoveListener(TimerPickUpEvents.OnPickUp, OnPickUp);
    }
}
