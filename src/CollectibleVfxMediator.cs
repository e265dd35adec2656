/*
 * Mediator that subscribes the collectible effects view to coin-collected and fix-item-collected
 * events on registration.
 */
using strange.extensions.mediation.impl;

public class CollectibleVfxMediator : EventMediator<CollectibleVfxView>
{
    public override void OnRegister()
    {
        dispatcher.AddListener(CollectibleVfxEvents.CoinCollected, view.OnCoinCollected);
        dispatcher.AddListener(CollectibleVfxEvents.FixItemCollected, view.OnFixItemCollected);
    }
}
