/*
 * Starts the level editor's StrangeIoC context. LevelEditorBootstrap creates LevelEditorContext in
 * Awake, and mapBindings registers singleton models, pairs each editor view type with its
 * mediator, and binds two editor events to commands. StrangeIoC creates a mediator only for view
 * types bound here, so an editor view that is not listed gets no mediator in this scene.
 */
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using LELevelDataManager;
using Assets.Scripts.View.Garage;
using Assets.Scripts.Model;

public class LevelEditorBootstrap : ContextView
{
    private void Awake()
    {
        context = new LevelEditorContext(this);
    }
}

public class LevelEditorContext : MVCSContext
{
    public LevelEditorContext(MonoBehaviour view) : base(view)
    {
    }

    protected override void mapBindings()
    {
        // Must run first, because the base call creates the binders and dispatcher that the
        // bindings below use.
        base.mapBindings();

        // Bind your injections
        injectionBinder.Bind<LevelInfoModel>().ToSingleton();
        injectionBinder.Bind<GeneratorParametersModel>().ToSingleton();
        // CrossContext shares this single CameraModel with other StrangeIoC contexts instead of
        // keeping it local to the editor.
        injectionBinder.Bind<CameraModel>().ToSingleton().CrossContext();
        injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton();
        injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton();
        injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton();
        injectionBinder.Bind<IApplicationLogger>().To<ApplicationLogger>().ToSingleton();

        // Bind your mediations
        mediationBinder.Bind<InputView>().To<InputMediator>();
        mediationBinder.Bind<LeftMenuView>().To<LeftMenuMediator>();
        mediationBinder.Bind<HelpMenuView>().To<HelpMenuMediator>();
        mediationBinder.Bind<LevelInfoView>().To<LevelInfoMediator>();
        mediationBinder.Bind<EditorCameraView>().To<EditorCameraMediator>();
        mediationBinder.Bind<CurrentPieceRendererView>().To<CurrentPieceRendererMediator>();
        // The test context binds the same pair, so level loading and saving behave the same in
        // both scenes.
        mediationBinder.Bind<LELevelDataManagerView>().To<LELevelDataManagerMediator>();
        mediationBinder.Bind<EditorPopupManagerView>().To<EditorPopupManagerMediator>();
        mediationBinder.Bind<SaveLevelPopupView>().To<SaveLevelPopupMediator>();
        mediationBinder.Bind<LoadLevelPopupView>().To<LoadLevelPopupMediator>();
        mediationBinder.Bind<ElevatorMover>().To<EvelatorMediator>();
        mediationBinder.Bind<HorizontalElevatorView>().To<HorizontalElevatorMediator>();
        mediationBinder.Bind<DetermineDifficultyView>().To<DetermineDifficultyMediator>();

        // Runs AnalyzeLevelsCommand on each AnalyzeLevels dispatch. LeftMenuView sets
        // isSendFromEditor before it dispatches this event.
        commandBinder.Bind(EditorEvents.AnalyzeLevels).To<AnalyzeLevelsCommand>();
        commandBinder.Bind(EditorEvents.TestLevel).To<TestLevelCommand>();
    }
}
