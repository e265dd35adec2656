/*
 * Forwards the shared NosCollected effect event straight to the view's handler, adding the
 * listener on register and removing it on removal.
 */
using strange.extensions.mediation.impl;

public class NosParticlesMediator : EventMediator<NosParticlesView>
{
    public override void OnRegister()
    {
        dispatcher.AddListener(CollectibleVfxEvents.NosCollected, view.OnNosCollected);
    }

    public override void OnRemove()
    {
        dispatcher.RemoveListener(CollectibleVfxEvents.NosCollected, view.OnNosCollected);
    }
}
