/// <summary>
/// Format type passed to ValueCalculation._Convert_Value_To_Percent: a percent shown with this many
/// decimals.
/// </summary>
public enum SkillStats
{
    CritChance = 1,
    CritDmg = 2,
}
