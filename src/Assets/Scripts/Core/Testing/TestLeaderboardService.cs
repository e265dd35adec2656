using System.Collections.Generic;
using Assets.Scripts.Service.Leaderboard;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Assets.Scripts.Core.Testing
{
    public class TestLeaderboardService : ILeaderboardService
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher dispatcher { get; set; }

        public void Load(LeaderboardType type)
        {
            // Rows come ranked by Index with descending Point values and two-letter country codes.
            List = new List<LeaderboardVo>()
            {
            	new LeaderboardVo {Index = 1, Username = "John", Point = 5863, Country = "en"},
                new LeaderboardVo {Index = 2, Username = "Racerxx", Point = 4458, Country = "tr"},
            };
            dispatcher.Dispatch(LeaderBoardEvent.DataReady);
        }

        public List<LeaderboardVo> List { get; private set; }
    }
}
