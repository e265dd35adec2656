/*
 * Marks the environment as loaded and dispatches StartLevel, which goes ahead only once the car is
 * also loaded.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.api;

namespace Assets.Scripts.Controller.Init
{
    public class InitEnvironmentCommand : EventCommand
    {

        [Inject]
        public ISceneModel sceneModel { get; set; }

        public override void Execute()
        {
            sceneModel.EnvironmentLoaded = true;
            dispatcher.Dispatch(GameEvent.StartLevel);
        }
    }
}
