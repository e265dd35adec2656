/*
 * Wires the daily reward test scene. Models, including the reward model, and services are
 * cross-context singletons shared by the commands and mediators. The reward screen and each day
 * button get mediators. On start, AddKeyboardListener runs and then
 * InitDailyRewardScreenTestCommand. The RewardModelReady event and event "1" run the first-day
 * scenario, and event "2" runs the scenario that moves the stored reward times back one day.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.View.Menu.Reward;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using Assets.Scripts.Service.NetConnection;
using Assets.Tests.Screen.DailyReward.Scripts.Controller;

namespace Assets.Tests.Screen.DailyReward.Scripts
{
    public class DailyRewardScreenTestContext : MVCSContext
    {
        public DailyRewardScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public DailyRewardScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            // Base mappings come first, and the test bindings are added after them.
            base.mapBindings();

            //Model
            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();
            // The reward model is a singleton, so the day-passing command's changes to its times
            // are what the screen and button mediators read.
            injectionBinder.Bind<IRewardModel>().To<RewardModel>().ToSingleton().CrossContext();

            //Service
            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();
            // Unlike the ad and back-end services, the network service here is the game's
            // NetConnectionService rather than a test double.
            injectionBinder.Bind<INetConnectionService>().To<NetConnectionService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IApplicationLogger>().To<ApplicationLogger>().ToSingleton().CrossContext();

            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            mediationBinder.Bind<DailyRewardScreenView>().To<DailyRewardScreenMediator>();
            // Each DailyRewardButtonView on the screen gets its own mediator.
            mediationBinder.Bind<DailyRewardButtonView>().To<DailyRewardButtonMediator>();
            //Signal commands
            commandBinder.Bind(ContextEvent.START).InSequence().To<AddKeyboardListener>().To<InitDailyRewardScreenTestCommand>();

            // The start command never opens a screen. The reward screen opens when a
            // RewardModelReady event runs FirstDayTestCommand.
            commandBinder.Bind("RewardModelReady").To<FirstDayTestCommand>();
            //Key commands
            commandBinder.Bind("1").To<FirstDayTestCommand>();
            // Each "2" event subtracts another 86400 seconds, one day, from the last session time,
            // so pressing it twice puts the last session two days earlier.
            commandBinder.Bind("2").To<PassADayCommand>();

            // Caps this test scene at 30 frames per second.
            Application.targetFrameRate = 30;
        }
    }
}
