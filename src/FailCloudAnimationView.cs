/*
 * Plays the fail effect at the vehicle. The particles move to the vehicle and play, and the
 * vehicle shrinks to zero scale over 0.8 s after a 0.2 s pause. After 1 s of real time the vehicle
 * is deactivated and Failed is dispatched with FellDown.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Entity;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using DG.Tweening;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FailCloudAnimationView : EventView
{
    public ParticleSystem failParticleSystem;

    private bool dontMove;

    [Inject]
    public IVehicleModel vehicleModel { get; set; }

    public void Start()
    {
    }

    public void CreateFailAnimation(IEvent payload)
    {
        failParticleSystem.transform.position = vehicleModel.Vehicle.transform.position;
        failParticleSystem.Play();
        DOTween.Sequence().AppendInterval(.2f).Append(vehicleModel.Vehicle.transform.DOScale(0, .8f));
        StartCoroutine(WaitForParticles());
    }

    IEnumerator WaitForParticles()
    {
        // Realtime waiting ignores Time.timeScale, so this delay holds even if game time is slowed
        // or paused.
        yield return new WaitForSecondsRealtime(1);
        vehicleModel.Vehicle.SetActive(false);
        dispatcher.Dispatch(GameEvent.Failed, FailType.FellDown);
    }
}
