/// <summary>
/// Constants for the the achiements we want to unlock so we don't have to use magic numbers
/// </summary>
public static class GPGSIds
{
	/// <summary>
	/// Constants are referenced by name, so their order in the class does not matter.
	/// </summary>
	public const string achievement_achievement_5 = "YOUR_ACHIEVEMENT_5_ID";
	/// <summary>
	/// The only leaderboard id in the class; every other constant is an achievement id.
	/// </summary>
	public const string leaderboard_top_list = "YOUR_LEADERBOARD_TOP_LIST_ID";
	public const string achievement_achievement_1 = "YOUR_ACHIEVEMENT_1_ID";
	public const string achievement_achievement_2 = "YOUR_ACHIEVEMENT_2_ID";
	public const string achievement_achievement_3 = "YOUR_ACHIEVEMENT_3_ID";
	public const string achievement_achievement_4 = "YOUR_ACHIEVEMENT_4_ID";
}
