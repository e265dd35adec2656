/*
 * Sets up a simpler damaged-vehicle popup. It closes any open popup on registration and disables
 * repair when the player cannot pay CarRepairPrice. A repair clears the current vehicle's damage,
 * charges the price, saves and closes, without reloading the level.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class VehicleDamagedPopupMediator : EventMediator<VehicleDamagedPopupView>
{
    public enum InternalEvents
    {
        RequestRepairCar
    }

    [Inject]
    public IPlayerModel playerModel { get; set; }

    [Inject]
    public IVehicleModel vehicleModel { get; set; }

    public override void OnRegister()
    {
        DispatchToContext(PopupEvents.ClosePopupRequest);
        
        view.dispatcher.AddListener(InternalEvents.RequestRepairCar, RepairCar);

        if(!playerModel.HasCash(GameConfig.CarRepairPrice))
            view.HideButton();
    }

    void RepairCar(IEvent payload)
    {
        var vehicle = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
        vehicle.Damage = 0;
        playerModel.CashOut(GameConfig.CarRepairPrice);
        // The save is dispatched before the close, after both the damage and the cash change.
        dispatcher.Dispatch(GameEvent.SaveGame);
        dispatcher.Dispatch(PopupEvents.ClosePopupRequest, gameObject);
    }
}
