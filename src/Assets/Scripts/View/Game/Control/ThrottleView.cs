/*
 * Throttle pedal UI that tracks a pressed State and announces its changes. Pointer down and up
 * flip State and dispatch GameEvent.Forward along with ThrottlePedalEvent Pressed or Released. The
 * State checks stop repeated downs or ups from dispatching twice. Leaving the pedal counts as
 * releasing it, and each drag re-sends Pressed with the latest pointer data.
 */
using Assets.Scripts.Event;
using UnityEngine.EventSystems;

namespace Assets.Scripts.View.Game.Control {
    public class ThrottleView : BasePedalView,
                                IPointerDownHandler,
                                IPointerUpHandler,
                                IPointerExitHandler,
                                IDragHandler
    {
        /// <summary>
        /// Read each frame by ThrottleMediator to set throttleInput.
        /// </summary>
        public bool State { get; protected set; }

        public void OnPointerDown(PointerEventData eventData) {
            SetPedalPressedState();

            // The visual pressed state is applied even when State is already true. Only the events
            // are deduplicated.
            if (State)
                return;

            State = true;
            dispatcher.Dispatch(GameEvent.Forward, State);

            dispatcher.Dispatch(ThrottlePedalEvent.Pressed, eventData);
        }

        public void OnPointerUp(PointerEventData eventData) {
            SetPedalReleasedState();

            if (!State)
                return;

            State = false;
            dispatcher.Dispatch(GameEvent.Forward, State);

            dispatcher.Dispatch(ThrottlePedalEvent.Released, eventData);
        }

        public void OnPointerExit(PointerEventData eventData) {
            SetPedalReleasedState();

            // Goes through OnPointerUp so the Released and Forward events fire exactly as on a
            // normal release.
            if (State)
                OnPointerUp(eventData);
        }

        public void OnDrag(PointerEventData eventData) {
            // Sent on every drag movement without changing State, so listeners on Pressed can
            // receive it many times during one press.
            dispatcher.Dispatch(ThrottlePedalEvent.Pressed, eventData);
        }
    }
}
