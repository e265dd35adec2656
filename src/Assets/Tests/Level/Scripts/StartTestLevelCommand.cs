/*
 * Ends the level test's start sequence: it sets the scene's EnvironmentLoaded flag and then
 * dispatches GameEvent.StartLevel, so the flag is already true when the level starts.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;

namespace Assets.Tests.Level.Scripts {
    public class StartTestLevelCommand : EventCommand {
        [Inject]
        public ISceneModel sceneModel { get; set; }
        
        public override void Execute() {
            sceneModel.EnvironmentLoaded = true;
            
            dispatcher.Dispatch(GameEvent.StartLevel);
        }
    }
}
