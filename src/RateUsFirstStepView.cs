/*
 * Public click methods, each dispatching the matching internal event on this view's dispatcher for
 * RateUsFirstStepMediator to handle.
 */
using Assets.Scripts.Event;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.impl;

public class RateUsFirstStepView : EventView
{
    public void OnClickYes()
    {
        dispatcher.Dispatch(RateUsFirstStepMediator.InternalEvents.OnClickYes);
    }

    public void OnClickNo()
    {
        dispatcher.Dispatch(RateUsFirstStepMediator.InternalEvents.OnClickNo);
    }
}
