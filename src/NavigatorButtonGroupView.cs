/*
 * Controls which navigation button is highlighted. Start collects one button view per child
 * transform, in hierarchy order, and selects the middle one. The target slot follows the camera's
 * page: it tracks the page near either end of the route and stays in the middle otherwise. Touch
 * deltas are turned into a button index and sent back through this view's dispatcher. The mediator
 * then calls DeselectAllButThis and AnimateToCenter, which steps the highlight one button at a
 * time toward the target slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Linq;
using Assets.Scripts.Event;
using strange.extensions.dispatcher.api;

public class NavigatorButtonGroupView : strange.extensions.mediation.impl.EventView
{
    Coroutine animationCoroutine;
    List<MapNavigationButtonView> mapNavigationButtons = new List<MapNavigationButtonView>();
    public Assets.Scripts.View.Menu.Level.RouteCamera routeCamera;

    /// <summary>
    /// Deltas are bucketed by absolute value: above 10 gives offset 4, above 8.5 gives 3, above 5.5
    /// gives 2 and from 1 gives 1. Below the threshold nothing is sent.
    /// </summary>
    const float maxDelta = 10f;
    const float deltaTreshold = 1f;

    protected override void Start()
    {
        base.Start();

        foreach (Transform mapButton in this.transform)
        {
            mapNavigationButtons.Add(mapButton.GetComponent<MapNavigationButtonView>());
        }
        SelectMiddleButton();
    }

    void SelectMiddleButton()
    {
        var middleIndex = GetMiddleIndex();
        mapNavigationButtons[middleIndex].Select();
    }

    int GetMiddleIndex()
    {
        // This is the floor of half the count, so five buttons give index 2 and four buttons also
        // give 2.
        float count = mapNavigationButtons.Count;
        return (int)Mathf.Floor(count / 2);
    }

    int GetFinalTargetIndex()
    {
        if(routeCamera == null)
        {
            return GetMiddleIndex();
        }
        
        var pageNumber = routeCamera.GetPageNumber();
        // Near the start the target is the page itself, and near the end it counts back from the
        // second-to-last button. With five buttons (middle 2) and ten pages: page 1 gives 1, pages
        // 2 to 8 give 2, page 9 gives 3 - 1 = 2 and page 10 gives 3.
        if (pageNumber < GetMiddleIndex())
        {
            return pageNumber;
        }
        else if (pageNumber > routeCamera.GetTotalPage() - GetMiddleIndex())
        {
            return (mapNavigationButtons.Count - 2) - (routeCamera.GetTotalPage() - pageNumber);
        }
        else
        {
            return GetMiddleIndex();
        }
    }

    public int GetPagingFactor(int pagingFactor)
    {
        return pagingFactor - GetFinalTargetIndex();
    }

    public void DeselectAllButThis(MapNavigationButtonView selectedButton)
    {
        foreach (var button in mapNavigationButtons)
        {
            if (!ReferenceEquals(button, selectedButton))
                button.Deselect();
            else
                button.Select();            
        }
    }

    public void AnimateToCenter(MapNavigationButtonView button)
    {
        // Any running step animation is stopped first, so two coroutines never move the highlight
        // at the same time.
        if(animationCoroutine != null)
        {
            StopCoroutine(animationCoroutine);
        }
        var currentIndex = mapNavigationButtons.IndexOf(button);
        animationCoroutine = StartCoroutine(AnimateToCenterAsync(currentIndex, GetFinalTargetIndex()));
    }

    IEnumerator AnimateToCenterAsync(int currentIndex, int middleIndex)
    {
        float timeIterator = 0;
        // Each step waits a little longer than the last (0.1 s, then 0.15 s, 0.2 s and so on) and
        // moves the selection one button toward the target. If the start already equals the
        // target, neither loop runs.
        if (currentIndex < middleIndex)
        {
            for (var i = currentIndex; i < middleIndex; i++)
            {
                yield return new WaitForSeconds(0.1f + timeIterator);
                timeIterator += 0.05f;

                mapNavigationButtons[i].Deselect();
                mapNavigationButtons[i + 1].Select();
            }
        } else
        {
            for (var i = currentIndex; i > middleIndex; i--)
            {
                yield return new WaitForSeconds(0.1f + timeIterator);
                timeIterator += 0.05f;

                mapNavigationButtons[i].Deselect();
                mapNavigationButtons[i - 1].Select();
            }
        }
    }

    public void OnRouteMovedWithTouch(float delta)
    {
        // Near either end of the route the delta is ignored and the button for the computed target
        // slot is requested instead. routeCamera must be set before this runs.
        if (routeCamera.GetPageNumber() < GetMiddleIndex())
        {
            dispatcher.Dispatch(NavigationButtonEvents.OnNavigationRequestedFromCamera, mapNavigationButtons[GetFinalTargetIndex()]);
            return;
        }
        else if (routeCamera.GetPageNumber() > (routeCamera.GetTotalPage() - GetMiddleIndex()))
        {
            dispatcher.Dispatch(NavigationButtonEvents.OnNavigationRequestedFromCamera, mapNavigationButtons[GetFinalTargetIndex()]);
            return;
        }

        var absoluteDelta = Mathf.Abs(delta);

        if (absoluteDelta < deltaTreshold)
        {
            return;
        }

        var offset = 0;

        if (absoluteDelta > maxDelta)
            offset = 4;
        else if (absoluteDelta > 8.5f)
            offset = 3;
        else if (absoluteDelta > 5.5f)
            offset = 2;
        else if (absoluteDelta >= 1f)
            offset = 1;

        // A negative delta picks a lower index. For example, a delta of -6 gives offset -2, so
        // with nine buttons (middle 4) button 2 is requested.
        if (delta < 0)
            offset *= -1;

        dispatcher.Dispatch(NavigationButtonEvents.OnNavigationRequestedFromCamera, mapNavigationButtons[(GetMiddleIndex() + offset)]);
    }

    public void OnRouteCameraInitialized()
    {
        // A zero delta only matters near either end of the route, where the edge target is
        // requested. Elsewhere it falls below the threshold and the middle selection from Start
        // stays.
        OnRouteMovedWithTouch(0);
    }
}
