/// <summary>
/// Groups leaderboard and achievement identifiers as public compile-time string constants, so
/// callers refer to a name rather than repeating the literal. It has 27 constants: three
/// leaderboard ones and 24 achievement ones, and no two share a value. The order of the
/// declarations carries no meaning. Because they are const, each value is copied into the calling
/// code when it is compiled, so any code that uses a changed value must be rebuilt to pick it up.
/// </summary>
public static class SibaSaga
{
	public const string leaderboard_3 = "CggIieH80x8QAhAd";
	public const string achievement_Dungeon_ThiefCat_1F = "CggIieH80x8QAhAN";
	public const string achievement_DailyKing = "CggIieH80x8QAhAL";
	public const string achievement_Dungeon_ThiefCat_500F = "CggIieH80x8QAhAO";
	public const string achievement_TapSkill_10000 = "CggIieH80x8QAhAQ";
	public const string achievement_Get_Stage_Larva = "CggIieH80x8QAhAG";
	public const string achievement_Reset_1 = "CggIieH80x8QAhAR";
	public const string achievement_Get_Stage_Xmas = "CggIieH80x8QAhAJ";
	public const string achievement_Treasure_02_999 = "CggIieH80x8QAhAY";
	public const string achievement_TapSkill_1000 = "CggIieH80x8QAhAP";
	public const string achievement_Reset_30 = "CggIieH80x8QAhAS";
	public const string achievement_FirstGame = "CggIieH80x8QAhAB";
	public const string achievement_Reset_100 = "CggIieH80x8QAhAT";
	public const string leaderboard_2 = "CggIieH80x8QAhAc";
	public const string achievement_ViewAds_100 = "CggIieH80x8QAhAa";
	public const string achievement_Defeat_Octopus_5000 = "CggIieH80x8QAhAW";
	public const string achievement_Get_Stage_Jungle = "CggIieH80x8QAhAH";
	public const string achievement_Get_AllChar = "CggIieH80x8QAhAC";
	public const string achievement_Treasure_01_999 = "CggIieH80x8QAhAX";
	public const string achievement_Get_Costume_12 = "CggIieH80x8QAhAU";
	public const string achievement_Dungeon_Tower_1F = "CggIieH80x8QAhAK";
	public const string achievement_Get_Stage_Sky = "CggIieH80x8QAhAI";
	public const string achievement_Get_Stage_Ice = "CggIieH80x8QAhAF";
	public const string achievement_Get_Costume_48 = "CggIieH80x8QAhAV";
	public const string achievement_Dungeon_Tower_500F = "CggIieH80x8QAhAM";
	public const string leaderboard = "CggIieH80x8QAhAb";
	public const string achievement_Treasure_03_999 = "CggIieH80x8QAhAZ";
}
