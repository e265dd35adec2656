/*
 * Declares a DataReady event, World and Country board types, and a service that loads a board by
 * type and exposes it as a LeaderboardVo list.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Service.Leaderboard
{
    public enum LeaderBoardEvent
    {
        DataReady,
    }

    public enum LeaderboardType
    {
        World,
        Country
    }

    public interface ILeaderboardService
    {
        void Load(LeaderboardType type);
        List<LeaderboardVo> List { get; }
    }
}
