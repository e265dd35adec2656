/*
 * Sets up a scene for the HUD and its driving controls. Awake empties the ScreenContainer object
 * and then builds the context. The context binds the models, the logger and test ad and back-end
 * services as cross-context singletons. It maps the screen manager, the audio and keyboard views,
 * the HUD and each control view to their mediators. On START it runs the keyboard listener and the
 * HUD init command. The events "1" to "4" run the counter, coin, controller and low-fuel commands.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.View.Game;
using Assets.Scripts.View.Game.Control;
using JetBrains.Annotations;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Tests.Screen.HUD.Scripts
{
    public class HUDScreenTestBootstrap : ContextView
    {
        [UsedImplicitly]
        private void Awake()
        {
            var screenContainer = GameObject.Find("ScreenContainer");
            if (screenContainer != null)
            {
                // The child count is read before the loop because each destroy lowers it.
                var count = screenContainer.transform.childCount;
                for (var i = 0; i < count; i++)
                {
                    // Index 0 is always taken because the remaining children shift down after each
                    // immediate destroy.
                    DestroyImmediate(screenContainer.transform.GetChild(0).gameObject);
                }
            }

            context = new HUDScreenTestContext(this);
        }
    }

    public class HUDScreenTestContext : MVCSContext
    {
        public HUDScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public HUDScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            // The base mappings run before the bindings below are added.
            base.mapBindings();

            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISceneModel>().To<SceneModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IApplicationLogger>().To<ApplicationLogger>().ToSingleton().CrossContext();
            
            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();

            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            
            mediationBinder.Bind<HudScreenView>().To<HudScreenMediator>();

            // Brake, throttle, reverse, steer and the AccSteer view each get their own mediator,
            // so any control layout that ControlType picks can be driven.
            mediationBinder.Bind<BrakeView>().To<BrakeMediator>();
            mediationBinder.Bind<ThrottleView>().To<ThrottleMediator>();
            mediationBinder.Bind<ReverseView>().To<ReverseMediator>();
            mediationBinder.Bind<SteerView>().To<SteerMediator>();
            mediationBinder.Bind<AccSteerView>().To<AccSteerMediator>();

            // InSequence runs the keyboard listener before the HUD init command. Once removes this
            // binding after it fires, so START sets up the HUD state a single time.
            commandBinder.Bind(ContextEvent.START).InSequence().To<AddKeyboardListener>() //for keyboard event handling
                .To<Controller.InitHudScreenTestCommand>().Once();
            
            // Key events map to commands: "1" turns the counter on, "2" adds a coin, "3" cycles
            // the controller type and "4" re-fires the vehicle and coin events.
            commandBinder.Bind("1").To<Controller.StartCounterCommand>();
            commandBinder.Bind("2").To<Controller.ChangeCoinCommand>();
            commandBinder.Bind("3").To<Controller.ChangeControllerCommand>();
            commandBinder.Bind("4").To<Controller.LowFuelCommand>();

            // Caps the test scene at 30 frames per second.
            Application.targetFrameRate = 30;
        }
    }
}
