/// <summary>
/// Holds the identifier strings for two achievements and one leaderboard as constants.
/// </summary>
public static class GPGSIds {
	public const string achievement_lick_the_zombie = "ACHIEVEMENT_ID_PLACEHOLDER_1";
	public const string leaderboard_best_average_time = "LEADERBOARD_ID_PLACEHOLDER_1";
	public const string achievement_finish_a_bonus_level = "ACHIEVEMENT_ID_PLACEHOLDER_2";
}
