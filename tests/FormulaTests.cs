using Value;
using Xunit;

/// <summary>The commented worked examples, at levels giving their rates, and ValueChange's strings.</summary>
public class FormulaTests
{
    const int P = 9;

    [Fact]
    public void BonusRatesAddSharesOfTheSameBase()
    {
        // DaengStatus: atk 100 and a 0.2 rate add 20.
        double atk = 100;
        Assert.Equal(20, atk * ValueCalculation.Calculation_Treasure_Material_01_Increase_Atk(20), P);

        // GameManager: base 1000, treasure 0.5, skill 0.2 → 1700.
        double soul = 1000;
        Assert.Equal(1700, soul + soul * ValueCalculation.Calculation_Treasure_Gem_01_Reset_Increase_Soul(10)
            + soul * ValueCalculation.Calculation_Skill_Beagle_Passive_03_SoulHunter(5), P);

        // MapDataManager: mimic base 5, a = 0.2, b = 0.1 → 6.5.
        double mimic = 5;
        Assert.Equal(6.5, mimic + mimic * ValueCalculation.Calculation_Treasure_Material_11_Increase_Mimic_Rate(20)
            + mimic * ValueCalculation.Calculation_Costume_Daeng_04_Xmas_Increase_MimicRate(5), P);

        // MainClickerSystem: tap 100 with fraction 0.2 and buff 1.5 → 180.
        double tap = 100;
        Assert.Equal(180, (tap + tap * ValueCalculation.Calculation_Skill_Schnauzer_Passive_02_Funishment(2)) * 1.5, P);

        // UI_CostumeList: f(3) = 0.30 and f(4) = 0.35 show +0.05.
        Assert.Equal(0.30, ValueCalculation.Calculation_Costume_Daeng_01_Box_All_Character_Increase_Atk(3), P);
        Assert.Equal(0.35, ValueCalculation.Calculation_Costume_Daeng_01_Box_All_Character_Increase_Atk(4), P);
    }

    [Fact]
    public void CutsAreTakenFromTheBaseAndSubtracted()
    {
        // MonsterStatus: base 100 with 10 % and 5 % → 85.
        double m = 100;
        Assert.Equal(85, m - m * ValueCalculation.Calculation_Treasure_Material_08_Decrease_Monster_Atk(20)
            - m * ValueCalculation.Calculation_Costume_French_04_Xmas_Decrease_Monster_Atk(5), P);

        // Dungeon_Monster_Status: 100 less 20 % treasure and 10 % costume → 70, × 0.8 → 56.
        double d = 100;
        double cut = d - d * ValueCalculation.Calculation_Treasure_Material_08_Decrease_Monster_Atk(40)
            - d * ValueCalculation.Calculation_Costume_Schnauzer_02_Ranger_Challenge_Decrease_Monster_Atk(2);
        Assert.Equal(56, cut * 0.8, P);

        // UI_CharList: 1000 with 0.2, 0.1 and 0.05 → 650.
        double gold = 1000;
        Assert.Equal(650, gold - gold * ValueCalculation.Calculation_Treasure_Material_10_Decrease_Upgrade_Price(40)
            - gold * ValueCalculation.Calculation_Skill_Beagle_Passive_01_TimeCheat(5)
            - gold * ValueCalculation.Calculation_Costume_French_03_Tiger_Decrease_LevelUp_Gold(5), P);

        // DaengStatus: attack interval 1.5 with 0.1 and 0.2 → 1.05.
        double speed = 1.5;
        Assert.Equal(1.05, speed - speed * ValueCalculation.Calculation_Treasure_Material_05_Increase_Atk_Speed(20)
            - speed * ValueCalculation.Calculation_Costume_Schnauzer_03_Reaper_Increase_Atk_Speed(10), P);

        // DaengDaengScript: move wait 0.5 with 0.1, 0.05 and 0.05 → 0.4 (float rates).
        float move = 0.5f;
        float treasure = move * ValueCalculation.Calculation_Treasure_Material_07_Increase_MoveSpeed(50);
        float french = move * ValueCalculation.Calculation_Skill_French_Passive_04_HighSpeed(5);
        double costume = move * ValueCalculation.Calculation_Costume_Daeng_03_HahoeMask_Challenge_Increase_MoveSpeed(5);
        Assert.Equal(0.4, move - treasure - french - costume, 6);
    }

    [Fact]
    public void ActiveSkillsAtLevelOneGiveTheCommentedFactors()
    {
        // Daeng_Battle: atk 100 with factor 0.5 → 150.
        double atk = 100;
        Assert.Equal(150, atk + atk * ValueCalculation.Calculation_Skill_Daeng_Active_Meteo(1), P);

        // MonsterStatus: a 20 % cut applied twice to 100 → 64.
        double hp = 100;
        for (int i = 0; i < 2; i++)
        {
            hp = hp - hp * ValueCalculation.Calculation_Skill_French_Active_Threat(1);
        }
        Assert.Equal(64, hp, P);

        // Schnauzer_Battle: 0.08 becomes 8.
        Assert.Equal(8, ValueCalculation.Calculation_Skill_Schnauzer_Active_Stun(1) * 100, P);

        // Dungeon: curse 0.3 turns 100 into 70; money healing 0.1 of max HP 1000 heals 100.
        Assert.Equal(70, 100 - 100 * ValueCalculation.Calculation_Dungeon_Skill_French_Active_Threat(1), P);
        Assert.Equal(100, 1000 * ValueCalculation.Calculation_Dungeon_Skill_Beagle_Active_Goldbomb(1), P);
    }

    [Fact]
    public void GemTreasuresGiveStageMonsterCountAndKeyCap()
    {
        // UI_Popup_Reset: stage 100 with rate 0.1 starts again at 11.
        Assert.Equal(11, (int)(1 + 100 * ValueCalculation.Calculation_Treasure_Gem_02_Reset_Increase_Stage(10)));

        // GameManager: stage 450 gives 12 monsters, a reduction of 3 leaves 9.
        Assert.Equal(9, 10 + 450 / 200 - ValueCalculation.Calculation_Treasure_Gem_03_Decrease_Stage_Monster(3));

        // UserDataScript: treasure level 2 gives a key cap of 12.
        Assert.Equal(12, ValueCalculation.Calculation_Treasure_Gem_04_Key_Poket(2));
    }

    [Fact]
    public void ConvertValueUsesOneLetterPerThousand()
    {
        Assert.Equal("999", ValueChange.ConvertValue(999d.ToString("F0")));
        Assert.Equal("1.0A", ValueChange.ConvertValue(1000d.ToString("F0")));
        Assert.Equal("1.0AX", ValueChange.ConvertValue(1e150.ToString("F0")));
    }

    [Fact]
    public void TimeStringsShowHoursMinutesAndSeconds()
    {
        Assert.Equal("01:02:05", ValueChange.ConvertTimeString(3725));
        Assert.Equal("15:00", ValueChange.ConvertKeyTimeString(900));
    }
}
