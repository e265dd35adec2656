/*
 * Binds HorizontalElevatorView to a mediator whose registration adds no listeners and dispatches
 * nothing.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class HorizontalElevatorMediator : EventMediator<HorizontalElevatorView>
    {

        public override void OnRegister()
        {
       
        }
    }
