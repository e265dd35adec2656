/*
 * Mediator that turns the exhaust view's particles off on registration, then maps dispatcher
 * requests onto it: play enables particles and sounds, stop disables them, and immediate exit
 * stops both audio sources at once without touching the particles.
 */
using System.Collections;
using Assets.Scripts.View;
using strange.extensions.mediation.impl;
using UnityEngine;

public class CarExhaustControllerMediator : EventMediator<CarExhaustControllerView>
{
    public override void OnRegister()
    {
        view.DisableParticles();

        dispatcher.AddListener(CarExhaustEvents.RequestPlayExhaustAnim, OnExhaustAnimRequested);
        dispatcher.AddListener(CarExhaustEvents.RequestStopExhaustAnim, OnExhaustAnimRStopRequested);
        dispatcher.AddListener(CarExhaustEvents.RequestImmediateExit, OnImmediateExitRequested);
    }

    private void OnImmediateExitRequested(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
        view.burstSoundFX.Stop();
        view.flameLoopSoundFX.Stop();
    }

    private void OnExhaustAnimRStopRequested(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
        view.DisableParticles();
    }

    private void OnExhaustAnimRequested(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
        view.EnableParticles();
    }

    /// <summary>
    /// Sequence of a random wait between 0.07 and 0.12 seconds, a burst at high emission, then
    /// after 0.07 seconds the steady emission setting.
    /// </summary>
    IEnumerator CountDownForParticles()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.07f, 0.12f));

        view.CreateBurst();

        yield return new WaitForSeconds(0.07f);

        view.EnableParticles();
    }
}
