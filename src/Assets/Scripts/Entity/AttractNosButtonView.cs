/*
 * Dispatches AttractNosButton once, on the first trigger entry by any collider, not only the
 * player. isTriggered then blocks every later entry.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class AttractNosButtonView : EventView
    {

        bool isTriggered = false;

        void OnTriggerEnter(Collider other)
        {
        if(!isTriggered){
            dispatcher.Dispatch(AttractNosButtonEvent.AttractNosButton);
            isTriggered = true;
            }
            
        }

    }
}
