/*
 * Turns the pickup view's local collected event into two shared events: one for the collection
 * visual effect and one for game logic. The view comes in as an injected property rather than
 * through the generic mediator base.
 */
using Assets.Scripts.Event;
using strange.extensions.mediation.impl;

public class NosPickUpMediator : EventMediator
{
    [Inject]
    public NosPickUpView view { get; set; }

    public override void OnRegister()
    {
        view.dispatcher.AddListener(NosPickUpEvent.NosCollected, OnNosPicked);
    }

    private void OnNosPicked(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
        dispatcher.Dispatch(CollectibleVfxEvents.NosCollected);
        dispatcher.Dispatch(GameEvent.NosCollected);
    }

    public override void OnRemove()
    {
        view.dispatcher.RemoveListener(NosPickUpEvent.NosCollected, OnNosPicked);
    }
}
