/*
 * Shows the loading screen, loads vehicle data under the "CarData" key, then requests the photo
 * screen.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;

namespace Assets.Tests.Screen.Photo.Scripts.Controller
{
    public class InitPhotoScreenTestCommand : EventCommand
    {
        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            // Done before the photo screen request, so the vehicle model is filled by the time
            // that screen is asked for.
            vehicleModel.LoadData("CarData");
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.PhotoScreen);
        }
    }
}
