/*
 * Sets up the StrangeIoC context for the route scene. Three view types are paired with their
 * mediators, so a mediator is created for each such view when it appears. The context's START
 * event is bound to InitRouteCommand, which runs once when the context starts.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine;
using Assets.Scripts.Config;
using Assets.Scripts.View.Menu;
using Assets.Scripts;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.View.Menu.Level;
using Assets.Scripts.Entity;
using Assets.Scripts.Controller.Init;

namespace Assets.Scripts.Config
{
    public class RouteContext : MVCSContext
    {
        public RouteContext(MonoBehaviour view) : base(view) { }
        public RouteContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags) { }

        protected override void mapBindings()
        {

            // Runs the base mapping first, so anything it binds is already in place when this
            // context adds its own bindings.
            base.mapBindings();

            /*Base Mediators*/
            mediationBinder.Bind<RouteCamera>().To<RouteCameraMediator>();
            mediationBinder.Bind<LevelButtonView>().To<LevelButtonMediator>();
            mediationBinder.Bind<RouteLineView>().To<RouteLineMediator>();

            /*Init*/
            commandBinder.Bind(ContextEvent.START).To<InitRouteCommand>().Once();

        }
    }
}
