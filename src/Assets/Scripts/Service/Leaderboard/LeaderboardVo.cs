/*
 * Plain data for one leaderboard row: position, player name, country and points.
 */
namespace Assets.Scripts.Service.Leaderboard
{
    public class LeaderboardVo
    {
        public int Index;
        public string Username;
        public string Country;
        public int Point;
    }
}
