/*
 * Sets up a standalone test context for the reward panel. Models and the ad, in-house ad and
 * back-end test services are bound as cross-context singletons. Mediators are mapped for the
 * screen manager, audio manager, keyboard listener and reward panel. On start, a keyboard listener
 * is added and then the reward init command runs; the string event "1" runs that command again.
 */
using strange.extensions.context.impl;
using Assets.Tests.Screen.Reward.Scripts.Controller;
using strange.extensions.context.api;
using UnityEngine;

namespace Assets.Tests.Screen.Reward.Scripts
{
    using Assets.Scripts.Core.Testing;
    using Assets.Scripts.Manager;
    using Assets.Scripts.Model;
    using Assets.Scripts.Service.Ad.Interfaces;
    using Assets.Scripts.Service.BackEnd;
    using Assets.Scripts.Service.InHouse;
    using Assets.Scripts.View.Panel;
    
    public class RewardScreenTestContext : MVCSContext
    {
        public RewardScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public RewardScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            // The screen model is shared as a singleton, so the description and callback written
            // by the init command reach the reward panel's mediator through injection.
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();

            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();

            // ScreenManager is paired with a test mediator.
            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            mediationBinder.Bind<RewardPanelView>().To<RewardPanelMeditor>();

            // InSequence adds the keyboard listener before the reward panel is shown.
            commandBinder.Bind(ContextEvent.START)
                         .InSequence()
                         .To<AddKeyboardListener>()
                         .To<InitRewardScreenTestCommand>();

            commandBinder.Bind("1").To<InitRewardScreenTestCommand>();

            Application.targetFrameRate = 30;
        }
    }
}
