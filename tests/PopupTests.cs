/*
 * Plays the main scene's popups through scripted presses and checks the saves and UI state they
 * leave. Unlike the menu tests, most tests start with FirstStart, playing the prologue and first
 * tutorial through, so the first-session popups appear in the order the game opens them. Days are
 * moved with BackendUtils.TestClockOffset through Day, and ToMain(restart: true) reloads the scene
 * to show what persisted. The rebirth tests first drive the walk into a battle with ToBattle,
 * because rebirth only starts in the walking or fighting phase.
 */
using System;
using System.Linq;
using BackEnd;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main scene's popups: quests, attendance, story and cut-toons, tutorials, rebirth.</summary>
public class PopupTests : HostedGameTest
{
    static void Press(string command) => Run("press " + command);

    /// <summary>
    /// True when any instance of T that Engine.Live returns is active in the hierarchy. Deactivated
    /// popups therefore do not count.
    /// </summary>
    static bool Shown<T>() where T : Component => Engine.Live<T>().Any(c => c.gameObject.activeInHierarchy);

    /// <summary>Pages through the open cut-toon to its end.</summary>
    static void EndCutoon()
    {
        var page = Engine.Live<UI_CutoonPage>().Single(c => c.gameObject.activeInHierarchy);
        // Presses Next until page_index reaches the last page, then ends the cut-toon. A cut-toon
        // with one page goes straight to the end press.
        while (page.page_index < page.m_Cutoons.Length - 1)
        {
            Press("UI_CutoonPage _NextPage");
        }
        Press("UI_CutoonPage _EndPage");
    }

    /// <summary>Presses Next through any open tutorial and closes the guide pages it opens.</summary>
    static void EndTutorials()
    {
        while (Shown<UI_Popup_Tutorial>() || Shown<Popup_GuideData>())
        {
            // Each press either advances the tutorial or closes the guide page it opened. The loop
            // ends only when neither is shown.
            Press(Shown<UI_Popup_Tutorial>() ? "UI_Popup_Tutorial Next" : "Popup_GuideData Close_GuideTap");
        }
    }

    /// <summary>A first start played through: the prologue, then the first tutorial on the first
    /// step of the walk; its end opens the special attendance.</summary>
    void FirstStart()
    {
        ToMain();
        EndCutoon();
        // The tutorial opens some time after the prologue ends, so the wait comes before
        // EndTutorials.
        Until(Shown<UI_Popup_Tutorial>);
        EndTutorials();
    }

    /// <summary>
    /// Sets the offset to n days rather than adding to it, so Day(0) returns to the real server
    /// day.
    /// </summary>
    static void Day(int n) => BackendUtils.TestClockOffset = TimeSpan.FromDays(n);

    static UI_DailyCheck Daily => UI_DailyCheck.instance;

    // ---- quests ----

    [Fact]
    public void TapsFillTheQuestAndClaimingPaysTheTierAndMovesToTheNext()
    {
        FirstStart();
        var row = UI_Popup_Quest.instance.m_List_Quest[4].GetComponent<QuestListData>();
        // The short wait after each tap lets the quest row refresh.
        for (int i = 0; i < 100; i++)
        {
            Press("MainClickerSystem _ClickerTap");
            Run("wait 0.05");
        }
        // 100 taps fill the first tier exactly, which enables the reward button and shows the
        // quest notice.
        Assert.Equal("100 / 100", row.quest_count_Text.text);
        Assert.True(row.quest_reward_Button.GetComponent<Button>().enabled);
        Assert.True(UI_Popup_Quest.instance.quest_notice.activeSelf);

        Press("UI_Popup_Quest _Open_Popup_Quest");
        double gem = UserDataScript.instance.Gem;
        // The first tier pays 10 rubies. The row moves to the 500-tap tier, and the 100 taps
        // already made count toward it.
        Press("QuestListData#4 Quest_Reward_Get");
        Assert.Equal(gem + 10, UserDataScript.instance.Gem);
        Assert.Equal("탭 500번 하기", row.quest_Name_Text.text);
        Assert.Equal("100 / 500", row.quest_count_Text.text);
        Assert.False(row.quest_reward_Button.GetComponent<Button>().enabled);
        Assert.False(UI_Popup_Quest.instance.quest_notice.activeSelf);
        // The gem effect shows the reward once its gems have spread.
        var effect = Engine.Live<GetRubyEffect>().Single(e => e.gameObject.activeInHierarchy);
        // Waits up to 2 s for the effect to show the reward text.
        Until(() => effect.Reward.gameObject.activeInHierarchy, 2);
        Assert.Equal("+10", effect.Reward.text);

        ToMain(restart: true);
        var tiers = QuestDataJson.instance.List_Quest_05_TapSkill_Use;
        // After the restart the saved tiers read 2, 1, 0: the claimed tier, the current one and
        // one not yet reached. The restored row shows the same progress.
        Assert.Equal(new[] { 2, 1, 0 }, tiers.Take(3).Select(q => q.quest_check));
        Assert.Equal("100 / 500", UI_Popup_Quest.instance.m_List_Quest[4].GetComponent<QuestListData>().quest_count_Text.text);
    }

    [Fact]
    public void TheLastTierOfAQuestShowsItComplete()
    {
        FirstStart();
        var row = UI_Popup_Quest.instance.m_List_Quest[0].GetComponent<QuestListData>();
        Press("UI_Popup_Quest _Open_Popup_Quest");
        double gem = UserDataScript.instance.Gem;
        for (int i = 0; i < 3; i++)
        {
            // Quest_Check adds one hero obtained, enough for each tier in turn. Each claim then
            // moves to the next tier.
            UI_Popup_Quest.instance.Quest_Check("CharGet", 1);
            Press("QuestListData#0 Quest_Reward_Get");
        }
        Assert.Equal(gem + 50 + 100 + 200, UserDataScript.instance.Gem);
        // After the third tier the reward button is replaced by the complete button, and no tier
        // is left to notify.
        Assert.False(row.quest_reward_Button.activeSelf);
        Assert.True(row.quest_complete_Button.activeSelf);
        Assert.All(QuestDataJson.instance.List_Quest_01_Char_Get, q => Assert.Equal(2, q.quest_check));
        Assert.False(UI_Popup_Quest.instance.quest_notice.activeSelf);
    }

    [Fact]
    public void ClaimingTheRepeatQuestPaysItAndRollsTheNext()
    {
        FirstStart();
        var repeat = UI_RepeatQueset.instance;
        var quests = RepeatQuestDataJson.instance.List_Repeat_Quests;
        // The cheat command fills the current repeat quest, which is read just after through
        // repeat.request.
        Press("GameManager _IsCheatPlayer_");
        var done = quests[repeat.request];
        Assert.Equal(done.re_quest_max_value, done.re_quest_value);
        Assert.True(repeat.m_Button_Repeat_Quest.enabled);

        double gem = UserDataScript.instance.Gem;
        Press("UI_RepeatQueset Complete_Repeat_Quest");
        Assert.Equal(gem + done.re_quest_reward, UserDataScript.instance.Gem);
        var next = quests[repeat.request];
        // Claiming rolls a new current quest: exactly one is marked active and every progress
        // value is back to 0, so the button is disabled again.
        Assert.Equal(1, quests.Count(q => q.re_quest_check == 1));
        Assert.Equal(1, next.re_quest_check);
        Assert.All(quests, q => Assert.Equal(0, q.re_quest_value));
        Assert.False(repeat.m_Button_Repeat_Quest.enabled);
        Assert.Equal(next.re_quest_name + "\n( 0 / " + next.re_quest_max_value + " )", repeat.m_Text_Repeat_Quest_Info.text);
    }

    // ---- attendance ----

    [Fact]
    public void TheAttendancePopupsOpenOnceAServerDay()
    {
        // Played on the 28th at the latest, so that a month on is the same day of the month.
        var start = TimeSpan.FromDays(-Math.Max(0, DateTime.UtcNow.Day - 28));
        BackendUtils.TestClockOffset = start;
        FirstStart();
        Assert.True(Shown<UI_Special_DailyCheck>());
        // The special attendance opens first. Closing it brings up the regular attendance.
        Press("SpecialDailyData#0 SpecialDaily_Confirm");
        Press("UI_Special_DailyCheck Close_Daily");
        Assert.True(Shown<UI_DailyCheck>());
        Press("DailyData#0 DailyCheck_Confirm");
        Press("UI_DailyCheck Close_Daily");

        // A restart on the same server day opens neither popup.
        ToMain(restart: true);
        Assert.False(Shown<UI_Special_DailyCheck>());
        Assert.False(Shown<UI_DailyCheck>());

        // The same day of the month, a month later.
        BackendUtils.TestClockOffset = (DateTime.UtcNow + start).AddMonths(1) - DateTime.UtcNow;
        ToMain(restart: true);
        Assert.True(Shown<UI_Special_DailyCheck>());
        Press("UI_Special_DailyCheck Close_Daily");
        Assert.True(Shown<UI_DailyCheck>());
        // The highlight effect sits on cell 1, the next cell to claim.
        Assert.Same(Daily.List_Daily[1].transform, Daily.daily_effect.transform.parent);
    }

    [Fact]
    public void ClaimingAnAttendanceCellSendsItsRewardToTheMailbox()
    {
        FirstStart();
        Press("UI_Special_DailyCheck Close_Daily");
        Press("DailyData#0 DailyCheck_Confirm");
        // A second claim on the same day is not recorded: cell 1 stays unclaimed.
        Press("DailyData#1 DailyCheck_Confirm");

        Assert.True(Daily.List_Daily[0].GetComponent<DailyData>().daily_confirm.activeSelf);
        Assert.Equal(new[] { 1, 0 }, DailyDataJson.instance.List_DailyItem.Take(2).Select(d => d.daily_get));
        Assert.Equal(1, UserDataJson.instance.userData.user_count_daily);
        var post = Assert.Single(UserPostDataJson.instance.List_User_Post);
        Assert.Equal("1일차 출석 보상", post.post_content);
        Assert.Equal(50, post.post_ruby);

        Day(1);
        // Reopening the popup on the next day lets cell 1 be claimed.
        Press("UI_Config_DailyCheck Initialize_Popup_DailyCheck 1");
        Press("DailyData#1 DailyCheck_Confirm");

        // The server's admin posts come first in the list, then this device's posts; the one opened is the one paid.
        double gem = UserDataScript.instance.Gem, soul = UserDataScript.instance.Soulstone;
        Press("TheBackend_Post Open_Post");
        foreach (var day in new[] { "2일차 출석 보상", "1일차 출석 보상" })
        {
            // The row is found by its text because admin posts may be listed ahead of this
            // device's posts.
            int row = Engine.Live<PostListData>().Where(r => r.gameObject.activeInHierarchy).ToList().FindIndex(r => r.s_content == day);
            Press("PostListData#" + row + " Open_Post_Info");
            Press("UI_Popup_Post_Info Get_Post_Reward");
            Press("UI_Popup_Post_Info Get_Post_Reward_Complete");
            // The day-2 post pays 100 soul stones and the day-1 post 50 rubies, so the soul-stone
            // total stays at +100 for both loops and the rubies end at +50.
            Assert.Equal(soul + 100, UserDataScript.instance.Soulstone);
        }
        Assert.Equal(gem + 50, UserDataScript.instance.Gem);
        Assert.Empty(UserPostDataJson.instance.List_User_Post);
    }

    [Fact]
    public void AWholeCycleOfTwentyCellsRaisesTheLevelAndStartsOver()
    {
        FirstStart();
        Press("UI_Special_DailyCheck Close_Daily");
        for (int d = 0; d < 20; d++)
        {
            // One claim per server day: cell d on day d, and the highlight must sit on that cell
            // each time.
            Day(d);
            Press("UI_Config_DailyCheck Initialize_Popup_DailyCheck 1");
            Assert.Same(Daily.List_Daily[d].transform, Daily.daily_effect.transform.parent);
            Press("DailyData#" + d + " DailyCheck_Confirm");
        }
        Assert.All(DailyDataJson.instance.List_DailyItem, d => Assert.Equal(1, d.daily_get));
        Assert.Equal(20, UserPostDataJson.instance.List_User_Post.Count);

        Day(20);
        Press("UI_Config_DailyCheck Initialize_Popup_DailyCheck 1");
        // Opened on day 20 after all 20 cells are claimed, the popup raises the attendance level
        // to 1 and clears every cell.
        Assert.Equal(1, UserDataJson.instance.userData.user_vip);
        Assert.Equal("출석레벨 1", Daily.daily_vip.text);
        Assert.All(DailyDataJson.instance.List_DailyItem, d => Assert.Equal(0, d.daily_get));
        Press("DailyData#0 DailyCheck_Confirm");
        // Reopened the same day, after the first claim of the new cycle: nothing to claim, no fault.
        Press("UI_Config_DailyCheck Initialize_Popup_DailyCheck 1");
        Assert.False(Daily.daily_effect.activeSelf);
        // 20 posts from the first cycle plus one from the new cycle.
        Assert.Equal(21, UserPostDataJson.instance.List_User_Post.Count);
    }

    [Fact]
    public void TheSpecialAttendanceGivesSevenDaysThenHidesItsIcon()
    {
        FirstStart();
        var icon = UI_Event_Special_DailyCheck.instance.m_Icon_Special_DailyCheck;
        Press("SpecialDailyData#0 SpecialDaily_Confirm");
        Press("SpecialDailyData#1 SpecialDaily_Confirm");
        // As with the regular attendance, the second claim on the first day records nothing.
        Assert.Equal(0, SpecialDailyDataJson.instance.List_Special_DailyItem[1].sdaily_get);
        for (int d = 1; d < 7; d++)
        {
            Day(d);
            Press("UI_Event_Special_DailyCheck Initialize_Popup_DailyCheck 1");
            Assert.True(icon.activeSelf);
            Press("SpecialDailyData#" + d + " SpecialDaily_Confirm");
        }
        // After the seventh claim the event icon hides. The seven posts carry indexes 1010 to 1016
        // in claim order.
        Assert.False(icon.activeSelf);
        Assert.Equal(Enumerable.Range(1010, 7), UserPostDataJson.instance.List_User_Post.Select(p => p.index));

        Day(7);
        ToMain(restart: true);
        // With every special day claimed, a restart opens only the regular attendance.
        Assert.False(Shown<UI_Special_DailyCheck>());
        Assert.True(Shown<UI_DailyCheck>());
    }

    // ---- story book and cut-toons ----

    [Fact]
    public void TheFirstViewOfAStoryPausesTheGameAndMarksItOwned()
    {
        ToMain();
        var prologue = UI_Cutoon.instance.m_Cutoons[0].GetComponent<UI_CutoonPage>();
        Assert.True(prologue.gameObject.activeSelf);
        // A first view stops game time while the prologue is open.
        Assert.Equal(0f, Time.timeScale);
        Press("UI_CutoonPage _NextPage");
        // One Next press shows only page 1 of the four.
        Assert.Equal(new[] { false, true, false, false }, prologue.m_Cutoons.Select(p => p.activeSelf));

        EndCutoon();
        Assert.False(prologue.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, StoryDataJson.instance.List_Storys[0].story_get_value);

        ToMain(restart: true);
        // After a restart the prologue, already owned, is not in the cut-toon list.
        Assert.Null(UI_Cutoon.instance.m_Cutoons[0]);
    }

    [Fact]
    public void TheStoryBookReplaysAnOwnedStoryWithoutPausing()
    {
        FirstStart();
        Press("UI_Popup_Config Open_Main_Config");
        Press("UI_Popup_Config Config_Story");
        var rows = UI_Popup_StoryBook.instance.List_Story.Select(r => r.GetComponent<StoryBookData>()).ToList();
        // Only the prologue is owned, so row 0 is enabled without its lock text, and row 1 is
        // disabled with its unlock condition.
        Assert.Equal(11, rows.Count);
        Assert.True(rows[0].GetComponent<Button>().enabled);
        Assert.False(rows[0].content.gameObject.activeSelf);
        Assert.False(rows[1].GetComponent<Button>().enabled);
        Assert.Equal("3 스테이지에 도달하면 열립니다", rows[1].content.text);

        Press("StoryBookData#0 OpenCutoon");
        var prologue = UI_Cutoon.instance.m_Cutoons[0];
        Assert.True(prologue.activeSelf);
        // A replay from the book leaves game time running throughout.
        Assert.Equal(1f, Time.timeScale);
        EndCutoon();
        Assert.False(prologue.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    // ---- tutorials ----

    [Fact]
    public void TheFirstTutorialPagesOpensItsGuideAndItsEndMarksItDone()
    {
        ToMain();
        EndCutoon();
        Until(Shown<UI_Popup_Tutorial>);
        var tutorial = UI_Tutorial.instance.m_tutorial[0].GetComponent<UI_Popup_Tutorial>();
        Assert.True(tutorial.gameObject.activeSelf);
        // Game time stops while the first tutorial is open.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("멍멍! 대댕이의 모험에 온 걸 환영해요!", tutorial.content[0].text);
        Assert.StartsWith("몬스터를 10마리", tutorial.content[2].text);

        for (int i = 0; i < 3; i++)
        {
            Press("UI_Popup_Tutorial Next");
        }
        // The fourth page opens the first guide page, which shows the first line of the guide text
        // table.
        Assert.True(tutorial.Tutorial_Content[3].activeSelf);
        var guide = UI_Popup_GuideTap.instance.m_guidetap[0];
        Assert.True(guide.activeSelf);
        Assert.Equal(GuideTextJson.instance.Guide_Text_01[0], guide.GetComponent<Popup_GuideData>().content[0].text);
        Press("Popup_GuideData Close_GuideTap");
        Assert.False(guide.activeSelf);

        Press("UI_Popup_Tutorial Next");
        Press("UI_Popup_Tutorial Next");
        // Two more Next presses end the tutorial, restore game time and mark each of its steps
        // done. Its end opens the special attendance.
        Assert.False(tutorial.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.All(TutorialDataJson.instance.Tuto_Data_01, t => Assert.Equal(1, t.tutorial_get));
        Assert.True(Shown<UI_Special_DailyCheck>());

        ToMain(restart: true);
        // Three seconds after the restart, the finished tutorial is not in the list.
        Run("wait 3");
        Assert.Null(UI_Tutorial.instance.m_tutorial[0]);
    }

    // ---- rebirth ----

    /// <summary>Runs the walk to a battle (rebirth starts only while walking or fighting), ending
    /// the tutorials that open on the way.</summary>
    static void ToBattle()
    {
        // Up to five rounds: each waits for a battle or a tutorial, and ends any tutorial so the
        // walk can go on.
        for (int i = 0; i < 5 && DaengDaengScript.instance.m_Phase != DaengPhase.Battle; i++)
        {
            Until(() => DaengDaengScript.instance.m_Phase == DaengPhase.Battle || Shown<UI_Popup_Tutorial>());
            EndTutorials();
        }
        Assert.Equal(DaengPhase.Battle, DaengDaengScript.instance.m_Phase);
    }

    /// <summary>The saved stage set to 31, then the game started again and walked to a battle.</summary>
    void AtStage31()
    {
        // Stage 31 is the first stage at which rebirth is allowed. The stage is saved before the
        // restart so the reloaded game starts there.
        UserDataJson.instance.userData.user_now_stage = 31;
        UserDataJson.instance.SaveUserJson();
        ToMain(restart: true);
        ToBattle();
    }

    [Fact]
    public void RebirthPaysSoulStonesResetsTheHeroesAndStartsFromTheTreasureStage()
    {
        FirstStart();
        // Treasure 1 at level 10 makes rebirth start at stage 4, as the popup text below shows.
        TreasureDataJson.instance.gTreasureList[1].treasure_lv = 10;
        TreasureDataJson.instance.SaveJson();
        DogDataJson.instance.dogDataList[0].ch_level = 25;
        DogDataJson.instance.SaveDogJson();
        AtStage31();
        Press("UI_Popup_Reset _Open_Popup_Reset");
        var reset = UI_Popup_Reset.instance;
        Assert.True(reset.m_UI_Popup_Reset.activeSelf);
        Assert.Equal("환생 시 시작 스테이지 : 4", reset.m_Reset_Stage.text);
        double soul = UserDataScript.instance.Soulstone;

        // The free rebirth pays 38 soul stones at stage 31 and resets every hero to level 1. The
        // wait covers the rebirth before the stage and saves are read.
        Press("UI_Popup_Reset _Go_Reset Free");
        Run("wait 3");
        Assert.Equal(soul + 38, UserDataScript.instance.Soulstone);
        Assert.Equal(4, UserDataScript.instance.m_Stage);
        Assert.Equal(1, UserDataJson.instance.userData.user_refresh_num);
        Assert.All(DogDataJson.instance.dogDataList, d => Assert.Equal(1, d.ch_level));
        Assert.False(reset.m_UI_Popup_Reset.activeSelf);
        Assert.Equal(1, QuestDataJson.instance.List_Quest_07_Reset_Count[0].quest_value);
    }

    [Fact]
    public void RebirthForRubiesOrAnAdPaysMoreSoulStones()
    {
        FirstStart();
        AtStage31();
        UserDataScript.instance.Update_Add_Gem(1000);
        double soul = UserDataScript.instance.Soulstone;
        Press("UI_Popup_Reset _Open_Popup_Reset");
        // The ruby rebirth costs 500 and pays 76, twice the free 38.
        Press("UI_Popup_Reset _Go_Reset Ruby");
        Run("wait 3");
        Assert.Equal(500, UserDataScript.instance.Gem);
        Assert.Equal(soul + 76, UserDataScript.instance.Soulstone);

        AtStage31();
        soul = UserDataScript.instance.Soulstone;
        Press("UI_Popup_Reset _Open_Popup_Reset");
        // The ad rebirth pays 57, one and a half times 38. With no treasure levels it starts from
        // stage 1, and it counts toward the ad-viewing quest.
        Press("UI_Popup_Reset _Go_Reset Ads");
        Run("wait 3");
        Assert.Equal(soul + 57, UserDataScript.instance.Soulstone);
        Assert.Equal(1, UserDataScript.instance.m_Stage);
        Assert.Equal(1, QuestDataJson.instance.List_Quest_09_View_Ads[0].quest_value);
    }

    [Fact]
    public void RebirthNeedsStage31AndEnoughRubies()
    {
        FirstStart();
        var reset = UI_Popup_Reset.instance;
        Press("UI_Popup_Reset _Open_Popup_Reset");
        // Below stage 31 the popup does not open, and a notice is shown instead.
        Assert.False(reset.m_UI_Popup_Reset.activeSelf);
        var notice = UI_Notice.instance.m_UI_Notice;
        Assert.Equal("30 스테이지 이후 가능합니다", notice.GetComponent<UI_Popup_Notice>().notice.text);
        Press("UI_Popup_Notice Close_Notice");
        Assert.False(notice.activeSelf);

        AtStage31();
        double soul = UserDataScript.instance.Soulstone;
        Press("UI_Popup_Reset _Open_Popup_Reset");
        // Zero rubies: the ruby rebirth is refused after the popup opens.
        Press("UI_Popup_Reset _Go_Reset Ruby");
        Run("wait 3");
        Assert.Equal("루비가 부족합니다", UI_Notice.instance.m_UI_Notice.GetComponent<UI_Popup_Notice>().notice.text);
        Assert.Equal(31, UserDataScript.instance.m_Stage);
        Assert.Equal(soul, UserDataScript.instance.Soulstone);
        // The stage, soul stones and phase are unchanged, so the refusal started no rebirth.
        Assert.NotEqual(DaengPhase.Reset, DaengDaengScript.instance.m_Phase);
    }
}
