/*
 * Binds AcceleratorRoadView to a mediator whose registration adds no listeners and dispatches
 * nothing; the view gives the boost itself.
 */
using strange.extensions.mediation.impl;

public class AcceleratorRoadMediator : EventMediator<AcceleratorRoadView>
{
    public override void OnRegister()
    {
    }
}
