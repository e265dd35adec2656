/*
 * Starts loading a level: shows the loading screen, blocks overlapping loads with
 * sceneModel.LevelLoading, resets the rewind and post-process camera effects, and loads the level
 * scene. The level's environment scene is loaded into the background layer only when it differs
 * from the last one loaded, and OnSceneLoaded clears the loading flag when a load finishes.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Load
{
    public class LoadLevelCommand : EventCommand
    {
        [Inject]	public ILevelModel levelModel { get; set; }
        [Inject]	public ISceneModel sceneModel { get; set; }
        [Inject]	public IGameModel gameModel { get; set; }
        [Inject]	public IVehicleModel vehicleModel { get; set; }
        [Inject]	public IPlayerModel playerModel { get; set; }
        [Inject]	public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);

            // A second request while a load is in progress still shows the loading screen but
            // starts nothing.
            if (sceneModel.LevelLoading)
            {
                return;
            }

            sceneModel.LevelLoading = true;
            screenModel.LoadLevel = false;

            Camera.main.gameObject.GetComponent<FailCameraController>().DestroyRewindEffect();
            Camera.main.GetComponent<PostProcessEffects>().EnableEffects();

            Input.multiTouchEnabled = true;

            sceneModel.LoadScene("LevelScene", SceneLayer.Middle, true, OnSceneLoaded);

            gameModel.State = GameState.Ready;

            // Moving between levels that share an environment skips the background load;
            // LoadGarageCommand empties LastEnvironment, so the first level after the garage
            // always loads it.
            if (sceneModel.LastEnvironment != levelModel.CurrentLevel.Enviroment)
            {
                sceneModel.EnvironmentLoaded = false;
                sceneModel.LoadScene(levelModel.CurrentLevel.Enviroment, SceneLayer.Background, false, OnSceneLoaded);
                sceneModel.LastEnvironment = levelModel.CurrentLevel.Enviroment;
            }
        }

        private void OnSceneLoaded()
        {
            sceneModel.LevelLoading = false;
            gameModel.State = GameState.Ready;
        }

    }
}
