/*
 * When a fix item view reports that it was collected, the mediator repairs the current vehicle in
 * the player's stored vehicle state. It finds that state by the current vehicle's Id and lowers
 * its Damage by GameConfig.FixItemRepairValue. It then dispatches the game event and the VFX
 * event.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class FixItemMediator : EventMediator<FixItemView>
{
    [Inject]
    public IVehicleModel vehicleModel { get; set; }
    [Inject]
    public IPlayerModel playerModel { get; set; }

    public override void OnRegister()
    {
        view.dispatcher.AddListener(FixItemEvents.OnFixItemCollected, OnFixItemCollected);
    }

    private void OnFixItemCollected(IEvent payload)
    {
        var vehicleState=playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);

        // Clamped at zero; damage 10 minus a repair value of 25 gives 0, not -15.
        vehicleState.Damage = Mathf.Max(0, vehicleState.Damage - GameConfig.FixItemRepairValue);

        dispatcher.Dispatch(GameEvent.FixItemCollected);
        dispatcher.Dispatch(CollectibleVfxEvents.FixItemCollected);
    }
}
