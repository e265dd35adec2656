/*
 * Popup buttons call the Click methods. Repair and garage dispatch the mediator's internal events
 * on this view's dispatcher, and watch-video shows a Unity ad. The Hide methods only make buttons
 * non-interactable, so they stay visible.
 */
using Assets.Scripts.Event;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class VehicleDamagedInGamePopupView : EventView
{
    public Button repairButton;
    public Button watchVideoButton;
    public Button garageButton;

    public void ClickRepair()
    {
        dispatcher.Dispatch(VehicleDamagedInGamePopupMediator.InternalEvents.RequestRepairCar);
    }

    public void ClickGarage()
    {
        dispatcher.Dispatch(VehicleDamagedInGamePopupMediator.InternalEvents.RequestReturnGarage);
    }

    public void ClickWatchVideo()
    {
        // Shows the default ad placement, and the outcome arrives in AdCallbackhandler through
        // resultCallback.
        Advertisement.Show(new UnityEngine.Advertisements.ShowOptions
        {
            resultCallback = AdCallbackhandler
        });
    }

    private void AdCallbackhandler(ShowResult obj)
    {
        switch (obj)
        {
            case UnityEngine.Advertisements.ShowResult.Failed:
                break;
            case UnityEngine.Advertisements.ShowResult.Finished:
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                break;
        }
    }

    /// <summary>
    /// Greys the button out by setting interactable to false instead of hiding it.
    /// </summary>
    public void HideRepairButton()
    {
        repairButton.interactable = false;
    }
    
    public void HideVideoButton()
    {
        watchVideoButton.interactable = false;
    }
}
