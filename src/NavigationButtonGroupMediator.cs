/*
 * Keeps a row of map navigation buttons in step with the route camera. A click that arrives on the
 * shared dispatcher deselects the other buttons, asks the camera to move by a paging factor and
 * animates the highlight toward its target slot. Camera touch movement is handed to the view,
 * which replies on its own dispatcher with a button to select. The camera reference arrives
 * through an init event and has to be set before any touch handling runs.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.View.Menu.Level;
using strange.extensions.mediation.impl;
using UnityEngine;

public class NavigationButtonGroupMediator : EventMediator<NavigatorButtonGroupView>
{
    public override void OnRegister()
    {
        // This one listens on the view's own dispatcher, not the shared one, because the view
        // raises it from its own touch handling.
        view.dispatcher.AddListener(NavigationButtonEvents.OnNavigationRequestedFromCamera, OnNavigationRequestedFromCamera);
        dispatcher.AddListener(NavigationButtonEvents.OnNavigationButtonClicked, OnNavigationButtonClicked);
        dispatcher.AddListener(RouteCameraEvents.MovedWithTouch, OnRouteMovedWithTouch);
        dispatcher.AddListener(RouteCameraEvents.OnRouteCameraInit, OnRouteCameraInit);
    }

    public override void OnRemove()
    {
        view.dispatcher.RemoveListener(NavigationButtonEvents.OnNavigationRequestedFromCamera, OnNavigationRequestedFromCamera);
        dispatcher.RemoveListener(NavigationButtonEvents.OnNavigationButtonClicked, OnNavigationButtonClicked);
        dispatcher.RemoveListener(RouteCameraEvents.MovedWithTouch, OnRouteMovedWithTouch);
        dispatcher.RemoveListener(RouteCameraEvents.OnRouteCameraInit, OnRouteCameraInit);
    }

    private void OnRouteCameraInit(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
        // Only the first init payload is kept, so later init events never replace the view's
        // camera.
        if (view.routeCamera == null)
        {
            view.routeCamera = (RouteCamera) payload.data;
            view.OnRouteCameraInitialized();
        }
    }

    private void OnNavigationRequestedFromCamera(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
         var button = (MapNavigationButtonView) payload.data;
        view.DeselectAllButThis(button);
        view.AnimateToCenter(button);
    }

    private void OnNavigationButtonClicked(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
        var button = (MapNavigationButtonView) payload.data;
        view.DeselectAllButThis(button);

        // The distance sent to the camera is the button's paging factor minus the current target
        // slot, as computed in GetPagingFactor.
        dispatcher.Dispatch(RouteCameraEvents.RequestMoveToNextPage, view.GetPagingFactor(button.pagingFactor));
        view.AnimateToCenter(button);
    }

    private void OnRouteMovedWithTouch(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
    {
        var delta = (float)payload.data;
        view.OnRouteMovedWithTouch(delta);
    }
}
