/*
 * Sets up a test scene for the pause screen. Unlike the other screen test contexts, it binds
 * AdService rather than the test ad service, and it adds a level model, a connection service and
 * an application logger. During binding it also creates a static ad instance attached to the
 * "ScreenContainer" object. START then runs the keyboard listener and the pause init command.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.Service.NetConnection;
using Assets.Scripts.View.Game;
using Assets.Tests.Screen.Pause.Scripts.Controller;
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace Assets.Tests.Screen.Pause.Scripts
{
    public class PauseScreenTestContext : MVCSContext
    {
        public PauseScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public PauseScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton().CrossContext();

            // Binds AdService here, not TestAdService. The in-house ad and back-end services are
            // still the test classes.
            injectionBinder.Bind<IAdService>().To<AdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();
            // DummyConnectionService is bound for the connection interface, where the photo test
            // context binds NetConnectionService instead.
            injectionBinder.Bind<INetConnectionService>().To<DummyConnectionService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IApplicationLogger>().To<ApplicationLogger>().ToSingleton().CrossContext();

            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            mediationBinder.Bind<PauseScreenView>().To<PauseScreenMediator>();

            // The pause screen is requested only after the keyboard listener step finishes.
            commandBinder.Bind(ContextEvent.START).InSequence()
                .To<AddKeyboardListener>()
                .To<InitPauseScreenTestCommand>();

            commandBinder.Bind("1").To<InitPauseScreenTestCommand>();

            // The screen asks the game's ad service, which only the main scene's init makes.
            NordeTia.Ads.instance = new NordeTia.AdService(GameObject.Find("ScreenContainer"));
            // GameObject.Find returns null when no "ScreenContainer" exists, and in that case the
            // ad instance receives null.
            Application.targetFrameRate = 30;
        }
    }
}
