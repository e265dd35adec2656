/*
 * Sets up the car driving test scene. It registers shared game, vehicle, scene, player and level
 * models, and mediators for the car lights and the brake, throttle, reverse, steer and keyboard
 * views. On START it runs InitCarTestCommand, and a "5" event runs ResetCarCommand.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Entity;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.View.Game.Control;
using Assets.Tests.Car.Scripts.Controller;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Tests.Car.Scripts
{
	public class CarTestContext : MVCSContext
	{
		public CarTestContext(MonoBehaviour view) : base(view)
		{
		}

		public CarTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
		{
		}

		protected override void mapBindings ()
		{
			base.mapBindings();

			// CrossContext singletons, so any other context in the scene injects these same model
			// instances.
			injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<ISceneModel>().To<SceneModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton().CrossContext();

			mediationBinder.Bind<CarLights>().To<CarLightsMediator>();
			mediationBinder.Bind<BrakeView>().To<BrakeMediator>();
			mediationBinder.Bind<ThrottleView>().To<ThrottleMediator>();
			mediationBinder.Bind<ReverseView>().To<ReverseMediator>();
			mediationBinder.Bind<SteerView>().To<SteerMediator>();
			mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();

			commandBinder.Bind(ContextEvent.START).To<InitCarTestCommand>();
			// Keyed on the literal string "5", so the reset runs only when that exact string is
			// dispatched.
			commandBinder.Bind("5").To<ResetCarCommand>();
		}
	}
}
