/*
 * Changes how the car handles while it is on this surface. Entering raises the current vehicle's
 * tire friction to 3 and its rolling resistance to 2. Leaving writes back the fixed values 1.8 and
 * 0.13.
 */
using Assets.Scripts.Model;
using EVP;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;

public class HorizontalElevatorView : EventView
{
    public Animation elevatorAnimator;

    [Inject]
    public IVehicleModel VehicleModel { get; set; }

    public Coroutine sanityCheck;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Acts on the model's current vehicle, not on the object that touched the trigger.
            VehicleController vehicleController = VehicleModel.Vehicle.GetComponent<VehicleController>();

            vehicleController.tireFriction = 3f;
            vehicleController.rollingResistance = 2f;
        }
    }

    void RevertTireFriction()
    {
            VehicleController vehicleController = VehicleModel.Vehicle.GetComponent<VehicleController>();

            vehicleController.tireFriction = 1.8f;
            vehicleController.rollingResistance = 0.13f;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            RevertTireFriction();
        }
    }
}
