/*
 * Plays the particle system on the same object whenever a NosCollected event is handed to it. The
 * system is looked up once, in Awake.
 */
using System.Collections;
using UnityEngine;

public class NosParticlesView : strange.extensions.mediation.impl.EventView
{
    private ParticleSystem ps;

    private void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    public void OnNosCollected(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
        ps.Play();
    }

    IEnumerator StopParticles()
    {
        yield return new WaitForSecondsRealtime(.30f);
    }
}
