/*
 * Sets up a scene for the garage screen and its shops. Awake empties the ScreenContainer object
 * and then builds the context. The context binds the models and services as cross-context
 * singletons, using test versions for ads and the back end. It maps the garage, shop and upgrade
 * views to their mediators. On START it runs the keyboard listener and then the daily-reward init
 * command. The "RewardModelReady" event and the events "1" to "4" run the garage test commands.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Message;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Service;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.Service.NetConnection;
using Assets.Scripts.View.Menu;
using Assets.Scripts.View.Menu.Garage;
using Assets.Scripts.View.Menu.Garage.Upgrade;
using JetBrains.Annotations;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using NordeTia;

namespace Assets.Tests.Screen.Garage.Scripts
{
    public class GarageScreenTestBootstrap : ContextView
    {
        [UsedImplicitly]
        private void Awake()
        {
            var screenContainer = GameObject.Find("ScreenContainer");
            if (screenContainer != null)
            {
                // The child count is read before the loop because destroying a child lowers it.
                var count = screenContainer.transform.childCount;
                for (var i = 0; i < count; i++)
                {
                    // Index 0 is always taken because each immediate destroy shifts the remaining
                    // children down.
                    DestroyImmediate(screenContainer.transform.GetChild(0).gameObject);
                }
            }

            context = new GarageScreenTestContext(this);
        }
    }

    public class GarageScreenTestContext : MVCSContext
    {
        public GarageScreenTestContext(MonoBehaviour view) : base(view)
        {
        }

        public GarageScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            // The base mappings run before the bindings below are added.
            base.mapBindings();

            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IMessageModel>().To<MessageModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISceneModel>().To<SceneModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IRewardModel>().To<RewardModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton().CrossContext();

            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();
            // The net connection service and the application logger are real classes here, unlike
            // the test ad and back-end services.
            injectionBinder.Bind<INetConnectionService>().To<NetConnectionService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IApplicationLogger>().To<ApplicationLogger>().ToSingleton().CrossContext();
            // InventoryService is bound as its own concrete type, so it is injected by class
            // rather than through an interface.
            injectionBinder.Bind<InventoryService>().ToSingleton().CrossContext();

            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            
            // Each view below gets its mediator when it is created, so the garage and every shop
            // panel run with their real mediators.
            mediationBinder.Bind<GarageScreenView>().To<GarageScreenMediator>();
            mediationBinder.Bind<CarShopView>().To<CarShopMediator>();

            mediationBinder.Bind<PaintShopView>().To<PaintShopMediator>();
            mediationBinder.Bind<RimShopView>().To<RimShopMediator>();
            mediationBinder.Bind<UpgradeShopView>().To<UpgradeShopMediator>();
            mediationBinder.Bind<UpgradeButtonView>().To<UpgradeButtonMediator>();
            mediationBinder.Bind<VinylShopView>().To<VinylShopMediator>();
            
            // The START sequence borrows the daily-reward test's init command, so the garage test
            // starts from the daily-reward flow.
            commandBinder.Bind(ContextEvent.START).InSequence().To<AddKeyboardListener>() //for keyboard event handling
                .To<Assets.Tests.Screen.DailyReward.Scripts.Controller.InitDailyRewardScreenTestCommand>();
            
            // When "RewardModelReady" is dispatched, GiftCounterTestCommand rebuilds the garage
            // with a reward asked for.
            commandBinder.Bind("RewardModelReady").To<Controller.GiftCounterTestCommand>();
            // The events "1" to "4" give a plain rebuild, a rebuild with a gift, 500 more coins
            // and a purchase of the current car.
            commandBinder.Bind("1").To<Controller.InitGarageScreenTestCommand>();
            commandBinder.Bind("2").To<Controller.GiftCounterTestCommand>();
            commandBinder.Bind("3").To<Controller.AddCoinCommand>();
            commandBinder.Bind("4").To<Controller.CarBoughtCommand>();

            // The screen asks the game's ad service, which only the main scene's init makes.
            Ads.instance = new AdService(GameObject.Find("ScreenContainer"));
            // Caps the test scene at 30 frames per second.
            Application.targetFrameRate = 30;
        }
    }
}
