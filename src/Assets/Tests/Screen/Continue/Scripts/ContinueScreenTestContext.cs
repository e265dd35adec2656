/*
 * Builds the StrangeIoC context for testing the continue panel. Models, the logger and the test
 * ad, back-end and network services are shared singletons, and the screen manager uses its test
 * mediator. At start a keyboard listener is added and the continue sample is shown. The string
 * events "1", "2" and "3" run the continue, no-connection and not-enough-cash samples on demand.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.Manager;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.NetConnection;
using Assets.Scripts.Service.Share;
using Assets.Scripts.View.Panel;
using Assets.Tests.Screen.Continue.Scripts.Controller;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using NordeTia;

namespace Assets.Tests.Screen.Continue.Scripts {
    public class ContinueScreenTestContext : MVCSContext {
        public ContinueScreenTestContext(MonoBehaviour view) : base(view) {
        }

        public ContinueScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags) {
        }

        protected override void mapBindings() {
            base.mapBindings();
            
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

            // ILevelModel and IApplicationLogger are bound here in addition to the models the
            // alert and confirm tests bind.
            injectionBinder.Bind<ILevelModel>().
                To<LevelModel>().
                ToSingleton().
                CrossContext();

            injectionBinder.Bind<IApplicationLogger>().
                To<ApplicationLogger>().
                ToSingleton().
                CrossContext();


            injectionBinder.Bind<IAdService>().
                To<TestAdService>().
                ToSingleton().
                CrossContext();

            injectionBinder.Bind<IInHouseAdService>().
                To<TestInHouseAdService>().
                ToSingleton().
                CrossContext();

            injectionBinder.Bind<IBackEndService>().
                To<TestBackEndService>().
                ToSingleton().
                CrossContext();

            // INetConnectionService resolves to TestNetConnectionService, so the Check call in
            // InitContinueScreenTestCommand reaches the test class.
            injectionBinder.Bind<INetConnectionService>().
                To<TestNetConnectionService>().
                ToSingleton().
                CrossContext();

            // ScreenManager is mediated here by TestScreenManagerMediator, not by the mediator the
            // level test binds.
            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            mediationBinder.Bind<ContinuePanelView>().To<ContinuePanelMediator>();

            // AddKeyboardListener finishes before InitContinueScreenTestCommand runs; this START
            // binding has no Once.
            commandBinder.
                Bind(ContextEvent.START).
                InSequence().
                To<AddKeyboardListener>().
                To<InitContinueScreenTestCommand>();
            
            // "1" repeats the start sample after startup, while "2" and "3" each run their own
            // command.
            commandBinder.
                Bind("1").
                To<InitContinueScreenTestCommand>();

            commandBinder.
                Bind("2").
                To<NoConnectionCommand>();
            
            commandBinder.
                Bind("3").
                To<NotEnoughCashCommand>();

            // The screen asks the game's ad service, which only the main scene's init makes.
            Ads.instance = new AdService(GameObject.Find("ScreenContainer"));
            // Asks Unity to aim for 30 frames per second in this scene.
            Application.targetFrameRate = 30;
        }
    }
}
