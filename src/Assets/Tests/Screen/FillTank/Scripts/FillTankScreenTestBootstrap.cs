/*
 * Sets up a scene that runs the fill-tank panel on its own. Awake first empties the
 * ScreenContainer object and then builds the context. The context binds the player, game, vehicle
 * and screen models and test versions of the ad and back-end services as cross-context singletons.
 * It maps the screen, audio and keyboard views and the fill-tank panel to their mediators. On
 * START it adds the keyboard listener and then runs the init command.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.View.Panel;
using JetBrains.Annotations;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Tests.Screen.FillTank.Scripts
{
    public class FillTankScreenTestBootstrap : ContextView
    {
        [UsedImplicitly]
        private void Awake()
        {
            var screenContainer = GameObject.Find("ScreenContainer");
            if (screenContainer != null)
            {
                // The child count is read once before the loop, because each destroy lowers it.
                var count = screenContainer.transform.childCount;
                for (var i = 0; i < count; i++)
                {
                    // DestroyImmediate removes the child at once and the rest shift down, so index
                    // 0 is always the next child. With 3 children the loop runs 3 times and leaves
                    // none.
                    DestroyImmediate(screenContainer.transform.GetChild(0).gameObject);
                }
            }

            context = new FillTankScreenTestContext(this);
        }
    }

    public class FillTankScreenTestContext : MVCSContext
    {
        public FillTankScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public FillTankScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            // The base mappings run first, so the bindings below add to them.
            base.mapBindings();

            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();

            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();
            
            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            
            // The mediator gets the panel through the IConfirmPanelView interface rather than the
            // concrete FillTankPanelView type.
            mediationBinder.Bind<FillTankPanelView>().ToAbstraction<IConfirmPanelView>().To<ConfirmPanelMediator>();

            // InSequence runs the keyboard listener command to completion before the init command
            // runs.
            commandBinder.Bind(ContextEvent.START).InSequence().To<AddKeyboardListener>().To<Controller.InitFillTankScreenTestCommand>();
            // Dispatching the event named "1" runs the init command again, so the panel can be
            // rebuilt with a new random label.
            commandBinder.Bind("1").To<Controller.InitFillTankScreenTestCommand>();
            
            // Caps the test scene at 30 frames per second.
            Application.targetFrameRate = 30;
        }
    }
}
