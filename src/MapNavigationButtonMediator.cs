/*
 * Mediator that dispatches the navigation-button event to the context once, when it registers.
 */
using Assets.Scripts.Event;
using strange.extensions.mediation.impl;
using UnityEngine.EventSystems;

public class MapNavigationButtonMediator : EventMediator<MapNavigationButtonView>
{
    public MapNavigationButtonMediator()
    {
    }

    /// <summary>
    /// This fires once at registration. The view dispatches the click itself, passing itself as the
    /// data.
    /// </summary>
    public override void OnRegister()
    {
        DispatchToContext(NavigationButtonEvents.OnNavigationButtonClicked);
    }
}
