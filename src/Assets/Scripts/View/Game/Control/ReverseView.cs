/*
 * Reverse pedal button that reports held and released states as GameEvent.Reverse on its own
 * dispatcher, and tilts the pedal model while it is held.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Event;
using JetBrains.Annotations;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.View.Game.Control {
    public class ReverseView : EventView, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {
        public bool State { get; protected set; }
        
        public Transform Pedal;

        private readonly Vector3 _rotateVector = new Vector3(GameConfig.PedalAngle, 0);

        [UsedImplicitly]
        private void Update() {
            // The step is scaled by timeScale rather than deltaTime, so the pedal eases a fixed
            // fraction each frame and stops moving when timeScale is 0.
            Pedal.localEulerAngles = Vector3.Lerp(Pedal.localEulerAngles, State ? _rotateVector : Vector3.zero, Time.timeScale * GameConfig.PedalRotateSpeed);
        }

        public void OnPointerDown(PointerEventData eventData) {
            // Repeated downs are ignored, so each press sends Reverse true only once.
            if (State) {
                return;
            }

            State = true;
            dispatcher.Dispatch(GameEvent.Reverse, State);
        }

        public void OnPointerUp(PointerEventData eventData) {
            if (!State) {
                return;
            }

            State = false;
            dispatcher.Dispatch(GameEvent.Reverse, State);
        }

        public void OnPointerExit(PointerEventData eventData) {
            // Leaving the button while it is held counts as a release.
            if (State) {
                OnPointerUp(eventData);
            }
        }
    }
}
