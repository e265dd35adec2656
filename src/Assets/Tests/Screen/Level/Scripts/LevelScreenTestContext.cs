/*
 * Sets up dependency injection for running the level screen alone in a test scene. It registers
 * GameEvent and ScreenEvent on the cross-context bridge and binds the models as shared singletons,
 * with test ad and back-end services. It attaches mediators to the manager and screen views. On
 * START it runs the keyboard, shader, item and level-init commands in order. Three string events
 * can then run the level scenarios again.
 */
using Assets.Scripts.Controller.Load;
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Event;
using Assets.Scripts.Helpers;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Message;
using Assets.Scripts.Service.Ad;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.View.Base;
using Assets.Scripts.View.Menu.Level;
using Assets.Tests.Screen.Level.Scripts.Controller;
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace Assets.Tests.Screen.Level.Scripts
{
    public class LevelScreenTestContext : MVCSContext
    {
        public LevelScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public LevelScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();
            // Registers GameEvent and ScreenEvent on the cross-context bridge, so those events can
            // be heard across contexts as well as in this one.
            new CrossContextBinder(crossContextBridge)
                .BindEvents<GameEvent>()
                .BindEvents<ScreenEvent>();

            // Each model is a single shared instance, so the commands here and the mediators all
            // see the same player, level and scene state.
            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IMessageModel>().To<MessageModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISceneModel>().To<SceneModel>().ToSingleton().CrossContext();

            // Test implementations are bound for the ad and back-end interfaces.
            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();

            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            mediationBinder.Bind<LevelScreenView>().To<LevelScreenMediator>();
            mediationBinder.Bind<LoadingScreenView>().To<LoadingScreenMediator>();

            // InSequence runs these one after another, so the level-init command starts only after
            // the shader and item load commands have finished.
            commandBinder.Bind(ContextEvent.START).InSequence()
                .To<AddKeyboardListener>()
                .To<LoadShadersCommand>()
                .To<LoadItemsCommand>()
                .To<InitLevelScreenTestCommand>();

            // Each string event maps to one scenario command. "1" runs the same command that ends
            // the START sequence again.
            commandBinder.Bind("1").To<InitLevelScreenTestCommand>();
            commandBinder.Bind("2").To<NewLevelScreenTestCommand>();
            commandBinder.Bind("3").To<PlayedLevelTestCommand>();

            Application.targetFrameRate = 30;
        }
    }
}
