/*
 * Brake pedal button that reports pointer presses, releases and drags as events on its own
 * dispatcher for BrakeMediator, and tracks in State whether it is held.
 */
using Assets.Scripts.Event;
using DG.Tweening;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.View.Game.Control {
	public class BrakeView : BasePedalView, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IDragHandler {

		public bool State { get; protected set; }

		public void OnPointerDown(PointerEventData eventData) {
			
          
            SetPedalPressedState();
			// BrakePress carries the state from before this press and is sent even on a repeated
			// press. It goes out ahead of Brake, so the mediator can choose reverse first.
			dispatcher.Dispatch(GameEvent.BrakePress, State);
			
			if (State) {
				return;
			}

			State = true;
			dispatcher.Dispatch(GameEvent.Brake, State);

			dispatcher.Dispatch(BrakePedalEvent.Pressed, eventData);
		}

		public void OnPointerUp(PointerEventData eventData) {

            SetPedalReleasedState();
			dispatcher.Dispatch(GameEvent.BrakeRelease, State);
			
			if (!State) {
				return;
			}

			State = false;
			dispatcher.Dispatch(GameEvent.Brake, State);
			dispatcher.Dispatch(BrakePedalEvent.Released, eventData);
		}

		public void OnPointerExit(PointerEventData eventData) {
			// Sliding off the button counts as a release, so a held pedal cannot stay pressed
			// after the pointer leaves.
			SetPedalReleasedState();
			if (State) {
				OnPointerUp(eventData);
			}
		}


		public void OnDrag(PointerEventData eventData) {
			dispatcher.Dispatch(BrakePedalEvent.Pressed, eventData);
		}

		private void Update() {
		}
	}
}
