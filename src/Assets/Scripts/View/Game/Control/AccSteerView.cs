/*
 * Holds the movable throttle and brake images and places each one at the screen position of the
 * pointer event that AccSteerMediator passes in.
 */
using Assets.Scripts.Event;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.View.Game.Control {
    public class AccSteerView : EventView {
        
        public GameObject movableThrottleImage;
        
        public GameObject movableBrakeImage;
        
        public void SetThrottlePedalPosition(PointerEventData data) {
            // An unassigned or destroyed image is skipped, and the pointer data is then ignored.
            if (movableThrottleImage) {
                movableThrottleImage.transform.position = data.position;
            }
        }
        
        public void SetBrakePedalPositon(PointerEventData data) {
            if (movableBrakeImage) {
                movableBrakeImage.transform.position = data.position;
            }
        }
        
    }
}
