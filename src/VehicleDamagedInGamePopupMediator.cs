/*
 * Sets up the in-game damaged-vehicle popup. On registration it closes any open popup, wires the
 * view's repair and garage requests, and disables the repair button when the player lacks
 * CarRepairPrice or the video button when no ad is ready. Each handler saves and then closes this
 * popup. Repair clears damage on the current vehicle, charges the price and reloads the level,
 * while garage loads the garage.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine.Advertisements;

public class VehicleDamagedInGamePopupMediator : EventMediator<VehicleDamagedInGamePopupView>
{
    public enum InternalEvents
    {
        RequestRepairCar,
        RequestReturnGarage
    }

    [Inject]
    public IPlayerModel playerModel { get; set; }

    [Inject]
    public IVehicleModel vehicleModel { get; set; }


    public override void OnRegister()
    {
        // Sent with no payload, before the listeners are added, unlike the later closes that pass
        // this gameObject.
        DispatchToContext(PopupEvents.ClosePopupRequest);
        
        view.dispatcher.AddListener(InternalEvents.RequestRepairCar, RepairCar);
        view.dispatcher.AddListener(InternalEvents.RequestReturnGarage, LoadGarage);

        // Checked once at registration, so later cash changes do not re-enable the button.
        if(!playerModel.HasCash(GameConfig.CarRepairPrice))
            view.HideRepairButton();

        if (!Advertisement.IsReady())
            view.HideVideoButton();
    }
    
    void LoadGarage(IEvent payload)
    {
        dispatcher.Dispatch(GameEvent.SaveGame);
        dispatcher.Dispatch(PopupEvents.ClosePopupRequest, gameObject);
        dispatcher.Dispatch(GameEvent.LoadGarage);
    }
    
    void RepairCar(IEvent payload)
    {
        // The vehicle is found in the player model by the current vehicle's Id, and its Damage is
        // zeroed before SaveGame is dispatched.
        var vehicle = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
        vehicle.Damage = 0;
        playerModel.CashOut(GameConfig.CarRepairPrice);
        // Saving comes before the close and the level load, so the cleared damage and deducted
        // cash are included in the save.
        dispatcher.Dispatch(GameEvent.SaveGame);
        dispatcher.Dispatch(PopupEvents.ClosePopupRequest, gameObject);
        dispatcher.Dispatch(GameEvent.LoadLevel);
    }

    /// <summary>
    /// Same steps as RepairCar, without charging cash.
    /// </summary>
    void GiveVideoReward()
    {
        var vehicle = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
        vehicle.Damage = 0;
        dispatcher.Dispatch(GameEvent.SaveGame);
        dispatcher.Dispatch(PopupEvents.ClosePopupRequest, gameObject);
        dispatcher.Dispatch(GameEvent.LoadLevel);
    }
}
