/// <summary>
/// Holds the same achievement and leaderboard constants as GPGSIds, value for value, so code can
/// reference either class.
/// </summary>
public static class GPGSIds2
{
	public const string achievement_achievement_5 = "YOUR_ACHIEVEMENT_5_ID";
	public const string leaderboard_top_list = "YOUR_LEADERBOARD_TOP_LIST_ID";
	public const string achievement_achievement_1 = "YOUR_ACHIEVEMENT_1_ID";
	public const string achievement_achievement_2 = "YOUR_ACHIEVEMENT_2_ID";
	public const string achievement_achievement_3 = "YOUR_ACHIEVEMENT_3_ID";
	public const string achievement_achievement_4 = "YOUR_ACHIEVEMENT_4_ID";
}
