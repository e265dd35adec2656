/*
 * Mediator for a drifting cloud; it sets nothing up when registered.
 */
using strange.extensions.mediation.impl;

public class SkyCloudsMoverMediator : EventMediator<SkyCloudsMoverView>
{

    public override void OnRegister()
    {
       
    }
}
