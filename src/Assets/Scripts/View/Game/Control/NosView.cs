/*
 * Nitro button and gauge. CurrentNosAmount is static, so every instance shares it and it persists
 * between levels. Update refills it each frame up to the slider maximum, shows it on the slider,
 * and fades the fill between passive and active looks around a quarter of capacity. Presses are
 * accepted only with enough nitro and at low speed, and are reported to NosMediator through
 * NosPedalEvent.
 */
using Assets.Scripts.Event;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.View.Game.Control {
    public class NosView : BasePedalView, IPointerDownHandler, IPointerUpHandler, IDragHandler {
        public bool State { get; protected set; }

        public Image FillImage;

        public Slider NosSlider;
        
        public GameObject FullNosBackground;
        
        public ParticleSystem FullNosParticles;

        public Animation AttractNosAnimation;

        public Sprite NosActiveImage;

        public Color NosActiveColor;

        public Sprite NosPassiveImage;

        public Color NosPassiveColor;

        public static float CurrentNosAmount = 0;

        public float NosTankCapacity = 100f;

        public float NosRefillRate = 0.15f;

        internal Rigidbody mVehicleRigidbody; 

        protected override void Start() {
            dispatcher.Dispatch(NosUIEvents.UpdateVehicleSpecificNosProperties);
        }

        private float colorLerpTimer;

        /// <summary>
        /// Records which side of the quarter threshold the gauge was on last frame, so the colour
        /// fade restarts only when the gauge crosses it.
        /// </summary>
        private bool changedRecently;

        private void Update() {

            colorLerpTimer += Time.deltaTime;
            // Clamping makes the fade last one second and then hold the target colour.
            colorLerpTimer = Mathf.Clamp(colorLerpTimer, 0f, 1f);

            // With a maximum of 100, a drop from 30 to 20 resets the timer and fades from the
            // active to the passive colour over the next second.
            if (CurrentNosAmount < NosSlider.maxValue * 0.25f) {
                if (changedRecently) {
                    changedRecently = false;
                    colorLerpTimer = 0;
                }

                FillImage.sprite = NosPassiveImage;
                FillImage.color = Color.Lerp(NosActiveColor, NosPassiveColor, colorLerpTimer);
            }

            else {
                if (!changedRecently) {
                    changedRecently = true;
                    colorLerpTimer = 0;
                }
                
                FillImage.sprite = NosActiveImage;
                FillImage.color = Color.Lerp(NosPassiveColor, NosActiveColor, colorLerpTimer);
            }

            if (CurrentNosAmount < NosSlider.maxValue) {
                FullNosBackground.SetActive(false);
                // Refill is a fixed step per frame and can overshoot the maximum by less than one
                // step; the slider displays the clamped value.
                CurrentNosAmount += NosRefillRate;
            }
            else {
                FullNosBackground.SetActive(true);
            }
			NosSlider.value = CurrentNosAmount;

        }
        

        internal void AttractNosButton() {
            if (AttractNosAnimation != null && !AttractNosAnimation.isPlaying)
                AttractNosAnimation.Play();
        }

        public void NosCollected() {
			if (NosSlider != null)
				CurrentNosAmount = NosSlider.maxValue;
		}


		public void OnPointerDown(PointerEventData eventData) {

             // With a maximum of 100, a press needs at least 25 nitro and a speed of at most 20;
             // otherwise nothing changes, not even the image.
             if (CurrentNosAmount < NosSlider.maxValue * 0.25f ||  mVehicleRigidbody.velocity.magnitude > 20f) { 
                return;
            }
             SetPedalPressedState();

            if (State) {
                return;
            }

            State = true;
            dispatcher.Dispatch(NosPedalEvent.Pressed, eventData);
        }

        public void OnPointerUp(PointerEventData eventData) {
            SetPedalReleasedState();
            if (!State) {
                return;
            }

            State = false;
            dispatcher.Dispatch(NosPedalEvent.Released, eventData);


        }


        /// <summary>
        /// Dragging onto the button can start nitro under the same limits as a press.
        /// </summary>
        public void OnDrag(PointerEventData eventData) {

             if (CurrentNosAmount < NosSlider.maxValue * 0.25f ||  mVehicleRigidbody.velocity.magnitude > 20f) { 
                return;
            }

            SetPedalPressedState();
            
            if (State) {
                return;
            }

            State = true;
            dispatcher.Dispatch(NosPedalEvent.Pressed, eventData);

        }
    }
}
