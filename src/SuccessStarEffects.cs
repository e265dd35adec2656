/*
 * Turns on the sparkles object and plays the hit sound when PlayRestOfFXs is called.
 */
using UnityEngine;

public class SuccessStarEffects : MonoBehaviour
{
    public GameObject Sparkles;
    public AudioSource HitSFX;

    public void PlayRestOfFXs()
    {
        Sparkles.SetActive(true);
        HitSFX.Play();
    }
}
