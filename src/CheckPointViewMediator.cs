/*
 * Binds CheckPointViewView to a mediator whose registration adds no listeners and dispatches
 * nothing.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class CheckPointViewMediator : EventMediator<CheckPointViewView> {

    public override void OnRegister()
    {
      
    }
}
