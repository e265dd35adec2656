/*
 * Opens the garage: shows the loading screen, stores the requested shop tab, then either switches
 * straight to the garage screen when its scene is already loaded or resets scene and game state
 * and loads the garage scene into the middle layer, clearing the background layer.
 * Each opening asks for the remote config again, so a fetch that failed offline is retried.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.View.Menu;
using strange.extensions.command.impl;

namespace Assets.Scripts.Controller.Load
{
    public class LoadGarageCommand : EventCommand
    {
        [Inject]	public ISceneModel sceneModel { get; set; }
        [Inject]	public IGameModel gameModel { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            dispatcher.Dispatch(GameEvent.FetchFirebase);
            // Event data must be a boxed ShopType; without data the garage opens on the car shop.
            if (evt.data != null)
            {
                sceneModel.GarageShopType = (ShopType)evt.data;
            }
            else
            {
                sceneModel.GarageShopType = ShopType.Car;
            }
            if (sceneModel.GarageLoaded)
            {
                dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.GarageScreen);
            }
            else
            {
                sceneModel.CarLoaded = false;
                sceneModel.EnvironmentLoaded = false;
                sceneModel.LastEnvironment = string.Empty;
                gameModel.State = GameState.NotStarted;
                gameModel.LastCheckPoint = null;
                gameModel.CheckPointUsed = false;
                sceneModel.LoadScene("Garage", SceneLayer.Middle);
                sceneModel.Clear(SceneLayer.Background);
            }
        }
    }
}
