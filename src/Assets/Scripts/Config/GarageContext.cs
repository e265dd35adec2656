/*
 * StrangeIoC context for the garage scene: it binds the garage, car light, camera target, camera
 * controller, photo effect, vehicle colour and vinyl decal views to their mediators, and runs the
 * garage init command on start.
 */
using Assets.Scripts.Controller.Init;
using Assets.Scripts.Entity;
using Assets.Scripts.View.Car;
using Assets.Scripts.View.Garage;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Scripts.Config
{
    public class GarageContext : MVCSContext
    {
        public GarageContext(MonoBehaviour view) : base(view)
        {
        }

        /// <summary>
        /// The flags overload lets the caller control startup, such as whether the context launches
        /// automatically.
        /// </summary>
        public GarageContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            mediationBinder.Bind<Garage>().To<GarageMediator>();
            mediationBinder.Bind<CarLights>().To<CarLightsMediator>();
            mediationBinder.Bind<CarLightBlinker>().To<CarLightBlinkerMediator>();
            mediationBinder.Bind<CameraTargetSwapperView>().To<CameraTargetSwapperMediator>();
            mediationBinder.Bind<GarageCameraController>().To<GarageCameraMediator>();
            mediationBinder.Bind<PhotoEffectView>().To<PhotoEffectMediator>();
            mediationBinder.Bind<VehicleColorController>().To<VehicleColorControllerMediator>();
            mediationBinder.Bind<VehicleDecalController>().To<VehicleDecalMediator>();
            // Once removes this binding after its first execution, so a repeated START event does
            // not rerun garage initialisation.
            commandBinder.Bind(ContextEvent.START).To<InitGarageCommand>().Once();
        }
    }
}
