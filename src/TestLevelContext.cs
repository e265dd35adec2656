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
        commandBinder.Bind(ContextEvent.START).To<LoadTestLevelCommand>();
    }
}

public class LoadTestLevelCommand : EventCommand
{
    public override void Execute()
    {
        dispatcher.Dispatch(EditorEvents.RequestLoad, "TestLevel");
        dispatcher.Dispatch(TestLevelEvents.CreateCarRequest);
    }
}
