/*
 * Wires the watch-ad scene. Models and the ad, in-house ad and backend services are cross-context
 * singletons, and the screen manager, audio and keyboard views get mediators. The watch-ad panel
 * is driven through the confirm-panel mediator. Start runs AddKeyboardListener and then
 * InitWatchAdScreenTestCommand, which "1" also triggers.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.Service.Purchase;
using Assets.Scripts.View.Panel;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Tests.Screen.WatchAd.Scripts
{
    public class WatchAdScreenTestContext : MVCSContext
    {
        
        public WatchAdScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public WatchAdScreenTestContext (MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            
            // ToSingleton means the IScreenModel that the init command writes OnConfirm into is
            // the same instance every other injection of IScreenModel receives.
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();
            
            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();

            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();

            // ToAbstraction makes ConfirmPanelMediator receive the WatchAdPanelView injected as
            // IConfirmPanelView, so a mediator written against that interface drives this panel.
            mediationBinder.Bind<WatchAdPanelView>().ToAbstraction<IConfirmPanelView>().To<ConfirmPanelMediator>();

            commandBinder.Bind(ContextEvent.START).InSequence()
                .To<AddKeyboardListener>()
                .To<Controller.InitWatchAdScreenTestCommand>();
   
            commandBinder.Bind("1").To<Controller.InitWatchAdScreenTestCommand>();
            
            // Unity targets 30 frames per second in this scene.
            Application.targetFrameRate = 30;
        }
    }
}
