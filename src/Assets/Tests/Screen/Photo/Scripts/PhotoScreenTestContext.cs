/*
 * Sets up a test scene for the photo screen. The player, game, vehicle and screen models are
 * shared singletons, and the vehicle model is the one the init command fills before the photo
 * screen opens. Ads and the back end use test classes, while sharing, connection and logging use
 * NativeShareService, NetConnectionService and ApplicationLogger. START adds the keyboard listener
 * and then runs the photo init command, and event "1" runs it again.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.Service.NetConnection;
using Assets.Scripts.Service.Share;
using Assets.Scripts.View.Menu;
using Assets.Tests.Screen.Photo.Scripts.Controller;
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace Assets.Tests.Screen.Photo.Scripts
{
    public class PhotoScreenTestContext : MVCSContext
    {
        public PhotoScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public PhotoScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            // Singleton scope means every IVehicleModel injection in this context gets the
            // instance that InitPhotoScreenTestCommand loads.
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();

            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();
            // These three bindings use full implementations rather than test classes.
            injectionBinder.Bind<IShareService>().To<NativeShareService>().ToSingleton().CrossContext();
            injectionBinder.Bind<INetConnectionService>().To<NetConnectionService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IApplicationLogger>().To<ApplicationLogger>().ToSingleton().CrossContext();

            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            mediationBinder.Bind<PhotoScreenView>().To<PhotoScreenMediator>();

            commandBinder.Bind(ContextEvent.START).InSequence()
                .To<AddKeyboardListener>()
                .To<InitPhotoScreenTestCommand>();

            // Each dispatch of "1" reloads vehicle data and switches to the photo screen again.
            commandBinder.Bind("1").To<InitPhotoScreenTestCommand>();

            Application.targetFrameRate = 30;
        }
    }
}
