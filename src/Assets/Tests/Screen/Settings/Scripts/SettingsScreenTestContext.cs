/*
 * Sets up a standalone test context for the settings screen. Models, test services and an
 * application logger are bound as cross-context singletons. The settings screen and each of its
 * controls are paired with mediators. On start, a keyboard listener is added and then the settings
 * init command runs; the string event "1" runs that command again.
 */
using strange.extensions.context.impl;
using Assets.Tests.Screen.Settings.Scripts.Controller;
using strange.extensions.context.api;
using UnityEngine;

namespace Assets.Tests.Screen.Settings.Scripts
{
    using Assets.Scripts.Core.Testing;
    using Assets.Scripts.Manager;
    using Assets.Scripts.Model;
    using Assets.Scripts.Service.Ad.Interfaces;
    using Assets.Scripts.Service.BackEnd;
    using Assets.Scripts.Service.InHouse;
    using Assets.Scripts.View.Base;
    
    public class SettingsScreenTestContext : MVCSContext
    {
        public SettingsScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public SettingsScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            // Each model is one shared instance, so the player settings written by the init
            // command are the ones every settings mediator injects.
            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();
            // A level model is bound here alongside the player, game, vehicle and screen models.
            injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton().CrossContext();

            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();
            // The application logger resolves to ApplicationLogger rather than a Test-prefixed
            // class.
            injectionBinder.Bind<IApplicationLogger>().To<ApplicationLogger>().ToSingleton().CrossContext();

            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            // Besides the settings screen itself, the control-selection screen and each settings
            // control (volume, music, language, quality, reverse camera) get their own mediator.
            mediationBinder.Bind<SelectControlScreenView>().To<SelectControlScreenMediator>();
            mediationBinder.Bind<SettingsScreenView>().To<SettingsScreenMediator>();
            mediationBinder.Bind<VolumeControlView>().To<VolumeControlMediator>();
            mediationBinder.Bind<MusicControlView>().To<MusicControlMediator>();
            mediationBinder.Bind<LanguageSelectorView>().To<LanguageSelectorMediator>();
            mediationBinder.Bind<QualitySelectorView>().To<QualitySelectorMediator>();
            mediationBinder.Bind<ReverseCameraSelectorView>().To<ReverseCameraSelectorMediator>();

            // InSequence adds the keyboard listener before the settings screen is shown.
            commandBinder.Bind(ContextEvent.START)
                         .InSequence()
                         .To<AddKeyboardListener>()
                         .To<InitSettingsScreenTestCommand>();

            commandBinder.Bind("1").To<InitSettingsScreenTestCommand>();

            // Caps the scene at 30 frames per second.
            Application.targetFrameRate = 30;
        }
    }
}
