/*
 * Wires the store screen scene: models and services become cross-context singletons, view types
 * get mediators, and context start runs AddKeyboardListener and then InitStoreScreenTestCommand.
 * The "1" event reruns that init command.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.Authentication;
using Assets.Scripts.Service.Authentication.Imp;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.Service.Purchase;
using Assets.Scripts.View.Panel;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Tests.Screen.Store.Scripts
{
    public class StoreScreenTestContext : MVCSContext
    {
        
        public StoreScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public StoreScreenTestContext (MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            // ToSingleton gives every injection the same instance, and CrossContext exposes that
            // instance to other contexts too, so they all resolve to these objects.
            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();
            
            // Every service interface that a mediator or command here may request needs a binding,
            // because StrangeIoC throws when it cannot resolve an injected interface.
            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IPurchaseService>().To<DummyPurchaseService>().ToSingleton().CrossContext();


            injectionBinder.Bind<IAuthenticationService>().To<DummyAuthService>().ToSingleton().CrossContext();

            // A mediator is created when a view of the bound type registers with this context, so
            // each StoreScreenItemView gets its own StoreScreenItemMediator.
            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();

            mediationBinder.Bind<StoreScreenView>().To<StoreScreenMediator>();
            mediationBinder.Bind<StoreScreenItemView>().To<StoreScreenItemMediator>();

            // InSequence runs the two commands in order, so the keyboard listener is added before
            // the store is first initialised.
            commandBinder.Bind(ContextEvent.START).InSequence()
                .To<AddKeyboardListener>()
                .To<Controller.InitStoreScreenTestCommand>();
   
            commandBinder.Bind("1").To<Controller.InitStoreScreenTestCommand>();

            Application.targetFrameRate = 30;
        }
    }
}
