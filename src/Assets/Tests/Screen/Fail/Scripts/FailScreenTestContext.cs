using Assets.Scripts.Core.Testing;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.View.End;
using Assets.Scripts.View.Panel;
using Assets.Tests.Screen.Fail.Scripts.Controller;
using NordeTia;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Tests.Screen.Fail.Scripts
{
    /// <summary>
    /// Wires the fail screen test scene. Models, the logger and the test ad and back-end services
    /// are cross-context singletons, so the scenario commands and the fail screen mediators share
    /// one instance of each. The screen manager, audio, keyboard, fail screen and confirm panel
    /// views get mediators. On start, AddKeyboardListener runs and then InitFailScreenTestCommand,
    /// in sequence, and events "1" to "6" each run one fail scenario.
    /// </summary>
    public class FailScreenTestContext : MVCSContext
    {
        public FailScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public FailScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            // Base mappings come first, and the test bindings are added after them.
            base.mapBindings();

            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IApplicationLogger>().To<ApplicationLogger>().ToSingleton().CrossContext();

            // Test doubles stand in for the ad and back-end services in this scene.
            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();

            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            mediationBinder.Bind<FailScreenView>().To<FailScreenMediator>();
            // ToAbstraction makes the confirm panel mediator receive its view typed as
            // IConfirmPanelView.
            mediationBinder.Bind<ConfirmPanelView>().ToAbstraction<IConfirmPanelView>().To<ConfirmPanelMediator>();


            // InSequence runs AddKeyboardListener to completion before the init command starts.
            commandBinder.Bind(ContextEvent.START).InSequence().To<AddKeyboardListener>().To<InitFailScreenTestCommand>();

            // Events "1" to "6" select the scenarios in turn: stuck, exploded, out of fuel, stuck
            // after five failures, and two advice cases with AdvicedOnce cleared, first with mixed
            // upgrades and then with all upgrades at level 3.
            commandBinder.Bind("1").To<InitFailScreenTestCommand>();
            commandBinder.Bind("2").To<ExplodedTestCommand>();
            commandBinder.Bind("3").To<OutOfGasTestCommand>();
            commandBinder.Bind("4").To<AdviceOnceTestCommand>();
            commandBinder.Bind("5").To<UpgradeAdviceTestCommand>();
            commandBinder.Bind("6").To<CarAdviceTestCommand>();

            // The screen asks the game's ad service, which only the main scene's init makes.
            Ads.instance = new AdService(GameObject.Find("ScreenContainer"));
            // Caps this test scene at 30 frames per second.
            Application.targetFrameRate = 30;
        }
    }
}
