/*
 * Wires the control selection test scene. Models, test ad and back-end services and the logger are
 * bound as cross-context singletons, so every command and mediator gets the same instance of each.
 * The screen manager, audio, keyboard and control selection views get mediators. On context start,
 * AddKeyboardListener runs and then InitControllersScreenTestCommand, in sequence, and an event
 * named "1" reruns that init command.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.Service.NetConnection;
using Assets.Scripts.View.Base;
using Assets.Tests.Screen.Controllers.Scripts.Controller;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Tests.Screen.Controllers.Scripts
{
    public class ControllersScreenTestContext : MVCSContext
    {
        public ControllersScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public ControllersScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            // The base MVCSContext mapping runs before the test bindings below are added.
            base.mapBindings();

            //Model
            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton().CrossContext();

            //Service
            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IApplicationLogger>().To<ApplicationLogger>().ToSingleton().CrossContext();

            // The screen manager gets the test mediator, and the other three views use the game's
            // own mediators.
            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            mediationBinder.Bind<SelectControlScreenView>().To<SelectControlScreenMediator>();
            //Signal commands
            commandBinder.Bind(ContextEvent.START).InSequence().To<AddKeyboardListener>().To<InitControllersScreenTestCommand>();

            //Key commands
            commandBinder.Bind("1").To<InitControllersScreenTestCommand>();


            // Caps this test scene at 30 frames per second.
            Application.targetFrameRate = 30;
        }
    }
}
