/*
 * Exercises the main scene's idle battle: new-player boot, stage progress over long play, death
 * and restart, taps and tap skills, timed buffs, currency labels and the boss portal. Most tests
 * start through Veteran. It marks the prologue and tutorials seen, applies a change, saves the
 * user and dog tables, and restarts so the scene builds from saved data. WaitFor steps time in
 * half-second waits. It can also page through story cut-toons, which pause play and would
 * otherwise stall long waits.
 */
using System;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Value;
using Xunit;

/// <summary>The main scene's battle half: boot, play, death, taps, buffs and the wallet.</summary>
public class MainSceneTests : HostedGameTest
{
    static GameManager Game => GameManager.instance;
    static DaengDaengScript Party => DaengDaengScript.instance;
    static UserDataScript Wallet => UserDataScript.instance;
    static UserData Saved => UserDataJson.instance.userData;


    /// <summary>A player past the prologue and every tutorial, with any other change saved through
    /// the game's own tables after a first start, started again.</summary>
    void Veteran(Action change = null)
    {
        ToMain();
        // The story flag is saved here in its own table, because Veteran's later saves cover only
        // the user and dog tables.
        StoryDataJson.instance.List_Storys[0].story_get_value = 1;
        StoryDataJson.instance.Save_Json_Story();
        TutorialsSeen();
        // Edits to any table other than user or dog data must be saved inside change itself, as
        // the French costume test does.
        change?.Invoke();
        UserDataJson.instance.SaveUserJson();
        DogDataJson.instance.SaveDogJson();
        ToMain(restart: true);
    }

    /// <summary>Daeng strong enough to clear the first stages alone.</summary>
    static void StrongDaeng() => DogDataJson.instance.dogDataList[0].ch_level = 40;

    /// <summary>Saved progress at a stage, with its monsters, as a boss clear saves it.</summary>
    static void AtStage(int stage)
    {
        // The current and best stage are set together. The monster stats come from the stage's own
        // formulas, so loaded monsters match the stage.
        Saved.user_now_stage = Saved.user_best_stage = stage;
        Saved.user_monster_status_atk = ValueCalculation.Calculation_MonsterStat_Atk(stage);
        Saved.user_monster_status_hp = ValueCalculation.Calculation_MonsterStat_Hp(stage);
    }

    /// <summary>Runs up to a limit until the condition holds; story cut-toons (which pause the game)
    /// are read to the end as a player would.</summary>
    static bool WaitFor(Func<bool> condition, float seconds, bool readCutoons = false)
    {
        // The condition is checked at most once per half second. For example, 120 s gives 240
        // checks, plus the final one after the loop.
        for (float t = 0; t < seconds; t += 0.5f)
        {
            if (condition())
            {
                return true;
            }
            // Only an active page is ended, and at most once per step.
            if (readCutoons && Engine.Live<UI_CutoonPage>().Any(p => p.gameObject.activeInHierarchy))
            {
                Run("press UI_CutoonPage _EndPage");
            }
            Run("wait 0.5");
        }
        // One last check after the final wait, so the whole time span is covered.
        return condition();
    }

    /// <summary>
    /// The phase alone is not enough; at least one monster must also be listed.
    /// </summary>
    static bool InBattle() => Party.m_Phase == DaengPhase.Battle && MapMonsterManager.instance.curMonsterList.Count > 0;

    static void Tap()
    {
        Run("press MainClickerSystem _ClickerTap");
        Run("wait 0.1");
    }

    [Fact]
    public void BootLoadsTheTablesBuildsTheMenusAndGreetsANewPlayer()
    {
        ToMain();
        Assert.Equal(Scenes.MainSceneName, SceneManager.GetActiveScene().name);
        // All four dogs are in the table and in the character menu.
        Assert.Equal(4, DogDataJson.instance.dogDataList.Count);
        Assert.Equal(4, UI_CharList.instance.m_charList.Count);
        Assert.Equal("STAGE 1", Game.t_StageCount.text);
        Assert.Equal("0 / 10", Game.t_BossCount.text);
        Assert.Equal(1300, LoadingSceneAnim.instance.LoadingGate_Top.transform.localPosition.y, 1);
        // The prologue cut-toon is up and time is paused.
        Assert.True(UI_Cutoon.instance.m_Cutoons[0].activeInHierarchy);
        Assert.Equal(0, Time.timeScale);

        Run("press UI_CutoonPage _EndPage");
        Run("wait 5");
        // Five seconds after the page ends, the first tutorial is shown and time is still paused.
        Assert.True(UI_Tutorial.instance.m_tutorial[0].activeInHierarchy);
        Assert.Equal(0, Time.timeScale);
        // A new player has only the first dog active.
        Assert.True(Party.m_Dogs[0].activeSelf);
        Assert.False(Party.m_Dogs[1].activeSelf);
    }

    [Fact]
    public void TenMinutesOfPlayClearStagesUnlockTheHeroesAndSaveTheStage()
    {
        // A level-40 Daeng starting at stage 3.
        Veteran(() => { StrongDaeng(); AtStage(3); });
        // Clearing stage 3 brings the Beagle, with its cut-toon.
        Assert.True(WaitFor(() => Wallet.m_Stage == 4, 120));
        Assert.Equal(1, DogDataJson.instance.dogDataList[1].ch_get);
        Assert.Equal(0, DogDataJson.instance.dogDataList[2].ch_get);
        // The Beagle now fights beside Daeng.
        Assert.Equal(2, Game.m_ActiveCount);
        Assert.True(UI_Cutoon.instance.m_Cutoons[1].activeInHierarchy);
        // The condition never holds, so this simply plays 600 s and closes every cut-toon that
        // appears.
        WaitFor(() => false, 600, readCutoons: true);

        Assert.True(Wallet.m_Stage >= 10, "stage " + Wallet.m_Stage);
        // UserData.json is read from disk, so the stage is shown to be written to the file, not
        // only held in memory.
        var file = JsonMapper.ToObject(File.ReadAllText(JsonManager.FilePath("UserData.json")));
        Assert.Equal(Wallet.m_Stage, (int)file["userData"]["user_now_stage"]);
        // The saved monster HP matches the formula for the current stage.
        Assert.Equal(ValueCalculation.Calculation_MonsterStat_Hp(Wallet.m_Stage), Saved.user_monster_status_hp);
        Assert.All(DogDataJson.instance.dogDataList, dog => Assert.Equal(1, dog.ch_get));
        Assert.All(Party.m_Dogs, dog => Assert.True(dog.activeSelf));
        Assert.True(Saved.user_gold > 0);
        Assert.True(Saved.user_count_refresh_stone > 0);
        Assert.Equal($"STAGE {Wallet.m_Stage}", Game.t_StageCount.text);
        // Every pooled effect and number was handed back: none of the pools had to grow.
        var fx = Pooling_Effect.instance;
        Assert.Equal(20, fx.m_Effect_Char_Move_List.Count);
        Assert.Equal(10, fx.m_Effect_Daeng_Attack_List.Count);
        Assert.Equal(10, fx.m_Effect_Daeng_Critical_List.Count);
        Assert.Equal(3, fx.m_Skill_Meteo_List.Count);
        Assert.Equal(20, Pooling_DamageFont.instance.m_damagefontList.Count);
        Assert.Equal(10, Pooling_DamageFont.instance.m_goldfontList.Count);
    }

    [Fact]
    public void WhenThePartyFallsTheDeathPopupPlaysThenTheSameStageStartsAgain()
    {
        // Monster attack of 1e6 makes the party fall quickly at stage 2.
        Veteran(() => { AtStage(2); Saved.user_monster_status_atk = 1e6; });
        Assert.True(WaitFor(() => Game.m_UI_DeadPopup.activeSelf, 60));
        Assert.Equal(DaengPhase.Dead, Party.m_Phase);
        Assert.True(Party.m_dogsHp <= 0);

        // The death popup closes within 4 s.
        Run("wait 4");
        Assert.False(Game.m_UI_DeadPopup.activeSelf);
        Assert.True(WaitFor(() => Party.m_Phase == DaengPhase.Move, 10));
        // The party restarts at full HP.
        Assert.Equal(Party.m_dogsMaxHp, Party.m_dogsHp);
        // The stage stays at 2 and the boss count resets.
        Assert.Equal(2, Wallet.m_Stage);
        Assert.Equal("0 / 10", Game.t_BossCount.text);
        // The test script's death counter rose exactly once.
        Assert.Equal(1, GameTestScript.instance.Dead_Count);
    }

    [Fact]
    public void TapsAttackInBattleHealAndGiveGoldAndTheFullGaugeHitsFiveTimes()
    {
        Veteran();
        Assert.True(WaitFor(InBattle, 60));
        var monster = MapMonsterManager.instance.curMonsterList[0].GetComponent<MonsterStatus>();
        var clicker = MainClickerSystem.instance;
        var tapAtk = ValueCalculation.Calculation_Tap_Skill_Atk();
        var hp = monster.m_Hp;
        Tap();
        // The check uses at least tapAtk, because the dogs may also hit during the 0.1 s wait.
        Assert.True(hp - monster.m_Hp >= tapAtk);
        // One tap fills a tenth of the gauge, so ten taps fill it.
        Assert.Equal(0.1f, clicker.Tap_Bar.fillAmount, 3);
        // The tap that fills the gauge strikes five times as hard and empties it.
        for (int i = 0; i < 15 && clicker.Tap_Bar.fillAmount > 0; i++)
        {
            hp = monster.m_Hp;
            Tap();
        }
        Assert.True(hp - monster.m_Hp >= tapAtk * 5);
        Assert.Equal(0, clicker.Tap_Bar.fillAmount);

        // Waits for the party to lose HP, so the heal is not cut off at full HP.
        Assert.True(WaitFor(() => Party.m_dogsHp < Party.m_dogsMaxHp - 10, 30));
        var partyHp = Party.m_dogsHp;
        Run("press UI_TapSkill SelectSkill 1");
        Assert.Equal(partyHp + ValueCalculation.Calculation_Tap_Skill_Heal(), Party.m_dogsHp, 3);

        var gold = Saved.user_gold;
        Run("wait 0.1");
        Run("press UI_TapSkill SelectSkill 2");
        Assert.Equal(gold + ValueCalculation.Calculation_Tap_Skill_Gold(), Saved.user_gold, 3);
        Assert.Contains(Pooling_Item.instance.m_tap_gold_List, coins => coins.activeSelf);
    }

    [Fact]
    public void BuffsCountDownAndEndAndTheAdBuffPaysThroughTheAd()
    {
        Veteran(() =>
        {
            Saved.user_buff_speed = Saved.user_buff_atk = Saved.user_buff_gold = 20;
            Saved.user_buff_speed_rate = Saved.user_buff_atk_rate = 2;
            Saved.user_buff_gold_rate = 3;
        });
        var buffs = BuffSystem.instance;
        // The loaded rates match the saved ones: 2 for speed, 2 for attack and 3 for gold.
        Assert.Equal((2, 2, 3), (buffs.m_buffSpeed, buffs.m_buffAtk, buffs.m_buffGold));
        Assert.Equal("x3", buffs.buff_Gold_Rate_Text.text);
        var gold = Saved.user_gold;
        Run("press UI_TapSkill SelectSkill 2");
        // The gold tap skill pays three times its base under the x3 buff.
        Assert.Equal(gold + 3 * ValueCalculation.Calculation_Tap_Skill_Gold(), Saved.user_gold, 3);
        Run("wait 5");
        // About 5 s into a 20 s buff, between 13 and 16 s remain.
        Assert.InRange(buffs.Buffs_Time[0], 13, 16);
        Assert.Equal(ValueChange.ConvertTimeString((int)buffs.Buffs_Time[1]), buffs.buff_Atk_Time_Text.text);

        // After 21 s in total, every buff has ended. The rates are back to 1, the labels read Off
        // and the saved time is 0.
        Run("wait 16");
        Assert.Equal((1, 1, 1), (buffs.m_buffSpeed, buffs.m_buffAtk, buffs.m_buffGold));
        Assert.Equal("Off", buffs.buff_Speed_Time_Text.text);
        Assert.Equal(0, Saved.user_buff_atk);

        // Index 0 opens the ad popup for the speed buff.
        Run("press BuffSystem _Popup_Open_Ads_Buff 0");
        Assert.Contains("속도 2배", buffs.m_Popup_Buff.GetComponent<UI_AdsBuff>().AdsContent.text);
        Run("press UI_AdsBuff ViewAds");
        Assert.False(buffs.m_Popup_Buff.activeSelf);
        Assert.Equal(2, buffs.m_buffSpeed);
        // The ad grants roughly 1800 s of doubled speed, and the rate is saved.
        Assert.InRange(buffs.Buffs_Time[0], 1790, 1800);
        Assert.Equal(2, Saved.user_buff_speed_rate);
    }

    [Fact]
    public void CurrencyLabelsFollowTheSavedValuesAndARestartContinues()
    {
        Veteran(() =>
        {
            AtStage(4);
            Saved.user_gold = 123456;
            Saved.user_ruby = 78;
            Saved.user_refresh_stone = 9000;
            Saved.user_goldbone = 55;
            Saved.user_goldkey = 3;
            Saved.user_ticket = 2;
        });
        var labels = new[] { Wallet.t_Gold, Wallet.t_Gem, Wallet.t_ResetPoint, Wallet.t_Goldbone, Wallet.t_Goldkey, Wallet.t_Ticket }.Select(t => t.text);
        // Gold and the reset points are formatted by ConvertValue. The key count is shown against
        // 10.
        Assert.Equal(new[] { ValueChange.ConvertValue("123456"), "78", ValueChange.ConvertValue("9000"), "55", "3/10", "2" }, labels);
        Assert.Equal("STAGE 4", Game.t_StageCount.text);

        Run("press UI_TapSkill SelectSkill 2");
        var gold = Saved.user_gold;
        // The gold skill raises the saved gold, and the label follows it with F0 and ConvertValue.
        Assert.True(gold > 123456);
        Assert.Equal(ValueChange.ConvertValue(gold.ToString("F0")), Wallet.t_Gold.text);

        // There is no explicit save before this restart, so the new gold must already have been
        // stored by the game.
        ToMain(restart: true);
        Assert.Equal(gold, Wallet.Gold);
        Assert.Equal(ValueChange.ConvertValue(gold.ToString("F0")), Wallet.t_Gold.text);
        Assert.Equal("78", Wallet.t_Gem.text);
        Assert.Equal(4, Wallet.m_Stage);
        Assert.Equal("STAGE 4", Game.t_StageCount.text);
    }

    [Fact]
    public void TheBossComesOnlyAfterTheStagesMonstersAndTheLastDogGoesThroughThePortal()
    {
        // The Schnauzer owned without the French: the last portal pass must look at the Schnauzer.
        Veteran(() => { StrongDaeng(); DogDataJson.instance.dogDataList[3].ch_get = 1; });
        var encount = BossEncount.instance.Panel_Encount;
        // Waits for the encounter panel. It also stops early if a boss map shows before the count
        // is full, which the next asserts would then catch.
        Assert.True(WaitFor(() => encount.activeSelf || Game.m_BossCount < Game.maxCount && MapDataManager.instance.curBossMap.activeSelf, 120));
        Assert.True(encount.activeSelf);
        Assert.Equal(Game.maxCount, Game.m_BossCount);
        // The stage's monsters are all gone before the boss arrives.
        Assert.Empty(MapMonsterManager.instance.curMonsterList);
        Run("wait 0.5");
        // The Schnauzer (index 3) passes through the portal: it is active, fully transparent and
        // lined up with Daeng's x.
        var schnauzer = Party.m_Dogs[3];
        Assert.True(schnauzer.activeSelf);
        Assert.Equal(0, schnauzer.GetComponent<SpriteRenderer>().color.a, 3);
        Assert.Equal(Party.m_Dogs[0].transform.position.x, schnauzer.transform.position.x, 2);

        // Up to 30 s for the boss to fall and stage 2 to be saved with the count reset.
        Assert.True(WaitFor(() => Wallet.m_Stage == 2, 30));
        Assert.Equal(2, Saved.user_now_stage);
        Assert.Equal("0 / 10", Game.t_BossCount.text);
    }

    [Fact]
    public void TheFrenchCostumesLowerMonsterAttackAndRaiseCriticalDamage()
    {
        Veteran(() =>
        {
            // French costume index 12 at level 10 drives the attack cut. Index 9 at level 3 drives
            // the critical damage.
            CostumeDataJson.instance.Costume_03_French_List[12].costume_level = 10;
            CostumeDataJson.instance.Costume_03_French_List[9].costume_level = 3;
            // The costume table is saved here, because Veteran saves only the user and dog tables.
            CostumeDataJson.instance.SaveJson();
        });
        var daeng = Party.m_Dogs[0].GetComponent<DaengStatus>();
        Assert.Equal(DogDataJson.instance.dogDataList[0].ch_cri_dmg
            + ValueCalculation.Calculation_Costume_French_01_Box_All_Character_Increase_Critical_Damage(3), daeng.m_cri_dmg, 6);
        // Waits for a monster whose HP has been set before reading its attack.
        Assert.True(WaitFor(() => MapMonsterManager.instance.curMonsterList.Any(m => m.GetComponent<MonsterStatus>().m_MaxHp > 0), 30));
        var monster = MapMonsterManager.instance.curMonsterList.First(m => m.GetComponent<MonsterStatus>().m_MaxHp > 0).GetComponent<MonsterStatus>();
        var atk = MapMonsterManager.instance.stage_atk;
        // Monster attack is the stage attack minus the Xmas costume's share. For example, a stage
        // attack of 100 with a rate of 0.2 gives 80.
        Assert.Equal(atk - atk * ValueCalculation.Calculation_Costume_French_04_Xmas_Decrease_Monster_Atk(10), monster.m_atk, 6);
    }
}
