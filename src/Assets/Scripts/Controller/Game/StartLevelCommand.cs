/*
 * Starts a level once both the environment and the car are loaded; until both flags are set it
 * only dispatches LevelLoading. With no vehicle instance it falls back to the level screen.
 * Otherwise it enables the vehicle controller and hands off to Retry, which does the actual reset
 * and start.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using EVP;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;

namespace Assets.Scripts.Controller.Game
{
    public class StartLevelCommand : EventCommand
    {

        [Inject]
        public ISceneModel sceneModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(GameEvent.LevelLoading);

            if (!sceneModel.EnvironmentLoaded || !sceneModel.CarLoaded)
            {
                return;
            }
            if (vehicleModel.Vehicle == null)
            {
                dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LevelScreen);
                return;
            }

            VehicleController _car = vehicleModel.Vehicle.GetComponent<VehicleController>();
            _car.enabled = true;
            dispatcher.Dispatch(GameEvent.Retry);
        }
    }
}
