/*
 * Sets up the level test scene's context: models, mediators for the level data manager and the
 * gameplay views, and three commands. When the context starts, LoadTestLevelCommand requests the
 * TestLevel file and then a car. CreateTestCarCommand acts only when the editor marked a car as
 * selected. In that case it loads vehicle data and the vehicles bundle and instantiates the
 * current vehicle at the start line's StartPoint.
 */
using System.Linq;
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using Assets.Scripts.Model;
using LELevelDataManager;

public class LevelTestContext : MVCSContext
{
    public LevelTestContext(MonoBehaviour view) : base(view)
    {
    }

    protected override void mapBindings()
    {
        base.mapBindings();

        // Bind your injections
        injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton();
        // The car's level views (ghost car, blob shadow, respawn effect) and the checkpoints inject these.
        injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton();
        injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton();
        injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton();
        injectionBinder.Bind<IApplicationLogger>().To<ApplicationLogger>().ToSingleton();

        // Bind your mediations
        mediationBinder.Bind<LevelTestUIView>().To<LevelTestUIMediator>();
        mediationBinder.Bind<LELevelDataManagerView>().To<LELevelDataManagerMediator>();
        mediationBinder.Bind<AcceleratorRoadView>().To<AcceleratorRoadMediator>();
        mediationBinder.Bind<CheckPointViewView>().To<CheckPointViewMediator>();
        mediationBinder.Bind<BoxEffectView>().To<BoxEffectMediator>();
        mediationBinder.Bind<RockFallView>().To<RockFallMediator>();
        mediationBinder.Bind<CoinControllerView>().To<CoinControllerMediator>();
        mediationBinder.Bind<HorizontalElevatorView>().To<HorizontalElevatorMediator>();

        commandBinder.Bind(TestLevelEvents.ExitToEditor).To<ExitToEditorCommand>();
        commandBinder.Bind(TestLevelEvents.CreateCarRequest).To<CreateTestCarCommand>();
        // Binding to ContextEvent.START runs the command once, after the bindings are in place.
        commandBinder.Bind(ContextEvent.START).To<LoadTestLevelCommand>();
    }
}

public class LoadTestLevelCommand : EventCommand
{
    public override void Execute()
    {
        // The load must come first, because the car is placed on StartLine(Clone), which exists
        // only after the level's pieces are instantiated.
        dispatcher.Dispatch(EditorEvents.RequestLoad, "TestLevel");
        dispatcher.Dispatch(TestLevelEvents.CreateCarRequest);
    }
}

/// <summary>
/// Puts the car data's first car from the vehicles bundle on the test level's start point when the editor
/// asked for a test with the car (Shift+Return), and tells CarCreated.
/// </summary>
public class CreateTestCarCommand : EventCommand
{
    [Inject]
    public IVehicleModel vehicleModel { get; set; }

    public override void Execute()
    {
        if (!LevelEditorSettings.isCarSelected)
        {
            return;
        }
        vehicleModel.LoadData("CarData");
        string path = AssetBundles.Utility.GetAssetBundlePath("vehicles");
        // An already loaded bundle is reused, because Unity does not allow the same bundle to be
        // loaded twice.
        AssetBundle bundle = AssetBundle.GetAllLoadedAssetBundles().FirstOrDefault(b => b.name == "vehicles") ?? AssetBundle.LoadFromFile(path);
        // The name matches Unity's "(Clone)" suffix on the instantiated StartLine prefab. If no
        // such object exists, Find returns null and this line throws.
        Transform startPoint = GameObject.Find("StartLine(Clone)").transform.Find("StartPoint");
        // The current vehicle's Name must match an asset in the vehicles bundle, or LoadAsset
        // returns null and Instantiate fails.
        vehicleModel.Vehicle = Object.Instantiate(bundle.LoadAsset<GameObject>(vehicleModel.CurrentVehicle.Name), startPoint.position, startPoint.rotation);
        dispatcher.Dispatch(TestLevelEvents.CarCreated);
    }
}
