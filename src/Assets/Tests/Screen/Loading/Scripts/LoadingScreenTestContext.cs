/*
 * Sets up a test scene that shows only the loading screen. The player, game, vehicle and screen
 * models are shared singletons, and the ad and back-end services are test classes. Mediators are
 * attached to the manager, audio, keyboard and loading views. START adds the keyboard listener and
 * then requests the loading screen, and event "1" requests it again. No cross-context event bridge
 * is registered here.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.View.Base;
using Assets.Tests.Screen.Loading.Scripts.Controller;
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace Assets.Tests.Screen.Loading.Scripts
{
    public class LoadingScreenTestContext : MVCSContext
    {
        public LoadingScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public LoadingScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            // CrossContext makes each of these singletons visible to other contexts linked through
            // the same bridge.
            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();

            // Test implementations are bound for the ad and back-end interfaces.
            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();

            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            mediationBinder.Bind<LoadingScreenView>().To<LoadingScreenMediator>();

            commandBinder.Bind(ContextEvent.START).InSequence()
                .To<AddKeyboardListener>()
                .To<InitLoadingScreenTestCommand>();

            commandBinder.Bind("1").To<InitLoadingScreenTestCommand>();

            Application.targetFrameRate = 30;
        }
    }
}
