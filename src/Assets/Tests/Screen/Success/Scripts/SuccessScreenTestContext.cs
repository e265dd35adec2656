/*
 * Sets up the success screen scene. Models, including LevelModel, become shared singletons and the
 * ad and backend interfaces resolve to the Test classes. The success screen, the rate-us panel and
 * the game-over alert get mediators, and number events select preset level results. Context start
 * runs AddKeyboardListener and then InitSuccessScreenTestCommand.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.Service.NetConnection;
using Assets.Scripts.Service.Share;
using Assets.Scripts.View.End;
using Assets.Scripts.View.Panel;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Tests.Screen.Success.Scripts
{
    public class SuccessScreenTestContext : MVCSContext
    {
        public SuccessScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public SuccessScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();
            // ILevelModel is bound here because every success-screen command injects it, and those
            // commands could not be created without the binding.
            injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISceneModel>().To<SceneModel>().ToSingleton().CrossContext();

            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IShareService>().To<NativeShareService>().ToSingleton().CrossContext();
            injectionBinder.Bind<INetConnectionService>().To<NetConnectionService>().ToSingleton().CrossContext();


            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();

            mediationBinder.Bind<SuccessScreenView>().To<SuccessScreenMediator>();
            mediationBinder.Bind<RateUsPanelView>().To<RateUsPanelMediator>();
            mediationBinder.Bind<AlertPanelView>().To<AlertPanelMediator>();

            // InSequence adds the keyboard listener before the first preset loads, and the same
            // preset is bound to "1" so it can be reloaded.
            commandBinder.Bind(ContextEvent.START).InSequence()
                .To<AddKeyboardListener>()
                .To<Controller.InitSuccessScreenTestCommand>();
   
            commandBinder.Bind("1").To<Controller.InitSuccessScreenTestCommand>();
            // Events "2" to "6" each run one preset: index 51 with two stars, 33 with three stars,
            // 15 with three stars, 9 with no bonus, and the level-list count.
            commandBinder.Bind("2").To<Controller.TwoStarCommand>();
            commandBinder.Bind("3").To<Controller.ThreeStarCommand>();
            commandBinder.Bind("4").To<Controller.RateUsAdviceCommand>();
            commandBinder.Bind("5").To<Controller.NoBonusCommand>();
            commandBinder.Bind("6").To<Controller.GameOverCommand>();

            // Unity targets 30 frames per second, set while the bindings are mapped.
            Application.targetFrameRate = 30;
        }
    }
}
