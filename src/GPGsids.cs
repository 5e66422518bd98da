/// <summary>
/// Holds compile-time string constants that identify five achievements and one taps leaderboard, so
/// callers refer to them by field name.
/// </summary>
public static class GPGsids {
	public const string achievement_5 = "ACHIEVEMENT_5_ID";
	public const string leaderboard_number_of_taps = "LEADERBOARD_NUMBER_OF_TAPS_ID";
	public const string achievement_1 = "ACHIEVEMENT_1_ID";
	public const string achievement_2 = "ACHIEVEMENT_2_ID";
	public const string achievement_3 = "ACHIEVEMENT_3_ID";
	public const string achievement_4 = "ACHIEVEMENT_4_ID";
}
