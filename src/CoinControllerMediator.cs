/*
 * Binds CoinControllerView to a mediator whose registration adds no listeners and dispatches
 * nothing.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class CoinControllerMediator : EventMediator<CoinControllerView>
{

    public override void OnRegister()
    {
     
    }
}
