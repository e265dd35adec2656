/*
 * Binds BoxEffectView to a mediator whose registration adds no listeners and dispatches nothing.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class BoxEffectMediator : EventMediator<BoxEffectView>
{

    public override void OnRegister()
    {
      
    }
}
