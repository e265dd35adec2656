/*
 * Lets a dispatched GameEvent.FetchFirebase make the RemoteConfig view run its FetchData.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts;
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Event;
using strange.extensions.dispatcher.eventdispatcher.api;

public class RemoteConfigMediator : EventMediator<RemoteConfig>
{

    public override void OnRegister()
    {
        dispatcher.AddListener(GameEvent.FetchFirebase, OnFetchFirebase);
    }

    private void OnFetchFirebase(IEvent payload)
    {
		view.FetchData();
    }

    public override void OnRemove()
    {
        // Removing the listener when the view goes away stops later events from calling into a
        // destroyed view.
        dispatcher.RemoveListener(GameEvent.FetchFirebase, OnFetchFirebase);
    }
}
