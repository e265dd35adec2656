/*
 * Pauses play: it silences the vehicle's engine audio, sets the game state to Pause, stops time
 * with a zero timeScale, shows the pause screen and dispatches SaveGame.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using EVP;
using strange.extensions.command.impl;
using GhostCar;
using strange.extensions.dispatcher.api;

namespace Assets.Scripts.Controller.Game
{
    public class PauseCommand : EventCommand
    {

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        public override void Execute()
        {
			VehicleAudio _vehicleAudio = vehicleModel.Vehicle.GetComponent<VehicleAudio>();
			_vehicleAudio.enabled = false;
			_vehicleAudio.newEngineSound.StopEngineAudio();

			// Leaving the Playing state also makes FailedCommand ignore any fail event raised
			// while paused.
			gameModel.State = GameState.Pause;
            UnityEngine.Time.timeScale = 0f;
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.PauseScreen);
            dispatcher.Dispatch(GameEvent.SaveGame);
        }
    }
}
