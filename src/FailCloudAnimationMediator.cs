/*
 * On registering, tells the context to stop audio and signals Failed. It then wires the fail
 * animation request straight to the view's animation method.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class FailCloudAnimationMediator : EventMediator<FailCloudAnimationView>
{
    public override void OnRegister()
    {
        DispatchToContext(GameEvent.StopAudio);
        DispatchToContext(GameEvent.Failed);
        dispatcher.AddListener(GameEvent.RequestFailAnimation, view.CreateFailAnimation);
    }
}
