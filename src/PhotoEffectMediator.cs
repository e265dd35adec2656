/*
 * Maps two shared events onto the photo effect view. A request starts the intensity fade, and a
 * finalize call turns the effect off. The handlers read no data from the event.
 */
using UnityEngine;

public class PhotoEffectMediator : strange.extensions.mediation.impl.EventMediator<PhotoEffectView>
{
    public override void OnRegister()
    {
        dispatcher.AddListener(PhotoEffectEvent.RequestPhotoEffect, OnPhotoEffectRequested);
        dispatcher.AddListener(PhotoEffectEvent.FinalizePhotoEffect, OnFinalizePhotoEffect);

    }

    private void OnFinalizePhotoEffect(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
        view.FinalizePhotEffect();
    }

    void OnPhotoEffectRequested(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
        view.DoPhotoEffect();
    }
}
