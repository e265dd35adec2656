/*
 * Base for pedal buttons; it switches between a released and a pressed look by activating exactly
 * one of two image objects.
 */
using Assets.Scripts.Event;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.View.Game.Control {
    public class BasePedalView : EventView {
        public Image PedalReleasedImage;
        public Image PedalPressedImage;

        public void SetPedalReleasedState() {
            // Both images must be assigned, because either call uses them without a check.
            PedalReleasedImage.gameObject.SetActive(true);
            PedalPressedImage.gameObject.SetActive(false);
        }

        public void SetPedalPressedState() {
            PedalReleasedImage.gameObject.SetActive(false);
            PedalPressedImage.gameObject.SetActive(true);
        }
        
       
    }
}
