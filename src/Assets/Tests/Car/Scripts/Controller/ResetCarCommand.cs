/*
 * Moves the stored car back to the world origin with zero rotation when the "5" event fires.
 */
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Tests.Car.Scripts.Controller
{
    public class ResetCarCommand : EventCommand
    {
        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        public override void Execute()
        {
            // Vehicle must already be set by InitCarTestCommand, or these calls throw.
            vehicleModel.Vehicle.transform.position = Vector3.zero;
            vehicleModel.Vehicle.transform.eulerAngles = Vector3.zero;
            vehicleModel.Vehicle.GetComponent<Rigidbody>().isKinematic = true;
            vehicleModel.Vehicle.GetComponent<Rigidbody>().isKinematic = false;
        }
    }
}
