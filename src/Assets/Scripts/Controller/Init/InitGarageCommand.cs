/*
 * Prepares the garage: it checks the camera, shows the garage screen and signals a vehicle change,
 * then asks Unity to unload unused assets and forces a garbage collection.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using strange.extensions.command.impl;

namespace Assets.Scripts.Controller.Init
{
    public class InitGarageCommand : EventCommand
    {
        public override void Execute()
        {
            dispatcher.Dispatch(GameEvent.CheckCamera);
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.GarageScreen);
            dispatcher.Dispatch(GameEvent.VehicleChanged);

            UnityEngine.Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }
}
