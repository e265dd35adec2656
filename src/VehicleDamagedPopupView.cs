/*
 * Close dispatches ClosePopupRequest with this gameObject directly, while repair goes through the
 * mediator's internal event.
 */
using Assets.Scripts.Event;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

public class VehicleDamagedPopupView : EventView
{
    public Button repairButton;

    public void ClickClose()
    {
        dispatcher.Dispatch(PopupEvents.ClosePopupRequest, gameObject);
    }

    public void ClickRepair()
    {
        dispatcher.Dispatch(VehicleDamagedPopupMediator.InternalEvents.RequestRepairCar);
    }

    public void HideButton()
    {
        repairButton.interactable = false;
    }
}
