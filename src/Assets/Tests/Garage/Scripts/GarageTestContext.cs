/*
 * Sets up the garage test scene. It binds eight shared model singletons, the Test classes for
 * the ad, in-house ad and back-end services, and the net connection service, the logger and the
 * inventory that the garage screen's shops inject. It adds mediators for the screen manager,
 * audio, the garage screen, each shop view, upgrade buttons, the garage and the car lights. On
 * START it loads the cars' bundle and runs InitGarageTestCommand, which seeds the player and opens
 * the garage screen; the garage's LoadCar request puts the car in it.
 */
using Assets.Scripts.Controller.Load;
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Entity;
using Assets.Scripts.Event;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Message;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Service;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.InHouse;
using Assets.Scripts.Service.NetConnection;
using Assets.Scripts.View;
using Assets.Scripts.View.Menu;
using Assets.Scripts.View.Menu.Garage;
using Assets.Scripts.View.Menu.Garage.Upgrade;
using Assets.Tests.Garage.Scripts.Controller;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using NordeTia;

namespace Assets.Tests.Garage.Scripts
{
    public class GarageTestContext : MVCSContext
    {
        public GarageTestContext(MonoBehaviour view) : base(view)
        {
        }

        public GarageTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            // CrossContext singletons, so every context in the scene shares one instance of each
            // model.
            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISceneModel>().To<SceneModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IMessageModel>().To<MessageModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IRewardModel>().To<RewardModel>().ToSingleton().CrossContext();

            // Anything in this scene that injects these service interfaces gets the Test classes
            // bound here.
            injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<TestInHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<TestBackEndService>().ToSingleton().CrossContext();

            injectionBinder.Bind<INetConnectionService>().To<NetConnectionService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IApplicationLogger>().To<ApplicationLogger>().ToSingleton().CrossContext();
            injectionBinder.Bind<InventoryService>().ToSingleton().CrossContext();

            mediationBinder.Bind<ScreenManager>().To<TestScreenManagerMediator>();
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<GarageScreenView>().To<GarageScreenMediator>();
            mediationBinder.Bind<CarShopView>().To<CarShopMediator>();
            mediationBinder.Bind<PaintShopView>().To<PaintShopMediator>();
            mediationBinder.Bind<RimShopView>().To<RimShopMediator>();
            mediationBinder.Bind<UpgradeShopView>().To<UpgradeShopMediator>();
            mediationBinder.Bind<UpgradeButtonView>().To<UpgradeButtonMediator>();
            mediationBinder.Bind<VinylShopView>().To<VinylShopMediator>();
            // Fully qualified because, inside Assets.Tests.Garage.Scripts, a bare Garage would
            // resolve to the Assets.Tests.Garage namespace.
            mediationBinder.Bind<Assets.Scripts.Entity.Garage>().To<GarageMediator>();
            mediationBinder.Bind<CarLights>().To<CarLightsMediator>();

            // InSequence runs the bound commands one after another: the cars' bundle is loaded
            // before the preset asks for the car.
            commandBinder.Bind(ContextEvent.START).InSequence().To<LoadAllCarsCommand>().To<InitGarageTestCommand>();
            commandBinder.Bind(GameEvent.LoadCar).To<LoadCarCommand>();

            // The screen asks the game's ad service, which only the main scene's init makes.
            Ads.instance = new AdService(GameObject.Find("ScreenContainer"));
            // Sets a 30 fps cap for the whole application while the bindings are mapped, before
            // the start command runs.
            Application.targetFrameRate = 30;
        }
    }
}
