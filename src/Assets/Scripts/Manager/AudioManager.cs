/*
 * Holds an audio folder path and an AudioSource array on a strange EventView, both public but
 * hidden in the Unity inspector.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Manager
{
    public class AudioManager : EventView
    {
        [HideInInspector] public string RootPath = "Assets/Audio";

        [HideInInspector] public AudioSource[] sourceList;
    }
}
