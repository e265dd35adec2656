/*
 * Binds ElevatorMover to a mediator whose registration adds no listeners and dispatches nothing.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class EvelatorMediator : EventMediator<ElevatorMover> {

    public override void OnRegister()
    {
    }
}
