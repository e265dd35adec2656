/*
 * Mediator that routes coin-collected events to the coin particle view and dispatches a
 * coin-changed event to the context when it registers.
 */
using Assets.Scripts.Event;
using Assets.Scripts.View;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class CoinParticlesControllerMediator : EventMediator<CoinParticlesControllerView>
{
    public override void OnRegister()
    {
        dispatcher.AddListener(CollectibleVfxEvents.CoinCollected, view.OnCoinCollected);
        DispatchToContext(GameEvent.CoinChanged);
    }
}
