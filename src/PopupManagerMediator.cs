/*
 * Connects the popup manager view to the shared dispatcher. Show requests carry a Popups value and
 * close requests carry the popup GameObject; each is cast and passed to the view. The audio,
 * opened and closed events that the view raises are passed to DispatchToContext at registration.
 */
using Assets.Scripts.Event;
using strange.extensions.mediation.impl;

public class PopupManagerMediator : EventMediator<PopupManagerView>
{
    public override void OnRegister()
    {
        //Dispatcher to Context
        DispatchToContext(GameEvent.PlayAudio);
        DispatchToContext(PopupEvents.PopupOpened);
        DispatchToContext(PopupEvents.PopupClosed);

        dispatcher.AddListener(PopupEvents.ShowPopupRequest, OnPopupShowRequested);
        dispatcher.AddListener(PopupEvents.ClosePopupRequest, OnPopupCloseRequested);
    }

    private void OnPopupCloseRequested(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
        view.ClosePopup(((UnityEngine.GameObject)payload.data));
    }

    private void OnPopupShowRequested(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
        view.ShowPopup((Popups)payload.data);
    }
}
