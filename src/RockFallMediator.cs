/*
 * Binds RockFallView to a mediator whose registration adds no listeners and dispatches nothing.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class RockFallMediator : EventMediator<RockFallView>
{

    public override void OnRegister()
    {
     
    }
}
