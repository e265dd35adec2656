/*
 * Stand-in for EVP (Edy's Vehicle Physics): the vehicle audio component with its engine sound, which
 * the game starts and stops. There is no sound: the engine sound plays and stops the car's
 * AudioSource, when it has one.
 */
using System;
using UnityEngine;

namespace EVP
{
    public class VehicleAudio : MonoBehaviour
    {
        public EngineSound newEngineSound = new EngineSound();

        private void Awake()
        {
            newEngineSound.source = GetComponent<AudioSource>();
        }
    }

    [Serializable]
    public class EngineSound
    {
        [NonSerialized]
        internal AudioSource source;

        public void StartEngineAudio()
        {
            if (source != null && !source.isPlaying)
            {
                source.Play();
            }
        }

        public void StopEngineAudio()
        {
            if (source != null)
            {
                source.Stop();
            }
        }
    }
}
