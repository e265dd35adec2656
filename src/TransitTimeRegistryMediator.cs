/*
 * Binds TransitTimeRegistryView to a mediator whose registration adds no listeners and dispatches
 * nothing.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class TransitTimeRegistryMediator : EventMediator<TransitTimeRegistryView> {

    public override void OnRegister()
    {
      
    }
}
