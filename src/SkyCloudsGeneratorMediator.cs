/*
 * Mediator that has its view generate the sky clouds once, on registration.
 */
using strange.extensions.mediation.impl;

public class SkyCloudsGeneratorMediator : EventMediator<SkyCloudsGeneratorView>
{
    public override void OnRegister()
    {
        view.GenerateClouds();
    }
}
