/*
 * Drives the dungeon scene through the hosted game. Each test boots a returning player through
 * Enter, saves any edited tables, restarts, and walks into the challenge tower (type 0) or the
 * thief cat (type 1) from the challenge menu. The tests step time with Run("wait ...") and poll
 * with Until, so every assertion reads state at a known point after entry. Expected HP, attack and
 * rewards come from ValueCalculation and ValueChange, so the checks follow the game's formulas and
 * formatting rather than fixed figures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Value;
using Xunit;

/// <summary>The dungeon scene: the challenge tower, the thief cat, the fight, the skills, pause,
/// replay, the ad bonus and the way back.</summary>
public class DungeonTests : HostedGameTest
{
    static DungeonManager Manager => DungeonManager.instance;
    static Dungeon_Reward Reward => Dungeon_Reward.instance;
    /// <summary>
    /// Rebuilt from the live dog objects on every access. A test that needs the same set across
    /// waits must keep the array itself.
    /// </summary>
    static Dungeon_Dogs_Status[] Dogs => Dungeon_Dogs.instance.dogs.Select(d => d.GetComponent<Dungeon_Dogs_Status>()).ToArray();
    /// <summary>
    /// Also re-read on every access from m_curMonsters. Its Length follows spawns and deaths, which
    /// is why the wave checks pair the wave number with a monster count.
    /// </summary>
    static Dungeon_Monster_Status[] Monsters => Dungeon_MonsterManager.instance.m_curMonsters.Select(m => m.GetComponent<Dungeon_Monster_Status>()).ToArray();
    static UserData User => UserDataJson.instance.userData;
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Boots a returning player (the story seen, the tutorials done, one rebirth, the tower
    /// at this floor; data may change more tables), goes to the main scene and enters a dungeon of
    /// this type from the challenge menu (the thief cat at floor 1); returns 2 s into the dungeon,
    /// 0.6 s into the battle.</summary>
    void Enter(int type, int floor = 1, Action data = null)
    {
        ToMain();
        StoriesAndTutorialsSeen();
        User.user_refresh_num = 1;
        User.user_lv_challenge_tower = floor;
        // The callback runs after the floor and refresh count are set, so it can override them. It
        // runs before the saves, so its edits reach disk.
        data?.Invoke();
        // Only these four tables are saved. An edit the callback makes to any other table is lost
        // at the restart.
        UserDataJson.instance.SaveUserJson();
        DogDataJson.instance.SaveDogJson();
        TreasureDataJson.instance.SaveJson();
        CostumeDataJson.instance.SaveJson();
        // Restarting makes the dungeon read the edited values as loaded data, not as values
        // changed in memory.
        ToMain(restart: true);
        Run("wait 2");
        Run("press UI_ChallengeList _Open_ChallengeList");
        Run("wait 0.5");
        // Any type other than 0 enters the thief cat.
        Run(type == 0 ? "press UI_Challenge_Tower _Enter_Dungeon" : "press UI_Challenge_ThiefCat _Enter_Dungeon");
        Until(() => Scene == "Scene_02_Dungeon");
        Run("wait 2");
    }

    /// <summary>A party that wins low floors in a few hits: transcendence 20 adds 1000 attack and HP.</summary>
    static void Strong() => DogDataJson.instance.dogDataList.ForEach(d => d.ch_transcendence_level = 20);

    /// <summary>
    /// GetComponentInChildren returns the first Image found, starting with the bar itself. The
    /// bar's fill image must therefore come before any other Image in that hierarchy.
    /// </summary>
    static float Fill(GameObject bar) => bar.GetComponentInChildren<Image>().fillAmount;

    /// <summary>
    /// Indices 0 to 3 are the meteor, money bomb, threat and bash skills, in the order the skills
    /// test presses them.
    /// </summary>
    static int Level(int skill) => CharSkillDataJson.instance.m_ActiveList[skill].skill_level;

    [Fact]
    public void TowerClearsThreeWavesWithABossOnTheFifthFloorAndPaysGemsForTheNextFloor()
    {
        // Floor 5 is the boss floor, and the strong party keeps the clear short.
        Enter(0, 5, Strong);
        Assert.Equal(9, User.user_goldkey);
        Assert.Equal("Wave\n1/3", Manager.stage_Text.text);
        Assert.Equal(3, Monsters.Length);
        // The 300-second limit has run for about two seconds since entry, so the clock should read
        // 4:58 or close to it.
        Assert.StartsWith("4:5", Manager.timeText.text);
        Assert.False(Manager.get_goldbone.activeSelf);

        // Waiting on both the wave number and the count keeps the stage text from being read
        // before wave 2's four monsters have spawned.
        Until(() => Manager.wave == 2 && Monsters.Length == 4);
        Assert.Equal("Wave\n2/3", Manager.stage_Text.text);
        Until(() => Manager.wave == 3 && Monsters.Length == 1);
        Assert.True(Manager.isBoss);
        Assert.Same(Dungeon_MonsterManager.instance.m_Boss, Monsters[0].gameObject);
        // The fifth floor's boss carries six times the floor's normal monster HP, compared to six
        // decimal places.
        Assert.Equal(ValueCalculation.Calculation_Dungeon_Tower_MonsterStat_Hp(5) * 6, Monsters[0].m_maxHP, 6);

        // The clear's reward panel sets timeScale to 0, so this marks the end of the fight.
        Until(() => Time.timeScale == 0);
        Assert.True(Reward.reward_Title.activeSelf);
        Assert.True(Reward.reward_button_Tower.activeSelf);
        Assert.Equal("45", Reward.m_reward_Value_Text.text);
        double gems = User.user_ruby;
        Run("press Dungeon_Reward _Reward_Get");
        // The claim adds exactly the 45 shown on the label.
        Assert.Equal(gems + 45, User.user_ruby);
        // Claiming also moves the tower from floor 5 to floor 6.
        Assert.Equal(6, User.user_lv_challenge_tower);
        Until(() => Scene == Scenes.MainSceneName);
        Run("wait 2");
        Run("press UI_ChallengeList _Open_ChallengeList");
        // Reopening the menu after the return shows the new floor.
        Assert.Equal("6 F", Find<UI_Challenge_Tower>().m_curLv_Text.text);
    }

    [Fact]
    public void ThiefCatClimbsUntilThePartyFallsThenSavesTheGoldBonesAndTheBestFloor()
    {
        Enter(1);
        Assert.Equal("1 F", Manager.stage_Text.text);
        // Each thief cat floor is a single boss monster.
        Assert.Same(Dungeon_MonsterManager.instance.m_Boss, Monsters.Single().gameObject);

        // An unstrengthened party is given up to 600 s to be beaten.
        Until(() => Time.timeScale == 0, 600);
        Assert.All(Dogs, d => Assert.True(d.isDead));
        // tower_stage is the floor the party fell on, so every floor below it counts as cleared.
        int fell = Manager.tower_stage;
        Assert.True(fell > 3);
        Assert.Equal(fell + " F", Manager.stage_Text.text);
        // The reward is the sum of the per-floor rewards for floors 1 through fell − 1. For
        // example, falling on floor 5 pays floors 1, 2, 3 and 4.
        double bones = Enumerable.Range(1, fell - 1).Sum(f => ValueCalculation.Calculation_Dungeon_Reward_02_Thief_Cat(f));
        Assert.Equal(bones, Reward.m_reward, 6);
        // The label is the total rounded with F0 and passed through ValueChange.ConvertValue.
        Assert.Equal(ValueChange.ConvertValue(bones.ToString("F0")), Manager.get_goldbone.GetComponentInChildren<Text>().text);
        Assert.True(Reward.reward_Title.activeSelf);
        Assert.True(Reward.reward_button_ThiefCat.activeSelf);

        Run("press Dungeon_Reward _Reward_Get");
        Assert.Equal(bones, User.user_goldbone, 6);
        // The best floor saved is the last one cleared, one below the floor where the party fell.
        Assert.Equal(fell - 1, User.user_max_cat_dungeon);
    }

    [Fact]
    public void TheSidesFightByThemselvesAndATapTurnsEveryDogOnOneMonster()
    {
        // Floor 4 without the strong party keeps every monster alive through the checks that
        // follow.
        Enter(0, 4);
        var tapped = Dungeon_MonsterManager.instance.m_Monsters[0].GetComponent<Dungeon_Monster_Status>();
        // This screen point is expected to land on m_Monsters[0]. The following asserts check that
        // every dog retargets to it.
        Run("tap 460 780");
        Assert.All(Dogs, d => Assert.Same(tapped.gameObject, d.GetComponent<Dungeon_Dogs_Battle>().targetMonster));
        Assert.True(tapped.targetArrow.activeSelf);
        var others = Monsters.Where(m => m != tapped).ToArray();
        // Taken right after the tap, so the 3 s wait can show the untapped monsters take no damage
        // at all.
        var othersHp = others.Select(m => m.m_curHP).ToArray();
        double hp = tapped.m_curHP;

        Run("wait 3");
        Assert.True(tapped.m_curHP < hp);
        Assert.Equal(othersHp, others.Select(m => m.m_curHP));
        // The monsters fight back, so the party has lost some HP.
        Assert.True(Dogs.Sum(d => d.curHp) < Dogs.Sum(d => d.m_maxHP));
        // The bars sit between 5% and 99%: both sides are damaged and neither is wiped out.
        Assert.InRange(Fill(Dungeon_Dogs.instance.m_HpBar), 0.05f, 0.99f);
        Assert.InRange(Fill(Dungeon_MonsterManager.instance.m_HpBar), 0.05f, 0.99f);
        Assert.InRange(Fill(Dogs[0].m_Hpbar), 0.05f, 1f);
        foreach (var battle in Dogs.Select(d => d.GetComponent<Dungeon_Dogs_Battle>()))
        {
            // Every dog's damage bar is scaled against the highest total in Dps_List.
            Assert.Equal(Manager.Dps_List.Max(), battle.dpsBar.GetComponent<Dungeon_Dps_Bar>().MaxValue);
            // The dog's label is its total damage rounded with F0 and formatted by ConvertValue.
            Assert.Equal(ValueChange.ConvertValue(battle.TotalDmg.ToString("F0")), battle.dps_text.text);
        }
        // The top damage dealer's bar should be full, checked to one decimal place.
        Assert.Equal(1f, Dogs.Select(d => Fill(d.GetComponent<Dungeon_Dogs_Battle>().dpsBar)).Max(), 1);
    }

    [Fact]
    public void SkillsFireWhenReadyOneAtATimeAndCoolDown()
    {
        Enter(0, 8, () => TreasureDataJson.instance.treasureList[1].treasure_lv = 300);
        var skills = Dungeon_Skill_Manager.instance;
        // Captured once so that every later sum and check covers the same monster objects.
        var monsters = Monsters;
        // Sums the dogs' own damage totals. The meteor check uses it to separate the dogs' hits
        // from skill damage.
        double Dealt() => Dogs.Sum(d => d.GetComponent<Dungeon_Dogs_Battle>().TotalDmg);

        // Meteor: every monster loses dog 0's attack × (1 + rate), on top of the dogs' hits.
        double hp = monsters.Sum(m => m.m_curHP), dealt = Dealt();
        // The two skills are pressed back to back. The meteor's flag drops, but the money bomb
        // stays ready, so only one skill fires at a time.
        Run("press Dungeon_Skill_Manager Active_Skill 0");
        Run("press Dungeon_Skill_Manager Active_Skill 1");
        Assert.False(skills.is_Active_01_Meteo);
        Assert.True(skills.is_Active_02_Moneybomb);
        Run("wait 1.6");
        double meteor = Dogs[0].m_atk * (1 + ValueCalculation.Calculation_Dungeon_Skill_Daeng_Active_Meteo(Level(0)));
        // Over the wait, the HP drop is the dogs' new damage plus one meteor hit on each of the
        // three wave-1 monsters.
        Assert.Equal(hp - (Dealt() - dealt) - 3 * meteor, monsters.Sum(m => m.m_curHP), 6);

        // Money bomb: each dog gains its max HP × rate and stops at its max HP.
        var hit = Dogs.First(d => monsters.Any(m => m.targetDog == d.gameObject));
        var spared = Dogs.First(d => monsters.All(m => m.targetDog != d.gameObject));
        double before = hit.curHp;
        Run("press Dungeon_Skill_Manager Active_Skill 1");
        // Healing is capped at max HP. For example, with 80 HP, a max of 100 and a rate of 0.3,
        // min(80 + 30, 100) gives 100.
        Assert.Equal(Math.Min(before + hit.m_maxHP * ValueCalculation.Calculation_Dungeon_Skill_Beagle_Active_Goldbomb(Level(1)), hit.m_maxHP), hit.curHp, 6);
        Assert.Equal(spared.m_maxHP, spared.curHp);
        Run("wait 1.5");

        // Threat: a 10 s curse cuts the monsters' attack by its rate.
        var atk = monsters.Select(m => m.m_atk).ToArray();
        Run("press Dungeon_Skill_Manager Active_Skill 2");
        // Attack is multiplied by 1 − rate. A rate of 0.2 turns 50 into 40.
        double cut = 1 - ValueCalculation.Calculation_Dungeon_Skill_French_Active_Threat(Level(2));
        Assert.Equal(atk.Select(a => a * cut), monsters.Select(m => m.m_atk));
        Assert.All(monsters, m => Assert.True(m.curse_effect.activeSelf));
        Run("wait 1.2");

        // Bash: dog 3's target stands stunned, its attack clock stopped, for the skill's seconds.
        var stunned = Dogs[3].GetComponent<Dungeon_Dogs_Battle>().targetMonster.GetComponent<Dungeon_Monster_Status>();
        Run("press Dungeon_Skill_Manager Active_Skill 3");
        // atkDelay is read just after the press. Seeing the same value half a second later shows
        // the attack clock stopped.
        float clock = stunned.atkDelay;
        Run("wait 0.5");
        Assert.True(stunned.sturn_effect.activeSelf);
        Assert.Equal(clock, stunned.atkDelay);
        // After 1.1 s in total, the stun has ended.
        Run("wait 0.6");
        Assert.False(stunned.sturn_effect.activeSelf);

        // Cooldowns: the meteor is half way back and cannot fire; at 10 s it is ready again.
        Assert.InRange(skills.Active_01_Meteo.GetComponent<Dungeon_Skill_Cooltime>().Icon_fill.fillAmount, 0.4f, 0.6f);
        Run("press Dungeon_Skill_Manager Active_Skill 0");
        // A press during the cooldown takes no meteor effect from the pool.
        Assert.DoesNotContain(Pooling_Effect.instance.m_Skill_Meteo_List, m => m.activeSelf);
        Run("wait 5");
        // 5 s more puts the meteor about 10.4 s past its press, which is ready again.
        Assert.True(skills.is_Active_01_Meteo);
        Assert.True(skills.Active_01_Meteo.GetComponent<Dungeon_Skill_Cooltime>().icon_frame.activeSelf);
        // The threat was pressed about 3.1 s after the meteor, so its 10 s curse ends near 13.1 s.
        // By now it is about 13.4 s, so the attack is restored.
        Run("wait 3");
        Assert.Equal(atk, monsters.Select(m => m.m_atk));
        Assert.All(monsters, m => Assert.False(m.curse_effect.activeSelf));
    }

    [Fact]
    public void PauseStopsTheClockAndLeavingTheTowerPaysNothing()
    {
        Enter(0, 1);
        // Opening the escape popup sets timeScale to 0.
        Run("press DungeonManager _Escape_Dungeon");
        var popup = Dungeon_Escape.instance.m_Escape;
        Assert.True(popup.activeSelf);
        Assert.Equal(0, Time.timeScale);
        string clock = Manager.timeText.text;
        // With time stopped, the dungeon clock text stays the same over the wait.
        Run("wait 2");
        Assert.Equal(clock, Manager.timeText.text);
        // The Escape key closes the popup and restores normal time.
        Run("key Escape");
        Assert.False(popup.activeSelf);
        Assert.Equal(1, Time.timeScale);

        Run("press DungeonManager _Escape_Dungeon");
        Run("press Dungeon_Popup_Escape _Dungeon_Escape");
        Until(() => Scene == Scenes.MainSceneName);
        // Leaving the tower this way adds no gems and keeps the floor at 1.
        Assert.Equal(0, User.user_ruby);
        Assert.Equal(1, User.user_lv_challenge_tower);
    }

    [Fact]
    public void LeavingTheThiefCatShowsTheResultAndTheAdPaysTheBonesTimesOnePointTwo()
    {
        Enter(1);
        Run("wait 1");
        // The threat curse lands on the first floor's cat.
        Run("press Dungeon_Skill_Manager Active_Skill 2");
        Until(() => Manager.tower_stage == 3);
        Run("wait 2.5");
        // The curse on the first floor's cat ended with it: the third floor's cat keeps its attack.
        Assert.Equal(ValueCalculation.Calculation_Dungeon_ThiefCat_MonsterStat_Atk(3), Monsters.Single().m_atk, 6);
        Run("press DungeonManager _Escape_Dungeon");
        Run("press Dungeon_Popup_Escape _Dungeon_Escape");
        // Leaving the thief cat opens the result panel instead of going straight back, and the
        // escape popup closes.
        Assert.True(Reward.m_UI_reward.activeSelf);
        Assert.False(Dungeon_Escape.instance.m_Escape.activeSelf);
        Run("wait 1");
        double won = Reward.m_reward;
        // Floors 1 and 2 were cleared before leaving on floor 3, so the result is their two
        // rewards summed.
        Assert.Equal(ValueCalculation.Calculation_Dungeon_Reward_02_Thief_Cat(1) + ValueCalculation.Calculation_Dungeon_Reward_02_Thief_Cat(2), won);

        Run("press Dungeon_Reward _Ads_Reward");
        var ad = Dungeon_Ads_Reward.instance.m_AdsReward.GetComponent<Dungeon_Popup_Ads_Reward>();
        Assert.True(ad.gameObject.activeInHierarchy);
        // The ad popup shows the result multiplied by 1.2, formatted like the other reward labels.
        Assert.Equal(ValueChange.ConvertValue((won * 1.2).ToString("F0")), ad.reward_value.text);
        Run("press Dungeon_Popup_Ads_Reward AdsReward_Confirm");
        // Only the ad payout is added to the bones, checked to four decimal places.
        Assert.Equal(won * 1.2, User.user_goldbone, 4);
        Assert.Equal(2, User.user_max_cat_dungeon);
        Until(() => Scene == Scenes.MainSceneName);
        Run("wait 2");
        // After the return, the main scene's bone label shows the same formatted amount.
        Assert.Equal(ValueChange.ConvertValue((won * 1.2).ToString("F0")), UserDataScript.instance.t_Goldbone.text);
    }

    [Fact]
    public void ReplayFromThePausedResultRunsTheSameFloorAgainUnpaid()
    {
        // Floor 2 with the strong party ends quickly in a paused clear.
        Enter(0, 2, Strong);
        Until(() => Time.timeScale == 0);
        // Replay goes through the loading scene with NextScene 1, and the assert at the next scene
        // check shows that leads back to the dungeon.
        Run("press Dungeon_Reward _Replay_Dungeon");
        Run("wait 1");
        Assert.Equal("Scene_99_Loading", Scene);
        Assert.Equal(1, LoadingManager.instance.NextScene);
        Run("wait 2");
        Assert.Equal("Scene_02_Dungeon", Scene);
        Run("wait 2");
        // The same floor starts again from wave 1 with its three monsters.
        Assert.Equal(2, Manager.tower_stage);
        Assert.Equal(1, Manager.wave);
        Assert.Equal(3, Monsters.Length);
        Assert.False(Reward.m_UI_reward.activeSelf);
        // No gems are paid, because the first clear was never claimed.
        Assert.Equal(0, User.user_ruby);

        // A claim pressed while the result still scales in leads back all the same.
        Until(() => Reward.m_UI_reward.activeSelf);
        Run("press Dungeon_Reward _Reward_Get");
        Until(() => Scene == Scenes.MainSceneName);
    }

    [Fact]
    public void TheTowerFailsWhenThe300SecondsRunOut()
    {
        // Maxed shield treasure and Schnauzer ranger costume cut the monsters' attack to nothing.
        Enter(0, 30, () =>
        {
            TreasureDataJson.instance.treasureList[7].treasure_lv = 100;
            CostumeDataJson.instance.Costume_04_Schnauzer_List[10].costume_level = 10;
        });
        // After 290 s plus the 2 s of entry, the limit has not yet passed and no result is shown.
        Run("wait 290");
        Assert.False(Reward.m_UI_reward.activeSelf);
        Assert.StartsWith("0:", Manager.timeText.text);
        // Now the 300 s have run out.
        Run("wait 10");
        Assert.True(Reward.m_UI_reward.activeSelf);
        Assert.True(Reward.reward_Failed_Title.activeSelf);
        Assert.True(Reward.reward_button_Failed.activeSelf);
        Assert.False(Reward.m_reward_Value.activeSelf);
        Assert.False(Reward.reward_button_Tower.activeSelf);
        // Unlike a clear, the failure leaves timeScale at 1. The unchanged HP after 5 s therefore
        // shows the fight itself stopped, not time.
        Assert.Equal(1, Time.timeScale);
        Assert.All(Dogs, d => Assert.False(d.isDead));
        // Both sides stop: the monsters take no more hits.
        var hp = Monsters.Select(m => m.m_curHP).ToArray();
        Run("wait 5");
        Assert.Equal(hp, Monsters.Select(m => m.m_curHP));
    }

    [Fact]
    public void CostumesRaiseTheDogsHpAndCritDamageAndCutTheMonstersHpByTheirRates()
    {
        Enter(0, 3, () =>
        {
            CostumeDataJson.instance.Costume_02_Beagle_List[10].costume_level = 3;
            CostumeDataJson.instance.Costume_03_French_List[10].costume_level = 4;
            CostumeDataJson.instance.Costume_03_French_List[9].costume_level = 2;
        });
        // The HP multiplier is 1 plus the costume collection bonus plus the Beagle ranger bonus at
        // level 3.
        double rate = 1 + ValueCalculation.Calculation_Costume_Collection_Status()
            + ValueCalculation.Calculation_Costume_Beagle_02_Ranger_Challenge_Increase_HP(3);
        // Each dog's expected max HP is its base HP times this rate. For example, a base of 100
        // with bonuses of 0.05 and 0.1 gives 115.
        Assert.All(Dogs, d => Assert.Equal(ValueCalculation.CalculationStat_Hp(1, d.m_index) * rate, d.m_maxHP, 6));
        // Critical damage adds the French box bonus at level 2 (costume index 9) to the table's
        // value.
        Assert.All(Dogs, d => Assert.Equal(DogDataJson.instance.dogDataList[d.m_index].ch_cri_dmg
            + ValueCalculation.Calculation_Costume_French_01_Box_All_Character_Increase_Critical_Damage(2), d.m_cri_dmg, 6));
        // Monster HP is the floor's tower HP reduced by the French ranger rate at level 4, then
        // multiplied by 0.8.
        double monsterHp = ValueCalculation.Calculation_Dungeon_Tower_MonsterStat_Hp(3)
            * (1 - ValueCalculation.Calculation_Costume_French_02_Ranger_Challenge_Decrease_Monster_HP(4)) * 0.8;
        Assert.All(Monsters, m => Assert.Equal(monsterHp, m.m_maxHP, 6));
        // Attack takes the same 0.8 factor, with no costume term.
        Assert.All(Monsters, m => Assert.Equal(ValueCalculation.Calculation_Dungeon_Tower_MonsterStat_Atk(3) * 0.8, m.m_atk, 6));
    }

    [Fact]
    public void OffTheFifthFloorsTheThirdWaveIsFiveEliteMonsters()
    {
        // Floor 4 is not a boss floor.
        Enter(0, 4, Strong);
        Until(() => Manager.wave == 3 && Monsters.Length > 0);
        Assert.False(Manager.isBoss);
        Assert.Equal(5, Monsters.Length);
        // Each of the five monsters has 1.2 times the floor's normal HP.
        Assert.All(Monsters, m => Assert.Equal(ValueCalculation.Calculation_Dungeon_Tower_MonsterStat_Hp(4) * 1.2, m.m_maxHP, 3));
        Assert.Equal("Wave\n3/3", Manager.stage_Text.text);
    }
}
