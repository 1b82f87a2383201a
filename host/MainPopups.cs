using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
    /// <summary>Quests, settings, mail, attendance, story and cut-toons, tutorials, notices, rebirth.
    /// Each script sits on an active object of the canvas; its popup is an inactive child, and the
    /// popups it makes on first use are prefabs.</summary>
    static void MainPopups(Transform canvas, GameManager gm)
    {
        Quests(canvas);
        Config(canvas);
        Cutoons(canvas);
        Tutorials(canvas);
        Attendance(canvas);
        Rebirth(canvas, gm);
        Mailbox(canvas);
        var notice = Add<UI_Notice>("UI_Notice", canvas);
        notice.prefab_Popup_Notice = PrefabOf<UI_Popup_Notice>("prefab_Popup_Notice", "알림").gameObject;
    }

    // ---- helpers ----

    /// <summary>A popup panel (inactive until opened) with its title.</summary>
    static GameObject Popup(string name, Transform parent, string title)
    {
        var popup = Make(name, parent, typeof(Image));
        Label("Title", popup.transform, title);
        popup.SetActive(false);
        return popup;
    }

    /// <summary>A prefab whose root carries script T, titled, its empty fields filled inside it.</summary>
    static T PrefabOf<T>(string name, string title = null, Action<T> setup = null) where T : Component
    {
        var script = Prefab(name, typeof(T), typeof(Image)).GetComponent<T>();
        if (title != null)
        {
            Label("Title", script.transform, title);
        }
        setup?.Invoke(script);
        return Fill(script);
    }

    /// <summary>Fill, with the blank objects put inside the popup that shows them.</summary>
    static T FillUnder<T>(T script, Transform under, params string[] except) where T : Component
    {
        var before = script.transform.Cast<Transform>().ToList();
        Fill(script, except);
        foreach (var t in script.transform.Cast<Transform>().Where(t => !before.Contains(t)))
        {
            t.SetParent(under, false);
        }
        return script;
    }

    static List<GameObject> Nulls(int n) => Enumerable.Repeat<GameObject>(null, n).ToList();

    /// <summary>n pages under a root, each with a text line; only the first is shown.</summary>
    static (List<GameObject> pages, List<Text> texts) Pages(Transform root, int n, Func<int, string> text)
    {
        var pages = Many("Page", n, root, typeof(Image)).ToList();
        var texts = pages.Select((p, i) => Label("Text", p.transform, text(i))).ToList();
        pages.Skip(1).ToList().ForEach(p => p.SetActive(false));
        return (pages, texts);
    }

    // ---- quests ----

    static void Quests(Transform canvas)
    {
        var quest = Add<UI_Popup_Quest>("UI_Popup_Quest", canvas);
        quest.m_UI_Quest = Popup("m_UI_Quest", quest.transform, "퀘스트");
        quest.m_Quest_Panel = Make("m_Quest_Panel", quest.m_UI_Quest.transform).transform;
        quest.m_List_Quest = new List<GameObject>();
        quest.quest_icons = Assets<Sprite>("quest_icons", 2);
        // A row of the list: the reward button turns on when the gauge is full; the complete mark
        // replaces it once the last tier is claimed.
        quest.m_Quest = PrefabOf<QuestListData>("m_Quest", null,
            row => row.quest_reward_Sprite = Assets<Sprite>("quest_reward_Sprite", 2)).gameObject;
        quest.m_Quest.GetComponent<QuestListData>().quest_complete_Button.SetActive(false);
        Fill(quest);
        quest.quest_notice.SetActive(false);

        // The repeat quest: a panel that slides in from the left side of the screen.
        var repeat = Add<UI_RepeatQueset>("UI_RepeatQueset", canvas);
        repeat.m_UI_Repaet_Quest = Make("m_UI_Repaet_Quest", repeat.transform, typeof(Image));
        repeat.m_UI_Repaet_Quest.transform.localPosition = new Vector3(-520, 0, 0);
        repeat.m_Button_Repeat_Quest_Sprites = Assets<Sprite>("m_Button_Repeat_Quest_Sprites", 2);
        FillUnder(repeat, repeat.m_UI_Repaet_Quest.transform);
        Label("Title", repeat.m_UI_Repaet_Quest.transform, "반복 퀘스트");
    }

    // ---- settings and its sub-popups ----

    static void Config(Transform canvas)
    {
        var config = Add<UI_Popup_Config>("UI_Popup_Config", canvas);
        config.gameObject.AddComponent<UI_Popup_Close>();
        config.m_UI_Config = Popup("m_UI_Config", config.transform, "환경 설정");
        var panel = config.m_UI_Config.transform;
        config.config_facebook = new[] { Label("config_facebook_0", panel, "페이스북 좋아요 (루비 500)"), Label("config_facebook_1", panel, "페이스북") };
        config.Sound_Sprite = Assets<Sprite>("Sound_Sprite", 2);
        config.Push_Sprite = Assets<Sprite>("Push_Sprite", 2);

        config.prefab_MyInfo = PrefabOf<UI_Config_MyInfo>("prefab_MyInfo", "내 정보", info =>
        {
            info.m_Config_MyInfo = info.gameObject;
            info.value = Parts<Text>("value", 13, info.transform);
        }).gameObject;
        config.prefab_config_Coupon = PrefabOf<UI_Config_Coupon>("prefab_config_Coupon", "쿠폰 입력",
            c => c.m_UI_Coupon = c.gameObject).gameObject;
        config.prefab_config_Story = PrefabOf<UI_Popup_StoryBook>("prefab_config_Story", "스토리 북", story =>
        {
            story.m_Popup_Story = story.gameObject;
            story.List_Story = new List<GameObject>();
            story.storybook_icon = Assets<Sprite>("storybook_icon", 11);
            // A row is a button that replays its cut-toon; locked rows show the hint (content).
            story.prefab_Storybook = PrefabOf<StoryBookData>("prefab_Storybook", null,
                row => row.gameObject.AddComponent<Button>()).gameObject;
        }).gameObject;
        config.prefab_config_guide = PrefabOf<UI_Popup_Guide>("prefab_config_guide", "가이드", guide =>
        {
            guide.m_Popup_Guide = guide.gameObject;
            guide.prefab_guide = PrefabOf<Config_GuideData>("prefab_guide", null, g => g.gameObject.AddComponent<Button>()).gameObject;
        }).gameObject;
        config.prefab_config_cloud_save = PrefabOf<UI_Popup_Cloud_Save>("prefab_config_cloud_save", "클라우드 저장", save =>
        {
            save.m_Popup_Cloud_Save = save.gameObject;
            save.Cloud_Save_Button = Buttons(save.transform, "저장", "확인");
        }).gameObject;
        config.prefab_config_cloud_load = PrefabOf<UI_Popup_Cloud_Load>("prefab_config_cloud_load", "클라우드 불러오기", load =>
        {
            load.m_Popup_Cloud_Load = load.gameObject;
            load.Cloud_Load_Button = Buttons(load.transform, "불러오기", "다시 시작", "확인");
        }).gameObject;
        config.prefab_config_credit = PrefabOf<UI_Popup_Credit>("prefab_config_credit", "만든 사람들",
            c => c.m_Popup_Credit = c.gameObject).gameObject;

        FillUnder(config, panel, nameof(config.m_MyInfo), nameof(config.m_config_Coupon), nameof(config.m_config_Story),
            nameof(config.m_config_guide), nameof(config.m_config_cloud_save), nameof(config.m_config_cloud_load), nameof(config.m_config_credit));
    }

    /// <summary>Buttons of a popup, named after their labels' order (Cloud_*_Button[i]).</summary>
    static GameObject[] Buttons(Transform parent, params string[] labels) =>
        labels.Select((l, i) => CaptionButton("Button_" + i, parent, l)).ToArray();

    // ---- story cut-toons, tutorials, guide pages ----

    // Pages of each cut-toon (0 prologue, 1-3 new friends, 4-8 journeys, 9 tower, 10 thief cat).
    static readonly int[] CutoonPages = { 4, 3, 3, 3, 2, 2, 2, 2, 2, 3, 3 };
    // Pages of each tutorial, as many as its lines in TutorialDataJson.
    static readonly int[] TutorialPages = { 5, 4, 4, 3, 3, 3, 3 };

    static void Cutoons(Transform canvas)
    {
        var cutoon = Add<UI_Cutoon>("UI_Cutoon", canvas);
        cutoon.m_Cutoons = Nulls(CutoonPages.Length);
        cutoon.prefab_Cutoons = CutoonPages.Select((n, i) => PrefabOf<UI_CutoonPage>("prefab_Cutoons_" + i, null, page =>
        {
            page.m_Ui_Cutoon = page.gameObject;
            page.m_Cutoons = Pages(page.transform, n, p => "컷툰 " + (i + 1) + " - " + (p + 1) + "쪽").pages.ToArray();
        }).gameObject).ToList();
    }

    static void Tutorials(Transform canvas)
    {
        var tutorial = Add<UI_Tutorial>("UI_Tutorial", canvas);
        tutorial.prefab_tutorial = TutorialPages.Select((n, i) => PrefabOf<UI_Popup_Tutorial>("prefab_tutorial_" + i, "튜토리얼", t =>
        {
            (t.Tutorial_Content, t.content) = Pages(t.transform, n, p => "");
        }).gameObject).ToList();

        // The guide pages (5 lines each in GuideTextJson), opened by tutorials and the guide list.
        var tap = Add<UI_Popup_GuideTap>("UI_Popup_GuideTap", canvas);
        tap.prefab_guidetap = Enumerable.Range(0, 7).Select(i => PrefabOf<Popup_GuideData>("prefab_guidetap_" + i, "가이드 " + (i + 1), g =>
        {
            g.scroll = Make("scroll", g.transform);
            g.content = Parts<Text>("content", 5, g.scroll.transform).ToList();
        }).gameObject).ToList();
    }

    // ---- attendance ----

    static void Attendance(Transform canvas)
    {
        var daily = Add<UI_Config_DailyCheck>("UI_Config_DailyCheck", canvas);
        daily.prefab_DailyCheck = PrefabOf<UI_DailyCheck>("prefab_DailyCheck", "출석 체크", d =>
        {
            d.List_Daily = new List<GameObject>();
            d.daily_icons = Assets<Sprite>("daily_icons", 4);
            // A cell: the day, the amount, the reward icon and the claimed stamp (hidden).
            d.prefab_Daily = PrefabOf<DailyData>("prefab_Daily", null, cell => cell.gameObject.AddComponent<Button>()).gameObject;
            d.prefab_Daily.GetComponent<DailyData>().daily_confirm.SetActive(false);
            d.daily_effect = Make("daily_effect", d.transform, typeof(Image));
            d.daily_effect.SetActive(false);
        }).gameObject;

        var special = Add<UI_Event_Special_DailyCheck>("UI_Event_Special_DailyCheck", canvas);
        special.m_Icon_Special_DailyCheck = Make("m_Icon_Special_DailyCheck", special.transform, typeof(Image), typeof(Button));
        special.prefab_Special_DailyCheck = PrefabOf<UI_Special_DailyCheck>("prefab_Special_DailyCheck", "7일 스페셜 출석", d =>
        {
            d.List_sDaily = new List<GameObject>();
            d.sdaily_icons = Assets<Sprite>("sdaily_icons", 4);
            d.sdaily_backs = Assets<Sprite>("sdaily_backs", 2);
            d.prefab_sDaily = PrefabOf<SpecialDailyData>("prefab_sDaily", null, cell => cell.gameObject.AddComponent<Button>()).gameObject;
            d.prefab_sDaily.GetComponent<SpecialDailyData>().sdaily_confirm.SetActive(false);
            d.sdaily_effect = Make("sdaily_effect", d.transform, typeof(Image));
            d.sdaily_effect.SetActive(false);
        }).gameObject;
    }

    // ---- rebirth ----

    static void Rebirth(Transform canvas, GameManager gm)
    {
        var reset = Add<UI_Popup_Reset>("UI_Popup_Reset", canvas);
        reset.m_UI_Popup_Reset = Popup("m_UI_Popup_Reset", reset.transform, "환생");
        // The effect plays over the screen while the rebirth runs (1.7 s), then hides.
        reset.m_Reset_Effect = Make("m_Reset_Effect", reset.transform, typeof(Animator), typeof(Image));
        reset.m_Reset_Effect.SetActive(false);
        FillUnder(reset, reset.m_UI_Popup_Reset.transform);
        gm.m_UI_Popup_Reset = reset.m_UI_Popup_Reset;
    }

    // ---- mailbox ----

    static void Mailbox(Transform canvas)
    {
        var post = Add<TheBackend_Post>("TheBackend_Post", canvas);
        post.new_icon = Make("new_icon", post.transform, typeof(Image));
        post.new_icon.SetActive(false);
        post.m_Popup_Post = Popup("m_Popup_Post", post.transform, "우편함");
        post.m_post_panel = Make("m_post_panel", post.m_Popup_Post.transform).transform;
        // A row of the list (50 are pooled in Start): its title and date; tapping opens the post.
        post.m_post = PrefabOf<PostListData>("m_post", null, row => row.gameObject.AddComponent<Button>()).gameObject;
        post.m_Popup_Post_All = Popup("m_Popup_Post_All", post.transform, "우편을 모두 받으시겠습니까?");
        post.m_Popup_Post_All_Reward = Popup("m_Popup_Post_All_Reward", post.transform, "우편을 모두 받았습니다");
        post.m_Popup_Post_All_Reward_Panel = Make("m_Popup_Post_All_Reward_Panel", post.m_Popup_Post_All_Reward.transform);
        // Ruby, gold, gold bone, gold key, soul stone.
        var columns = Parts<PostRewardData>("m_Popup_Post_All_Reward_Column", 5, post.m_Popup_Post_All_Reward_Panel.transform);
        columns.ToList().ForEach(c => Fill(c));
        post.m_Popup_Post_All_Reward_Column = columns.Select(c => c.gameObject).ToArray();
        post.m_Popup_Post_All_Value = columns.Select(c => c.t_reward_value).ToArray();

        var info = Add<UI_Popup_Post_Info>("UI_Popup_Post_Info", canvas);
        info.m_Popup_Post_info = Popup("m_Popup_Post_info", info.transform, "우편");
        info.m_Popup_Post_Get_reward = Popup("m_Popup_Post_Get_reward", info.transform, "보상을 받았습니다");
        info.m_Popup_Post_Get_reward_panel = Make("m_Popup_Post_Get_reward_panel", info.m_Popup_Post_info.transform);
        info.s_reward_icon = Assets<Sprite>("s_reward_icon", 7);
        // Ruby, gold, soul stone, gold bone, gold key, costume, buff.
        info.m_rewards = Parts<PostRewardData>("m_rewards", 7, info.m_Popup_Post_Get_reward_panel.transform)
            .Select(r => Fill(r).gameObject).ToList();
        FillUnder(info, info.m_Popup_Post_info.transform);
    }
}
