/*
 * While the player stays in the trigger, plays the named clip whenever it isn't already playing. A
 * cycle that is running is never restarted partway through.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

    public class ElevatorMover : EventView
    {
        public Animation elevatorAnimator;
        public string AnimationName;

        private void OnTriggerStay(Collider other)
        {
            if (other.tag == "Player" && !elevatorAnimator.IsPlaying(AnimationName))
            {
                elevatorAnimator.Play(AnimationName);
            }
        }
    }
