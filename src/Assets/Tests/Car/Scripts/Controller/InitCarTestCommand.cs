/*
 * Runs once at context start. It sets the game to Playing, stores the car to drive in the vehicle
 * model, marks the car as loaded and then dispatches StartLevel.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using EVP;
using UnityEngine;

namespace Assets.Tests.Car.Scripts.Controller
{
    public class InitCarTestCommand : EventCommand
    {
        [Inject]
        public IVehicleModel vehicleModel { get; set; }
        [Inject]
        public ISceneModel sceneModel { get; set; }
        [Inject]
        public IGameModel gameModel { get; set; }

        public override void Execute()
        {
            gameModel.State = GameState.Playing;

            var vehicles = Object.FindObjectsOfType<VehicleController>();

            foreach (var vehicle in vehicles)
            {
                // Only enabled controllers count. If several are enabled, the last one found wins;
                // if none is, Vehicle keeps its earlier value.
                if (vehicle.gameObject.GetComponent<VehicleController>().enabled)
                {
                    vehicleModel.Vehicle = vehicle.gameObject;
                }
            }

            sceneModel.CarLoaded = true;
            dispatcher.Dispatch(GameEvent.StartLevel);
        }
    }
}
