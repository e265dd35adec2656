/*
 * Calls the view's respawn animation on every global Retry event. The view decides whether
 * anything plays, based on whether a checkpoint was used.
 */
using Assets.Scripts.Event;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class RespawnEffectMediator : EventMediator<RespawnEffectView>
{
    public override void OnRegister()
    {
        dispatcher.AddListener(GameEvent.Retry, OnRetry );
    }

    private void OnRetry(IEvent payload)
    {
        view.PlayRespawnAnimation();
    }

    public override void OnRemove()
    {
        dispatcher.RemoveListener(GameEvent.Retry, OnRetry );
    }

}
