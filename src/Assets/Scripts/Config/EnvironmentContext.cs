/*
 * StrangeIoC context for the environment scene. It pairs the fail plane, fail cloud and sky cloud
 * views with their mediators, so each mediator is created when its view registers, and runs the
 * environment init command when the context starts.
 */
using Assets.Scripts.Controller.Init;
using Assets.Scripts.Entity;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Scripts.Config
{
    public class EnvironmentContext : MVCSContext
    {
        public EnvironmentContext(MonoBehaviour view) : base(view)
        {
        }

        /// <summary>
        /// The flags overload lets the caller control startup, such as whether the context launches
        /// automatically.
        /// </summary>
        public EnvironmentContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();
            mediationBinder.Bind<FailPlane>().To<FailPlaneMediator>();
            mediationBinder.Bind<FailCloudAnimationView>().To<FailCloudAnimationMediator>();
            mediationBinder.Bind<SkyCloudsGeneratorView>().To<SkyCloudsGeneratorMediator>();
            mediationBinder.Bind<SkyCloudsMoverView>().To<SkyCloudsMoverMediator>();
            // This binding is not marked Once, unlike the garage context, so the command stays
            // bound after its first run.
            commandBinder.Bind(ContextEvent.START).To<InitEnvironmentCommand>();
        }
    }
}
