/*
 * On each coin-collected event, waits 0.3 seconds, emits one particle, increments the last
 * result's collected coin count and dispatches a coin-changed event.
 */
using System.Collections;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class CoinParticlesControllerView : EventView
{
    private ParticleSystem ps;

    [Inject]
    public IGameModel gameModel { get; set; }

    private void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    public void OnCoinCollected(IEvent payload)
    {
        StartCoroutine(StopParticles());
    }

    IEnumerator StopParticles()
    {
        // A realtime wait keeps running at time scale zero, so the coin is still counted while the
        // game is paused.
        yield return new WaitForSecondsRealtime(0.3f);

        ps.Emit(1);

        gameModel.LastResult.CollectedCoin++;

        dispatcher.Dispatch(GameEvent.CoinChanged);
    }
}
