/*
 * Sets up the dependency-injection context for a standalone profile-screen test scene. Shared
 * models and the test service implementations are bound as cross-context singletons, and the
 * profile screen and its tabs are paired with mediators. On start, a keyboard listener is added
 * and then the profile init command runs. The same init command is also bound to the string event
 * "1", so dispatching that event runs it again without restarting the scene.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.Achievements;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.Service.Leaderboard;
using Assets.Scripts.Service.Social;
using Assets.Scripts.View.Menu.Profile;
using strange.extensions.context.impl;
using Assets.Tests.Screen.Profile.Scripts.Controller;
using strange.extensions.context.api;
using UnityEngine;

namespace Assets.Tests.Screen.Profile.Scripts
{
    public class ProfileScreenTestContext : MVCSContext
    {
        public ProfileScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public ProfileScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            // The base mapping runs first, so any bindings it adds are in place before the ones
            // below.
            base.mapBindings();

            // ToSingleton gives every injection point one shared instance, and CrossContext
            // exposes that instance to other contexts. Any mediator or command injecting these
            // interfaces therefore receives the same models.
            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();

            // Each service interface resolves to a Test-prefixed implementation. Beyond the ad and
            // back-end services, this context also binds social, achievements and leaderboard
            // services.
            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISocialService>().To<TestSocialService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IAcvievementsService>().To<TestAchievementsService>().ToSingleton().CrossContext();
            injectionBinder.Bind<ILeaderboardService>().To<TestLeaderboardService>().ToSingleton().CrossContext();

            // A mediator is created when its matching view registers with the context. The profile
            // screen and each of its three tabs get their own mediator.
            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            mediationBinder.Bind<ProfileScreenView>().To<ProfileScreenMediator>();
            mediationBinder.Bind<ProfileTabView>().To<ProfileTabMediator>();
            mediationBinder.Bind<AchievementsTabView>().To<AchievementsTabMediator>();
            mediationBinder.Bind<LeaderboardTabView>().To<LeaderboardTabMediator>();

            // InSequence runs the commands in the listed order, so the keyboard listener is added
            // before the init command changes screens.
            commandBinder.Bind(ContextEvent.START)
                         .InSequence()
                         .To<AddKeyboardListener>()
                         .To<InitProfileScreenTestCommand>();

            commandBinder.Bind("1").To<InitProfileScreenTestCommand>();

            // Caps the scene at 30 frames per second.
            Application.targetFrameRate = 30;
        }
    }
}
