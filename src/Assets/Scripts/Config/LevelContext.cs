/*
 * Configures the StrangeIoC context for a level scene. It pairs each in-level view component, such
 * as coins, checkpoints, pick-ups, hazards and car effects, with the mediator the framework
 * creates when that view registers. It also maps context and game events to command classes. When
 * the context starts, InitLevelCommand runs; after that, each listed GameEvent, such as Pause,
 * Retry, Failed or CheckPoint, creates and executes its command. No models or services are bound
 * here, so the ones MainContext marks CrossContext are the ones shared with this context.
 */
using Assets.Scripts.Controller.Game;
using Assets.Scripts.Entity;
using Assets.Scripts.Event;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.View.Car;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Config
{
public class LevelContext : MVCSContext
{

		/// <summary>
		/// The MonoBehaviour becomes the context view, the root object whose hierarchy this context
		/// serves, and startup follows the framework defaults.
		/// </summary>
		public LevelContext(MonoBehaviour view) : base(view)
		{
		}

		/// <summary>
		/// The flags let the caller change startup, for example by deferring mapping or launch
		/// instead of running both automatically.
		/// </summary>
		public LevelContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
		{
		}

		protected override void mapBindings()
		{
			// Keeps whatever the base context maps before this class adds its own bindings.
			base.mapBindings();


			//Entities
			mediationBinder.Bind<LevelView>().To<LevelMediator>();
			mediationBinder.Bind<FinishPoint>().To<FinishPointMediator>();
			// Both coin view types bind through the EventView abstraction, so a single
			// CoinMediator class serves either one; the mediator receives its view typed as
			// EventView rather than as the concrete coin type.
			mediationBinder.Bind<CoinView>().ToAbstraction<EventView>().To<CoinMediator>();
			mediationBinder.Bind<DropCoinView>().ToAbstraction<EventView>().To<CoinMediator>();
			mediationBinder.Bind<Road>().To<RoadMediator>();
			mediationBinder.Bind<CarLights>().To<CarLightsMediator>();

			mediationBinder.Bind<BalloonMark>().To<BalloonMarkMediator>();
			// VehicleColorController is bound to the same mediator in MainContext as well.
			mediationBinder.Bind<VehicleColorController>().To<VehicleColorControllerMediator>();
			mediationBinder.Bind<VehicleDecalController>().To<VehicleDecalMediator>();

			mediationBinder.Bind<LevelDataManager.LevelDataManagerView>().To<LevelDataManager.LevelDataManagerMediator>();
			mediationBinder.Bind<FailPlane>().To<FailPlaneMediator>();
			mediationBinder.Bind<FailCloudAnimationView>().To<FailCloudAnimationMediator>();

			mediationBinder.Bind<TimerPickUpView>().To<TimerPickUpMediator>();
			mediationBinder.Bind<TimerItemCreatorView>().To<TimerItemCreatorMediator>();
			mediationBinder.Bind<CheckPointViewView>().To<CheckPointViewMediator>();			
			mediationBinder.Bind<BoxEffectView>().To<BoxEffectMediator>();
			mediationBinder.Bind<RockFallView>().To<RockFallMediator>();
			mediationBinder.Bind<CoinControllerView>().To<CoinControllerMediator>();
			mediationBinder.Bind<AcceleratorRoadView>().To<AcceleratorRoadMediator>();
			mediationBinder.Bind<FixItemView>().To<FixItemMediator>();
			mediationBinder.Bind<CarExhaustControllerView>().To<CarExhaustControllerMediator>();
			mediationBinder.Bind<LightQualityController>().To<LightQualityControllerMediator>();
			mediationBinder.Bind<TransitTimeRegistryView>().To<TransitTimeRegistryMediator>();
			mediationBinder.Bind<FragileObject>().To<FragileObjectMediator>();
			mediationBinder.Bind<VehicleExplosionView>().To<VehicleExplosionMediator>();
			mediationBinder.Bind<RespawnEffectView>().To<RespawnEffectMediator>();
			mediationBinder.Bind<GhostCar.GhostCarView>().To<GhostCar.GhostCarTestingMediator>();
			mediationBinder.Bind<Assets.Scripts.BlobShadows.BlobShadowToggler>().To<Assets.Scripts.BlobShadows.BlobShadowTogglerMediator>();
			mediationBinder.Bind<NosPickUpView>().To<NosPickUpMediator>();
			mediationBinder.Bind<AttractNosButtonView>().To<AttractNosButtonMediator>();

			//Start
			commandBinder.Bind(ContextEvent.START).To<Assets.Scripts.Controller.Init.InitLevelCommand>();

			//Level
			commandBinder.Bind(GameEvent.Pause).To<PauseCommand>();
			// Each command here is created anew and executed whenever its GameEvent is dispatched
			// in this context.
			commandBinder.Bind(GameEvent.Resume).To<ResumeCommand>();
			commandBinder.Bind(GameEvent.Retry).To<RetryCommand>();
			commandBinder.Bind(GameEvent.Failed).To<FailedCommand>();
			commandBinder.Bind(GameEvent.Success).To<SuccessCommand>();

			commandBinder.Bind(GameEvent.CheckPoint).To<CheckPointCommand>();
			commandBinder.Bind(GameEvent.ChangeCamera).To<ChangeCameraCommand>();
			// SetReverseCamera is also bound to SetReverseCameraCommand in MainContext.
			commandBinder.Bind(GameEvent.SetReverseCamera).To<SetReverseCameraCommand>();
			commandBinder.Bind(GameEvent.LogLevelRestartCommand).To<LogLevelRestartCommand>();
			commandBinder.Bind(GameEvent.LogQuitMainMenu).To<LogQuitMainMenuCommand>();
		}
}
}
