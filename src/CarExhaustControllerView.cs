/*
 * Drives exhaust flame particles together with a burst sound and a looping flame sound. Enable
 * plays the burst, starts the loop after half the burst clip and fades it toward 0.2 volume over
 * five seconds, then sets every particle system to steady emission. Disable stops the burst, fades
 * the loop out over 0.5 seconds and zeroes emission, with a coroutine stopping the loop and
 * restoring its volume once the fade has finished. CreateBurst briefly sets ten times the emission
 * rate with a shorter lifetime.
 */
using strange.extensions.mediation.impl;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;

public class CarExhaustControllerView : EventView
{
    public List<ParticleSystem> particles;
    public int emissionRate = 150;
    public float lifeTime = 0.05f;

    [Header("Sound FXs")]
    public AudioSource burstSoundFX;
    public AudioSource flameLoopSoundFX;

    private Coroutine resetSoundFxs;

    void Awake()
    {
        // If either source is unassigned, both are taken from this object's first two AudioSource
        // components in that order, so at least two must be present.
        if (burstSoundFX == null || flameLoopSoundFX == null)
        {
            burstSoundFX = GetComponents<AudioSource>()[0];
            flameLoopSoundFX = GetComponents<AudioSource>()[1];
        }
    }

    public void DisableParticles()
    {
        burstSoundFX.Stop();
        flameLoopSoundFX.DOFade(0f, 0.5f);

        resetSoundFxs = StartCoroutine(ResetSoundFxs());

        foreach (var ps in particles)
        {
            ParticleSystem.EmissionModule em = ps.emission;

            var lifeTime = ps.main.startLifetimeMultiplier;

            var lt = DOTween.To(() => { return lifeTime; }, x => lifeTime = x, 0f, .3f);

            ParticleSystem.EmissionModule em2 = ps.emission;
            em2.rateOverTime = 0;
        }
    }

    IEnumerator ResetSoundFxs()
    {
        // Matches the 0.5-second fade in DisableParticles, so the loop is stopped only after it
        // has faded out.
        yield return new WaitForSeconds(0.5f);

        flameLoopSoundFX.Stop();
        flameLoopSoundFX.volume = burstSoundFX.volume * 0.8f;
    }

    public void EnableParticles()
    {
        // Sounds restart only while the burst is not already playing, so repeated enable requests
        // do not retrigger them; the particle settings below are applied on every call.
        if (!burstSoundFX.isPlaying)
        {
            // A disable's fade and delayed stop still pending would silence the restarted loop.
            if (resetSoundFxs != null)
            {
                StopCoroutine(resetSoundFxs);
            }
            flameLoopSoundFX.DOKill();

            flameLoopSoundFX.volume = burstSoundFX.volume * 0.8f;

            burstSoundFX.Play();
            flameLoopSoundFX.PlayDelayed(burstSoundFX.clip.length / 2);
            flameLoopSoundFX.volume = burstSoundFX.volume;

            // The fade starts from the burst volume, for example 1.0 falling to 0.2 over five
            // seconds.
            flameLoopSoundFX.DOFade(0.2f, 5f);
        }

        foreach (var ps in particles)
        {
            ParticleSystem.EmissionModule em = ps.emission;
            em.rateOverTime = emissionRate;

            ParticleSystem.MainModule main = ps.main;
            main.startLifetimeMultiplier = 0.4f;
        }
    }


    public void CreateBurst()
    {
        foreach (var ps in particles)
        {
            ParticleSystem.EmissionModule em = ps.emission;
            // With the default rate of 150 this emits 1500 particles per second, and a lifetime
            // multiplier of 0.13 against 0.4 in EnableParticles keeps the burst short.
            em.rateOverTime = emissionRate * 10;

            ParticleSystem.MainModule main = ps.main;
            main.startLifetimeMultiplier = 0.13f;
        }
    }
}
