/*
 * Sets up the root StrangeIoC context that starts the game. It hands the game's event enum types
 * to a cross-context helper and binds every model and back-end, social, purchase, auth,
 * achievement and leaderboard interface as a singleton marked CrossContext. Because of that, later
 * contexts such as LevelContext inject these same instances. It pairs menu, garage, shop, popup,
 * panel, HUD and control views with their mediators and maps events to commands. On START it runs
 * data loading and then authentication in sequence, only once; the other commands respond to
 * back-end, game and ad events raised afterwards. Finally it requests a fixed frame rate.
 */
using Assets.Scripts.Controller.Ad;
using Assets.Scripts.Controller.Base;
using Assets.Scripts.Controller.Game;
using Assets.Scripts.Controller.Init;
using Assets.Scripts.Controller.Load;
using Assets.Scripts.Event;
using Assets.Scripts.Helpers;
using Assets.Scripts.LevelEditor;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Message;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Service;
using Assets.Scripts.Service.Ad;
using Assets.Scripts.Service.Ad.Enums;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.Achievements;
using Assets.Scripts.Service.Authentication;
using Assets.Scripts.Service.Authentication.Imp;
using Assets.Scripts.Service.Leaderboard;
using Assets.Scripts.Service.NetConnection;
using Assets.Scripts.Service.Purchase;
using Assets.Scripts.Service.Social;
using Assets.Scripts.View.Base;
using Assets.Scripts.View.Car;
using Assets.Scripts.View.End;
using Assets.Scripts.View.Game;
using Assets.Scripts.View.Game.Control;
using Assets.Scripts.View.Menu;
using Assets.Scripts.View.Menu.Garage;
using Assets.Scripts.View.Menu.Garage.Upgrade;
using Assets.Scripts.View.Menu.Level;
using Assets.Scripts.View.Menu.Profile;
using Assets.Scripts.View.Menu.Reward;
using Assets.Scripts.View.Panel;
using Assets.Scripts.Service.BackEnd;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using Assets.Scripts.BlobShadows;
using Assets.Scripts.Core.Testing;
using GhostCar;
using UnityEngine;

namespace Assets.Scripts.Config
{
/// <summary>
/// The MainContext co-ordinates the startup of the game, executing the 
/// dependencies in the order they are specified below.
/// </summary>
public class MainContext : MVCSContext
{
		/// <summary>
		/// The MonoBehaviour becomes the context view; with this constructor, startup follows the
		/// framework's default flags.
		/// </summary>
		public MainContext(MonoBehaviour view) : base(view)
		{
		}

		/// <summary>
		/// The flags let the caller change startup, for example by deferring mapping or launch
		/// instead of running both automatically.
		/// </summary>
		public MainContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
		{
		}

		/// <summary>
		/// Bindings are only registered here; the order in which they appear does not decide when
		/// commands run, except inside the START sequence.
		/// </summary>
		protected override void mapBindings()
		{
			// Keeps whatever the base context maps before the bindings below are added.
			base.mapBindings();
			// Each event enum type is handed to a helper built on the cross-context bridge, so
			// that these event families can reach other contexts; an event enum left out of this
			// chain gets no such treatment.
			new CrossContextBinder(crossContextBridge)
				.BindEvents<GameEvent>()
				.BindEvents<ScreenEvent>()
				.BindEvents<AdEvent>()
				.BindEvents<AdResultEvent>()
				.BindEvents<PaintShopEvent>()
				.BindEvents<VinylShopEvent>()
				.BindEvents<PopupEvents>()
				.BindEvents<PhotoEffectEvent>()
				.BindEvents<RouteCameraEvents>()
				.BindEvents<QualitySelectorEvent>()
				.BindEvents<TimerEvents>()
				.BindEvents<TimerPickUpEvents>()
				.BindEvents<CarExhaustEvents>()
				.BindEvents<CollectibleVfxEvents>();
			// ToSingleton gives one shared instance per interface, and CrossContext makes that
			// instance injectable in other contexts, so the player, level and game state seen by
			// the level scene is the same object the menus use.
			injectionBinder.Bind<Assets.Scripts.Model.IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<Assets.Scripts.Model.IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<Assets.Scripts.Model.ILevelModel>().To<LevelModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<Assets.Scripts.Model.IGameModel>().To<GameModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<Assets.Scripts.Model.ISceneModel>().To<SceneModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<Assets.Scripts.Model.IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<IMessageModel>().To<MessageModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<IRewardModel>().To<RewardModel>().ToSingleton().CrossContext();

			injectionBinder.Bind<IApplicationLogger>().To<ApplicationLogger>().ToSingleton().CrossContext();
			injectionBinder.Bind<Assets.Scripts.Service.Share.IShareService>().To<Assets.Scripts.Service.Share.NativeShareService>().ToSingleton().CrossContext();

			// Each service interface is mapped to one concrete class here; changing the class on a
			// single line swaps the implementation for every context that injects the interface.
			injectionBinder.Bind<IBackEndService>().To<LocalSaveService>().ToSingleton().CrossContext();
			// InventoryService is bound to its own concrete type, so consumers must inject
			// InventoryService itself, not an interface.
			injectionBinder.Bind<InventoryService>().ToSingleton().CrossContext();
			injectionBinder.Bind<ISocialService>().To<TestSocialService>().ToSingleton().CrossContext();
			injectionBinder.Bind<INetConnectionService>().To<NetConnectionService>().ToSingleton().CrossContext();
			injectionBinder.Bind<IPurchaseService>().To<DummyPurchaseService>().ToSingleton().CrossContext();
			injectionBinder.Bind<IAuthenticationService>().To<DummyAuthService>().ToSingleton().CrossContext();
			injectionBinder.Bind<IAcvievementsService>().To<TestAchievementsService>().ToSingleton().CrossContext();
			injectionBinder.Bind<ILeaderboardService>().To<TestLeaderboardService>().ToSingleton().CrossContext();

			// RemoteConfigMediator listens for GameEvent.FetchFirebase and asks the RemoteConfig
			// view to fetch its data.
			mediationBinder.Bind<RemoteConfig>().To<RemoteConfigMediator>();

			//SCREENS

			mediationBinder.Bind<Manager.ScreenManager>().To<Manager.ScreenManagerMediator>();
			mediationBinder.Bind<AudioManager>().To<Manager.AudioManagerMediator>();
			mediationBinder.Bind<LoadingScreenView>().To<LoadingScreenMediator>();
			mediationBinder.Bind<SettingsScreenView>().To<SettingsScreenMediator>();
			mediationBinder.Bind<SettingsPopupView>().To<SettingsPopupMediator>();
			mediationBinder.Bind<ControlsPopupView>().To<ControlsPopupMediator>();
			mediationBinder.Bind<TimeIsUpPopupView>().To<TimeIsUpPopupMediator>();
			mediationBinder.Bind<VehicleDamagedPopupView>().To<VehicleDamagedPopupMediator>();
			mediationBinder.Bind<VehicleDamagedInGamePopupView>().To<VehicleDamagedInGamePopupMediator>();
			mediationBinder.Bind<RateUsFirstStepView>().To<RateUsFirstStepMediator>();
			mediationBinder.Bind<VolumeControlView>().To<VolumeControlMediator>();
			mediationBinder.Bind<MusicControlView>().To<MusicControlMediator>();
			mediationBinder.Bind<ReverseCameraSelectorView>().To<ReverseCameraSelectorMediator>();
			mediationBinder.Bind<LanguageSelectorView>().To<LanguageSelectorMediator>();
			mediationBinder.Bind<QualitySelectorView>().To<QualitySelectorMediator>();
			mediationBinder.Bind<SelectControlScreenView>().To<SelectControlScreenMediator>();
			mediationBinder.Bind<AutoQualityIdentifierView>().To<AutoQualityIdentifierMediator>();
			mediationBinder.Bind<VehiclePropertiesUIView>().To<VehiclePropertiesUIMediator>();
			mediationBinder.Bind<StartCountDownView>().To<StartCountDownMediator>();
			mediationBinder.Bind<CoinParticlesControllerView>().To<CoinParticlesControllerMediator>();
			mediationBinder.Bind<CollectibleVfxView>().To<CollectibleVfxMediator>();
			mediationBinder.Bind<NosParticlesView>().To<NosParticlesMediator>();
			mediationBinder.Bind<TimerPickUpTextView>().To<TimerPickUpTextMediator>();

			//PANELS
			mediationBinder.Bind<AlertPanelView>().To<AlertPanelMediator>();
			// RewardPanelView uses RewardPanelMeditor, spelled as it stands in the mediator's
			// class name.
			mediationBinder.Bind<RewardPanelView>().To<RewardPanelMeditor>();
			// Three panel views share ConfirmPanelMediator through the IConfirmPanelView
			// abstraction, so the mediator sees each of them only as IConfirmPanelView and must
			// keep to that interface's members.
			mediationBinder.Bind<WatchAdPanelView>().ToAbstraction<IConfirmPanelView>().To<ConfirmPanelMediator>();
			mediationBinder.Bind<ConfirmPanelView>().ToAbstraction<IConfirmPanelView>().To<ConfirmPanelMediator>();
			mediationBinder.Bind<PurchasePanelView>().ToAbstraction<IConfirmPanelView>().To<ConfirmPanelMediator>();
			// VehicleColorController is bound to the same mediator in LevelContext as well.
			mediationBinder.Bind<VehicleColorController>().To<VehicleColorControllerMediator>();
			mediationBinder.Bind<NavigatorButtonGroupView>().To<NavigationButtonGroupMediator>();
			mediationBinder.Bind<MapNavigationButtonView>().To<MapNavigationButtonMediator>();
			mediationBinder.Bind<RateUsPanelView>().To<RateUsPanelMediator>();
			mediationBinder.Bind<ContinuePanelView>().To<ContinuePanelMediator>();

			mediationBinder.Bind<GarageScreenView>().To<GarageScreenMediator>();
			mediationBinder.Bind<CarShopView>().To<CarShopMediator>();
			mediationBinder.Bind<PaintShopView>().To<PaintShopMediator>();
			mediationBinder.Bind<VinylShopView>().To<VinylShopMediator>();
			mediationBinder.Bind<RimShopView>().To<RimShopMediator>();
			mediationBinder.Bind<StoreScreenView>().To<StoreScreenMediator>();
			mediationBinder.Bind<StoreScreenItemView>().To<StoreScreenItemMediator>();
			mediationBinder.Bind<MessagesScreenView>().To<MessagesScreenMediator>();
			mediationBinder.Bind<ProfileScreenView>().To<ProfileScreenMediator>();
			mediationBinder.Bind<ProfileTabView>().To<ProfileTabMediator>();
			mediationBinder.Bind<AchievementsTabView>().To<AchievementsTabMediator>();
			mediationBinder.Bind<LeaderboardTabView>().To<LeaderboardTabMediator>();
			mediationBinder.Bind<UpgradeShopView>().To<UpgradeShopMediator>();
			mediationBinder.Bind<UpgradeButtonView>().To<UpgradeButtonMediator>();

			mediationBinder.Bind<LevelButtonView>().To<LevelButtonMediator>();
			mediationBinder.Bind<LevelScreenView>().To<LevelScreenMediator>();

			mediationBinder.Bind<PauseScreenView>().To<PauseScreenMediator>();

			mediationBinder.Bind<SuccessScreenView>().To<SuccessScreenMediator>();
			mediationBinder.Bind<FailScreenView>().To<FailScreenMediator>();

			mediationBinder.Bind<HudScreenView>().To<HudScreenMediator>();

			// The driving control views are mapped here, in the root context, rather than in
			// LevelContext.
			mediationBinder.Bind<BrakeView>().To<BrakeMediator>();
			mediationBinder.Bind<ThrottleView>().To<ThrottleMediator>();
			mediationBinder.Bind<ReverseView>().To<ReverseMediator>();
			mediationBinder.Bind<SteerView>().To<SteerMediator>();
			mediationBinder.Bind<AccSteerView>().To<AccSteerMediator>();
			mediationBinder.Bind<NosView>().To<NosMediator>();
			mediationBinder.Bind<ButtonSteeringView>().To<ButtonSteeringMediator>();  

			mediationBinder.Bind<DailyRewardScreenView>().To<DailyRewardScreenMediator>();
			mediationBinder.Bind<DailyRewardButtonView>().To<DailyRewardButtonMediator>();
			mediationBinder.Bind<PhotoScreenView>().To<PhotoScreenMediator>();

			mediationBinder.Bind<PopupManagerView>().To<PopupManagerMediator>();
			//Start
			commandBinder.Bind(ContextEvent.START)
				.InSequence()
				.To<LoadDataCommand>()
				.To<AuthCommand>()
				.Once();

			//Load
			commandBinder.Bind(BackEndEvent.LoggedIn).To<LoggedInCommand>();
			// The START binding above runs LoadDataCommand and then AuthCommand in order, with
			// each one waiting for the previous to finish, and Once removes it after its first
			// firing. LoggedIn and DataReady are handled by separate commands that run whenever
			// those back-end events are dispatched.
			commandBinder.Bind(BackEndEvent.DataReady).To<InitMainCommand>();
			
			commandBinder.Bind(GameEvent.LoadCar).To<LoadCarCommand>();
			commandBinder.Bind(GameEvent.LoadAllCars).To<LoadAllCarsCommand>();
			commandBinder.Bind(GameEvent.LoadLevel).To<LoadLevelCommand>();
			commandBinder.Bind(GameEvent.LoadLevelEditor).To<LoadLevelEditorCommand>();
			commandBinder.Bind(GameEvent.LoadGarage).To<LoadGarageCommand>();
			commandBinder.Bind(GameEvent.SaveGame).To<SaveCommand>();
			commandBinder.Bind(GameEvent.StartLevel).To<StartLevelCommand>();
			// Ad events are bound like game events; AdClosed and ShowRewardedAd each start a new
			// command instance every time they fire.
			commandBinder.Bind(AdEvent.AdClosed).To<AdClosedCommand>();
			commandBinder.Bind(GameEvent.Quit).To<QuitCommand>();
			commandBinder.Bind(GameEvent.Restart).To<RestartCommand>();
			// The same event is bound to SetReverseCameraCommand in LevelContext too.
			commandBinder.Bind(GameEvent.SetReverseCamera).To<SetReverseCameraCommand>();
			commandBinder.Bind(AdEvent.ShowRewardedAd).To<ShowRewardedAdCommand>();

			// Asks Unity to cap rendering at 30 frames per second from the time this context maps
			// its bindings.
			Application.targetFrameRate = 30;
		}
}
}
