/*
 * Toggles the vehicle camera: Top switches to Follow, and any other mode switches to Top. The new
 * mode is applied to the vehicle and copied into the player's settings.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Controller.Game
{
    public class ChangeCameraCommand : EventCommand
    {
        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }
        public override void Execute()
        {
            Retain();

            if (vehicleModel.CameraMode == CameraMode.Top)
            {
                vehicleModel.CameraMode = CameraMode.Follow;
            }
            else
            {
                vehicleModel.CameraMode = CameraMode.Top;
            }

            vehicleModel.SetCamera(vehicleModel.CameraMode);

            // Copying the mode into the player settings keeps the player model in agreement with
            // the vehicle model.
            playerModel.Settings.CameraMode = vehicleModel.CameraMode;

            Release();
        }
    }
}
