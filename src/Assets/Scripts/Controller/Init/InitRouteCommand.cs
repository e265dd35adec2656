/*
 * Shows the level screen after the camera check, then unloads unused assets and forces a garbage
 * collection.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using strange.extensions.command.impl;

namespace Assets.Scripts.Controller.Init
{
    public class InitRouteCommand : EventCommand
    {
        public override void Execute()
        {
            dispatcher.Dispatch(GameEvent.CheckCamera);

            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LevelScreen);

            UnityEngine.Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

    }
}
