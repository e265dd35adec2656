/*
 * Loads the level data and then registers mediators for the route camera, level buttons and route
 * lines, so that those views are mediated in the context that runs this command.
 */
using Assets.Scripts.Entity;
using Assets.Scripts.Model;
using Assets.Scripts.View.Menu.Level;
using strange.extensions.command.impl;
using strange.extensions.mediation.api;

namespace Assets.Tests.Level.Scripts {
    public class PrepareRouteForTestCommand : EventCommand {
        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IMediationBinder mediationBinder { get; set; }

        public override void Execute() {
            levelModel.LoadData();

            // Bindings added at this point reach only views that register with the context
            // afterwards.
            mediationBinder.Bind<RouteCamera>().To<RouteCameraMediator>();
            mediationBinder.Bind<LevelButtonView>().To<LevelButtonMediator>();
            mediationBinder.Bind<RouteLineView>().To<RouteLineMediator>();
        }
    }
}
