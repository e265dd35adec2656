/*
 * Wires a StrangeIoC context that plays a level on its own. Models and services become shared
 * singletons, each view type used in a level gets its mediator, and game events map to the game's
 * commands. On startup a fixed chain of commands runs once and ends in StartTestLevelCommand. That
 * command raises GameEvent.StartLevel and so hands control to the regular StartLevelCommand bound
 * below. Ads use test classes, while sharing and the network check use the game's own classes.
 */
using Assets.Scripts.Controller.Game;
using Assets.Scripts.Controller.Load;
using Assets.Scripts.Event;
using Assets.Scripts.Helpers;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.Service.NetConnection;
using Assets.Scripts.Service.Share;
using Assets.Scripts.View.Base;
using Assets.Scripts.View.End;
using Assets.Scripts.View.Game;
using Assets.Scripts.View.Game.Control;
using Assets.Scripts.View.Menu.Level;
using Assets.Scripts.Entity;
using Assets.Scripts.Core.Testing;
using NordeTia;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Tests.Level.Scripts {
    public class LevelTestContext : MVCSContext {
        /// <summary>
        /// The one-argument form starts the context automatically, so mapBindings runs and START
        /// fires while this constructor runs.
        /// </summary>
        public LevelTestContext(MonoBehaviour view) : base(view) {
        }

        /// <summary>
        /// Passing MANUAL_MAPPING or MANUAL_LAUNCH in flags leaves those startup steps to the
        /// caller.
        /// </summary>
        public LevelTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags) {
        }

        /// <summary>
        /// The context calls this during startup, so every binding here exists before
        /// ContextEvent.START fires the sequence below.
        /// </summary>
        protected override void mapBindings() {
            base.mapBindings();

            // Hands the context's cross-context bridge to CrossContextBinder for the GameEvent
            // type; in StrangeIoC that bridge is what carries events between contexts.
            new CrossContextBinder(crossContextBridge).
                BindEvents<GameEvent>();

            // ToSingleton makes the injector build one LevelModel and give that same object to
            // every injection point. CrossContext puts the binding in the injector shared with
            // other contexts, so they get that instance too.
            injectionBinder.Bind<ILevelModel>().
                To<LevelModel>().
                ToSingleton().
                CrossContext();

            injectionBinder.Bind<IPlayerModel>().
                To<PlayerModel>().
                ToSingleton().
                CrossContext();

            injectionBinder.Bind<IGameModel>().
                To<GameModel>().
                ToSingleton().
                CrossContext();

            injectionBinder.Bind<IVehicleModel>().
                To<VehicleModel>().
                ToSingleton().
                CrossContext();

            injectionBinder.Bind<IScreenModel>().
                To<ScreenModel>().
                ToSingleton().
                CrossContext();

            injectionBinder.Bind<ISceneModel>().
                To<SceneModel>().
                ToSingleton().
                CrossContext();

            injectionBinder.Bind<IApplicationLogger>().
                To<ApplicationLogger>().
                ToSingleton().
                CrossContext();

            injectionBinder.Bind<IShareService>().
                To<NativeShareService>().
                ToSingleton().
                CrossContext();

            // Both ad interfaces resolve to test classes, while IShareService and
            // INetConnectionService resolve to the game's own classes.
            injectionBinder.Bind<IAdService>().
                To<TestAdService>().
                ToSingleton().
                CrossContext();

            injectionBinder.Bind<INetConnectionService>().
                To<NetConnectionService>().
                ToSingleton().
                CrossContext();

            injectionBinder.Bind<IInHouseAdService>().
                To<TestInHouseAdService>().
                ToSingleton().
                CrossContext();

            // Each mediation binding makes StrangeIoC create the named mediator when a view of
            // that type registers with this context; a view type with no binding gets no mediator.
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<ScreenManager>().To<ScreenManagerMediator>();
            mediationBinder.Bind<LoadingScreenView>().To<LoadingScreenMediator>();
            mediationBinder.Bind<PauseScreenView>().To<PauseScreenMediator>();
            mediationBinder.Bind<SuccessScreenView>().To<SuccessScreenMediator>();
            mediationBinder.Bind<FailScreenView>().To<FailScreenMediator>();
            mediationBinder.Bind<SettingsScreenView>().To<SettingsScreenMediator>();
            mediationBinder.Bind<HudScreenView>().To<HudScreenMediator>();
            mediationBinder.Bind<BrakeView>().To<BrakeMediator>();
            mediationBinder.Bind<ThrottleView>().To<ThrottleMediator>();
            mediationBinder.Bind<ReverseView>().To<ReverseMediator>();
            mediationBinder.Bind<SteerView>().To<SteerMediator>();
            mediationBinder.Bind<AccSteerView>().To<AccSteerMediator>();
            mediationBinder.Bind<NosView>().To<NosMediator>();
            mediationBinder.Bind<ButtonSteeringView>().To<ButtonSteeringMediator>();
            mediationBinder.Bind<LevelView>().To<LevelMediator>();
            // Nested view and mediator types are bound the same way as top-level ones.
            mediationBinder.Bind<LevelDataManager.LevelDataManagerView>().To<LevelDataManager.LevelDataManagerMediator>();

            // InSequence runs the four commands one after another, each starting only after the
            // previous one finishes. Cars and items are therefore loaded before
            // StartTestLevelCommand dispatches StartLevel. Once removes the binding after its
            // first firing, so the chain cannot run a second time.
            commandBinder.Bind(ContextEvent.START).
                InSequence().
                To<InitTestLevelCommand>().
                To<LoadAllCarsCommand>().
                To<LoadItemsCommand>().
                To<StartTestLevelCommand>().
                Once();
            
            // After startup these game events reach the same commands as in a full run; StartLevel
            // is the event that closes the start sequence above.
            commandBinder.Bind(GameEvent.Pause).To<PauseCommand>();
            commandBinder.Bind(GameEvent.Resume).To<ResumeCommand>();
            commandBinder.Bind(GameEvent.Retry).To<RetryCommand>();
            commandBinder.Bind(GameEvent.LoadCar).To<LoadCarCommand>();
            commandBinder.Bind(GameEvent.StartLevel).To<StartLevelCommand>();
            commandBinder.Bind(GameEvent.Success).To<SuccessCommand>();
            commandBinder.Bind(GameEvent.Failed).To<FailedCommand>();
            commandBinder.Bind(GameEvent.LoadLevel).To<LoadLevelCommand>();

            // The pause screen asks the game's ad service, which only the main scene's init makes.
            Ads.instance = new AdService(GameObject.Find("ScreenContainer"));
            // Asks Unity to aim for 30 frames per second in this scene.
            Application.targetFrameRate = 30;
        }
    }
}
