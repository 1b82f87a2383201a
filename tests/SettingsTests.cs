/*
 * Exercises the settings popup and everything it opens. Tests press UI buttons by name, set player
 * data directly, and read both the live components and the saved account file. Nearly every test
 * starts from BootPastFirstSession: a restarted main scene with stories seen and both attendance
 * popups closed. The mailbox helpers work on the shown PostListData rows by list position: Rows
 * gives their order, and Claim opens the row a predicate picks and then runs the reward popup's
 * two steps. ToMain(restart: true) checks what survives a restart.
 */
using System;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>The settings popup and its sub-popups, the guide pages, the mailbox, coupons, the cloud
/// save and load, and the back key.</summary>
public class SettingsTests : HostedGameTest
{
    static void Press(string command) => Run("press " + command);

    /// <summary>A player past the first session: the main scene with the attendance popups closed.</summary>
    void BootPastFirstSession()
    {
        // The first boot is only for marking stories and tutorials seen. The restart then boots
        // the main scene as a returning player, and closing both attendance popups leaves nothing
        // over the main screen.
        ToMain();
        StoriesAndTutorialsSeen();
        ToMain(restart: true);
        Press("UI_Special_DailyCheck Close_Daily");
        Press("UI_DailyCheck Close_Daily");
    }

    static UserData User => UserDataJson.instance.userData;

    static double Gem => UserDataScript.instance.Gem;


    /// <summary>
    /// Matches a substring against every line logged so far, including lines from earlier in the
    /// test unless the log was cleared first.
    /// </summary>
    static bool Logged(string line) => Engine.Log.Any(l => l.Contains(line));

    /// <summary>The player's account as the server stand-in saved it, after the two other players its settings hold.</summary>
    JsonData Account() => JsonMapper.ToObject(File.ReadAllText(Path.Combine(data, "backend_server.json")))["accounts"][2];

    static void UseCoupon(string code)
    {
        // The code goes into the input field first, because the check button reads it from there.
        Press("InputField set_text " + code);
        Press("UI_Config_Coupon _Check_Coupon");
    }

    /// <summary>The shown rows of the mailbox, in list order.</summary>
    static PostListData[] Rows() => Engine.Live<PostListData>().Where(r => r.gameObject.activeInHierarchy).ToArray();

    static void Claim(Func<PostListData, bool> row)
    {
        int at = Array.FindIndex(Rows(), r => row(r));
        // The assert comes before the press, so a missing row fails here instead of pressing row
        // -1.
        Assert.True(at >= 0);
        Press("PostListData#" + at + " Open_Post_Info");
        // The reward is paid only after both steps, Get_Post_Reward and then
        // Get_Post_Reward_Complete.
        Press("UI_Popup_Post_Info Get_Post_Reward");
        Press("UI_Popup_Post_Info Get_Post_Reward_Complete");
    }

    // ---- the settings popup ----

    [Fact]
    public void TheSoundAndPushTogglesAreSavedAndApplied()
    {
        BootPastFirstSession();
        Press("UI_Popup_Config Open_Main_Config");
        var config = UI_Popup_Config.instance;
        // A fresh player starts with both sound and push on.
        Assert.Equal("사운드 ON", config.Sound_Text.text);
        Assert.Equal("알림ON", config.Push_Text.text);
        Press("UI_Popup_Config Config_Sound");
        Press("UI_Popup_Config _Check_Push");
        // One press of each turns them off. Sound is saved as 1 and the background music is muted;
        // Push is saved as 1 and the account has no device token.
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(MainSoundManager.instance.m_BGM.mute);
        Assert.Equal(1, PlayerPrefs.GetInt("Push"));
        Assert.Null(Account()["deviceToken"]);

        ToMain(restart: true);
        // After the restart, both settings are applied again from the saved prefs: the music is
        // still muted and both texts show off.
        Assert.True(MainSoundManager.instance.m_BGM.mute);
        Assert.Equal("사운드 OFF", UI_Popup_Config.instance.Sound_Text.text);
        Assert.Equal("알림OFF", UI_Popup_Config.instance.Push_Text.text);
        Press("UI_Popup_Config Config_Sound");
        Press("UI_Popup_Config _Check_Push");
        // Pressing again turns both back on: effects are unmuted and a device token is now saved
        // on the account.
        Assert.False(MainSoundManager.instance.m_Effect.mute);
        Assert.Equal("알림ON", UI_Popup_Config.instance.Push_Text.text);
        Assert.NotNull(Account()["deviceToken"]);
    }

    [Fact]
    public void TheLinksOpenTheirPagesAndTheFacebookLikePaysOnce()
    {
        BootPastFirstSession();
        Press("UI_Popup_Config Open_Main_Config");
        double gem = Gem;
        Press("UI_Popup_Config Config_Facebook");
        Press("UI_Popup_Config Config_Facebook");
        Press("UI_Popup_Config Config_Review");
        // The like link opens twice, but the 500 gem reward is paid only once. The flag becomes 1
        // and the first like button is hidden. The review button opens the store page once.
        Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("OpenURL: http://www.facebook.com/")));
        Assert.Single(Engine.Log, l => l.StartsWith("OpenURL: https://play.google.com/store/apps/details?id="));
        Assert.Equal(gem + 500, Gem);
        Assert.Equal(1, User.user_get_facebook);
        Assert.False(UI_Popup_Config.instance.config_facebook[0].gameObject.activeSelf);
    }

    [Fact]
    public void RankingReportsTheThreeRecordsAndAchievementsNeedTheSignIn()
    {
        BootPastFirstSession();
        // The three records are set before the popup opens. Ranking reports them in this order:
        // top floor, torch tower, cat dungeon.
        User.user_best_stage = 12;
        User.user_lv_challenge_tower = 3;
        User.user_max_cat_dungeon = 5;
        Press("UI_Popup_Config Open_Main_Config");
        Assert.Equal("ID : Player(local_player)", UI_Popup_Config.instance.user_id.text);
        Press("UI_Popup_Config Config_Ranking");
        Assert.Contains("[PlayGames] leaderboard UI: LEADERBOARD_ID_TOP_FLOOR=12, LEADERBOARD_ID_TORCH_TOWER=3, LEADERBOARD_ID_CAT_DUNGEON=5", Engine.Log);
        Press("UI_Popup_Config _Acheivement");
        Assert.True(Logged("[PlayGames] achievements UI"));

        // Signed out, the achievements button does nothing.
        Engine.Log.Clear();
        GPGSManager.instance.Logout();
        Press("UI_Popup_Config _Acheivement");
        Assert.False(Logged("[PlayGames] achievements UI"));
    }

    [Fact]
    public void MyInfoShowsTheLifetimeCountersAndThePlayTime()
    {
        BootPastFirstSession();
        // Value slots 3 to 5 show refreshes, best stage and stages played; slots 9 to 11 show
        // tower, cat dungeon and daily counts; slot 12 shows play time.
        User.user_refresh_num = 2;
        User.user_best_stage = 35;
        User.user_count_stage = 120;
        User.user_lv_challenge_tower = 4;
        User.user_max_cat_dungeon = 6;
        User.user_count_daily = 9;
        // 3725 seconds is 3600 + 120 + 5, which shows as one hour, two minutes and five seconds.
        UserDataScript.instance.PlayTime = 3725;
        Press("UI_Popup_Config Open_Main_Config");
        Press("UI_Popup_Config Config_MyInfo");
        var info = UI_Popup_Config.instance.m_MyInfo.GetComponent<UI_Config_MyInfo>();
        Assert.True(info.gameObject.activeSelf);
        Assert.Equal(new[] { "2", "35", "120" }, info.value.Skip(3).Take(3).Select(v => v.text));
        Assert.Equal(new[] { "4", "6", "9" }, info.value.Skip(9).Take(3).Select(v => v.text));
        Assert.Equal("1시간2분5초", info.value[12].text);

        // Leading zero units are left out.
        Press("UI_Config_MyInfo Close_MyInfo");
        // 125 seconds shows only minutes and seconds, and 5 seconds shows only seconds.
        UserDataScript.instance.PlayTime = 125;
        Press("UI_Popup_Config Config_MyInfo");
        Assert.Equal("2분5초", info.value[12].text);
        Press("UI_Config_MyInfo Close_MyInfo");
        UserDataScript.instance.PlayTime = 5;
        Press("UI_Popup_Config Config_MyInfo");
        Assert.Equal("5초", info.value[12].text);
    }

    [Fact]
    public void TheCreditsCloseBackToTheSettings()
    {
        BootPastFirstSession();
        Press("UI_Popup_Config Open_Main_Config");
        Press("UI_Popup_Config Config_Credit");
        var credit = UI_Popup_Config.instance.m_config_credit;
        Assert.True(credit.activeSelf);
        Press("UI_Popup_Credit Close_Credit");
        // Closing the credits hides them and leaves the settings main view open.
        Assert.False(credit.activeSelf);
        Assert.True(UI_Popup_Config.instance.m_UI_Config.activeSelf);
    }

    // ---- guide pages ----

    [Fact]
    public void TheGuideListOpensEachPageWithItsTexts()
    {
        BootPastFirstSession();
        Press("UI_Popup_Config Open_Main_Config");
        Press("UI_Popup_Config _Open_Guide");
        var rows = Engine.Live<Config_GuideData>().Where(r => r.gameObject.activeInHierarchy).ToList();
        // Seven rows are shown, and row 3's title names the fourth guide.
        Assert.Equal(7, rows.Count);
        Assert.Equal("가이드 4 - 환생", rows[3].title.text);
        var g = GuideTextJson.instance;
        var texts = new[] { g.Guide_Text_01, g.Guide_Text_02, g.Guide_Text_03, g.Guide_Text_04, g.Guide_Text_05, g.Guide_Text_06, g.Guide_Text_07 };
        for (int i = 0; i < 7; i++)
        {
            Press("Config_GuideData#" + i + " Open_Popup_Guide");
            var page = UI_Popup_GuideTap.instance.m_guidetap[i].GetComponent<Popup_GuideData>();
            Assert.True(page.gameObject.activeSelf);
            // Each page shows the first content.Count texts of its guide's array, so a page may
            // hold fewer texts than the array has.
            Assert.Equal(texts[i].Take(page.content.Count), page.content.Select(c => c.text));
            Press("Popup_GuideData Close_GuideTap");
            Assert.False(page.gameObject.activeSelf);
        }

        // The list is built once: reopened, it still has its seven rows.
        Press("UI_Popup_Guide Close_Guide");
        Press("UI_Popup_Config _Open_Guide");
        // If the list were built a second time, this count would be larger than seven.
        Assert.Equal(7, Engine.Live<Config_GuideData>().Count(r => r.gameObject.activeInHierarchy));
    }

    // ---- mailbox ----

    [Fact]
    public void TheMailboxListsTheServerPostsThenThisDevicesPosts()
    {
        BootPastFirstSession();
        // The new-post badge already shows at boot, before the mailbox is opened.
        Assert.True(TheBackend_Post.instance.new_icon.activeSelf);
        Press("UI_Popup_Config Open_Main_Config");
        Press("UI_Popup_Config Config_Coupon");
        // The coupon is used before the mailbox opens, so its device post joins the list.
        UseCoupon("a68557fe519db790");
        Press("TheBackend_Post Open_Post");
        Assert.Equal(new[] { "오픈 기념 선물", "점검 보상", "특별 코스튬 선물", "쿠폰 보상" }, Rows().Select(r => r.title.text));
        // The server posts come first with indexes 0, 1 and 2, followed by the device's coupon
        // post with index 100.
        Assert.Equal(new[] { 0, 1, 2, 100 }, Rows().Select(r => r.index));

        Press("PostListData#0 Open_Post_Info");
        var info = UI_Popup_Post_Info.instance;
        Assert.Equal("게임 오픈을 축하합니다! 작은 선물을 드려요.", info.t_content.text);
        // The first post's info shows five active reward slots.
        Assert.Equal(5, info.m_rewards.Count(r => r.activeSelf));

        // Offline the server's posts cannot be fetched; this device's post still shows.
        Press("UI_Popup_Post_Info Close_Popup");
        Press("TheBackend_Post Close_Post");
        Run("net off");
        Press("TheBackend_Post Open_Post");
        Assert.Equal(new[] { "쿠폰 보상" }, Rows().Select(r => r.title.text));
    }

    [Fact]
    public void ClaimingOnePostPaysItAndTakesItOffTheList()
    {
        BootPastFirstSession();
        Press("TheBackend_Post Open_Post");
        // Balances are taken before claiming the index 0 post, which pays 100 gems, 50000 gold and
        // 10 soulstones.
        double gem = Gem, gold = UserDataScript.instance.Gold, soul = UserDataScript.instance.Soulstone;
        Claim(r => r.index == 0);
        Assert.Equal(gem + 100, Gem);
        Assert.Equal(gold + 50000, UserDataScript.instance.Gold);
        Assert.Equal(soul + 10, UserDataScript.instance.Soulstone);
        // The claimed row is gone, and the other two server rows keep their order.
        Assert.Equal(new[] { "점검 보상", "특별 코스튬 선물" }, Rows().Select(r => r.title.text));

        // The costume post gives the dark element costume to the four dogs and the three buffs.
        Claim(r => r.title.text == "특별 코스튬 선물");
        // Slot 9 of each dog's costume list is owned afterwards. Each buff time lies between 1790
        // and 1800 seconds.
        Assert.Equal(1, CostumeDataJson.instance.Costume_01_Daeng_List[9].costume_get);
        Assert.Equal(1, CostumeDataJson.instance.Costume_04_Schnauzer_List[9].costume_get);
        Assert.All(BuffSystem.instance.Buffs_Time, t => Assert.InRange(t, 1790, 1800));
        Assert.Equal(new[] { "점검 보상" }, Rows().Select(r => r.title.text));

        ToMain(restart: true);
        Press("TheBackend_Post Open_Post");
        // After a restart, the claimed posts are still gone from the list.
        Assert.Equal(new[] { "점검 보상" }, Rows().Select(r => r.title.text));
    }

    [Fact]
    public void ACouponPostIsClaimedAloneFromThisDevicesList()
    {
        // Its row keeps the template index 100, below the 1000 of the other device posts.
        BootPastFirstSession();
        Press("UI_Popup_Config Open_Main_Config");
        Press("UI_Popup_Config Config_Coupon");
        UseCoupon("a54c30665b9c91a3");
        Press("TheBackend_Post Open_Post");
        double gem = Gem;
        int keys = UserDataScript.instance.Goldkey;
        // The coupon's post carries index 110. Claiming it pays 500 gems and 5 gold keys, empties
        // the device's post list and leaves three server rows.
        Claim(r => r.index == 110);
        Assert.Equal(gem + 500, Gem);
        Assert.Equal(keys + 5, UserDataScript.instance.Goldkey);
        Assert.Empty(UserPostDataJson.instance.List_User_Post);
        Assert.Equal(3, Rows().Length);
    }

    [Fact]
    public void ClaimAllTakesEveryPostButCostumesAndBuffsAndTheBadgeFollows()
    {
        BootPastFirstSession();
        Press("UI_Popup_Config Open_Main_Config");
        Press("UI_Popup_Config Config_Coupon");
        UseCoupon("a68557fe519db790");
        // Confirming day 1 of the special attendance adds a buff post to the mailbox, next to the
        // coupon post and the server posts.
        Press("UI_Event_Special_DailyCheck Initialize_Popup_DailyCheck 1");
        Press("SpecialDailyData#0 SpecialDaily_Confirm");
        Press("UI_Special_DailyCheck Close_Daily");
        Press("TheBackend_Post Open_Post");
        double gem = Gem, bone = UserDataScript.instance.GoldBone;
        Press("TheBackend_Post Get_All_Post");
        Press("TheBackend_Post Get_All_Post_Complete");
        var post = TheBackend_Post.instance;
        // The claim-all summary shows five values. The gem total of 450 and 1000 gold bones are
        // paid at the complete step.
        Assert.Equal(new[] { "450", "50.0A", "1.0A", "5", "30" }, post.m_Popup_Post_All_Value.Select(v => v.text));
        Assert.Equal(gem + 450, Gem);
        Assert.Equal(bone + 1000, UserDataScript.instance.GoldBone);
        Press("TheBackend_Post Get_All_Post_Finished");
        // The costume post and the special attendance's buff post stay.
        Assert.Equal(new[] { "특별 코스튬 선물", "스페셜 출석 1일차" }, Rows().Select(r => r.title.text));
        // Because two posts stay unclaimed, the badge stays on.
        Assert.True(post.new_icon.activeSelf);

        Claim(r => r.index == 0);
        Claim(r => r.index == 1010);
        // The badge goes off only once the last two posts are claimed one by one, and it stays off
        // after a restart.
        Assert.False(post.new_icon.activeSelf);
        ToMain(restart: true);
        Assert.False(TheBackend_Post.instance.new_icon.activeSelf);
    }

    // ---- coupons ----

    [Fact]
    public void AServerCouponSendsItsPostOnce()
    {
        BootPastFirstSession();
        Press("UI_Popup_Config Open_Main_Config");
        Press("UI_Popup_Config Config_Coupon");
        UseCoupon("a54c30665b9c91a3");
        Assert.Equal("쿠폰을 사용했습니다\n쿠폰 보상은 우편함으로 보내집니다", Notice());
        // The first use sends exactly one device post, with index 110, 500 rubies and 5 gold keys.
        var sent = Assert.Single(UserPostDataJson.instance.List_User_Post);
        Assert.Equal((110, 500, 5), (sent.index, sent.post_ruby, sent.post_goldkey));
        Press("UI_Popup_Notice Close_Notice");
        Assert.False(UI_Notice.instance.m_UI_Notice.activeSelf);

        UseCoupon("a54c30665b9c91a3");
        // Using the same code again shows a different notice and adds no second post.
        Assert.Equal("쿠폰 보상은 한번만 받을 수 있습니다", Notice());
        Assert.Single(UserPostDataJson.instance.List_User_Post);
    }

    [Fact]
    public void ACodeTheServerDoesNotKnowGoesOnToYtop()
    {
        BootPastFirstSession();
        Press("UI_Popup_Config Open_Main_Config");
        Press("UI_Popup_Config Config_Coupon");
        UseCoupon("YTOP10WELCOME");
        Assert.Equal("쿠폰을 사용했습니다\n쿠폰 보상은 우편함으로 보내집니다", Notice());
        // A code the server does not know is checked next against the local codes; the first use
        // sends one post with index 100.
        Assert.Equal(100, Assert.Single(UserPostDataJson.instance.List_User_Post).index);

        UseCoupon("YTOP10WELCOME");
        // A reused code, an expired code and an unknown code each get their own notice, and none
        // of them adds a post.
        Assert.Equal("이미 사용한 쿠폰입니다", Notice());
        UseCoupon("YTOP10SPRING");
        Assert.Equal("사용 기간이 만료된 쿠폰입니다", Notice());
        UseCoupon("NOSUCHCODE");
        Assert.Equal("존재하지 않는 쿠폰 번호입니다", Notice());
        Assert.Single(UserPostDataJson.instance.List_User_Post);
    }

    // ---- cloud save and load ----

    [Fact]
    public void ACloudLoadBringsBackTheSavedProgressAfterTheRestart()
    {
        BootPastFirstSession();
        double gem = Gem;
        // 777 gems and dog 1 at level 7 are the state that gets saved.
        UserDataScript.instance.Update_Add_Gem(777);
        DogDataJson.instance.dogDataList[1].ch_level = 7;
        Press("UI_Popup_Config Open_Main_Config");
        Press("UI_Popup_Config Config_Save");
        Press("UI_Popup_Cloud_Save Cloud_Save");
        // Time is paused while the save runs. After the short wait, the save has finished and time
        // runs again.
        Assert.Equal(0f, Time.timeScale);
        Run("wait 0.1");
        Assert.Equal("데이터 저장이 완료되었습니다", UI_Popup_Cloud_Save.instance.Cloud_Save_Text.text);
        Assert.Equal(1f, Time.timeScale);
        Press("UI_Popup_Cloud_Save Close_CloudSave");

        UserDataScript.instance.Update_Add_Gem(1000);
        // Changes made after the save are written locally as well, so the load must override the
        // local dog file.
        DogDataJson.instance.dogDataList[1].ch_level = 20;
        DogDataJson.instance.SaveDogJson();
        Press("UI_Popup_Config Config_Load");
        Press("UI_Popup_Cloud_Load Cloud_Load");
        var load = UI_Popup_Cloud_Load.instance;
        Assert.Equal("데이터를 성공적으로 불러왔습니다\n게임을 다시 시작합니다", load.Cloud_Load_Text.text);
        // Only the restart leads on: the close button and the back key do nothing.
        Press("UI_Popup_Cloud_Load Close_CloudLoad");
        Run("key Escape");
        Assert.True(load.gameObject.activeSelf);

        Press("UI_Popup_Cloud_Load Cloud_Load_Restart");
        // The restart leads to the title scene. Going to main and waiting brings back the cloud
        // values: the 777 gems and level 7, not the later changes.
        Run("wait 10");
        Press("TitleSceneScript _Go_Main");
        Run("wait 4");
        Assert.Equal(Scenes.MainSceneName, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(gem + 777, Gem);
        Assert.Equal(7, DogDataJson.instance.dogDataList[1].ch_level);
    }

    [Fact]
    public void LoadingWithNoCloudSaveSaysSoAndTheGameGoesOn()
    {
        BootPastFirstSession();
        double gem = Gem;
        Press("UI_Popup_Config Open_Main_Config");
        Press("UI_Popup_Config Config_Load");
        Press("UI_Popup_Cloud_Load Cloud_Load");
        var load = UI_Popup_Cloud_Load.instance;
        Assert.Equal("저장된 데이터가 없습니다", load.Cloud_Load_Text.text);
        // With no cloud save, button 2 is shown and time is not paused. The back key then closes
        // the popup, and the gems are unchanged.
        Assert.True(load.Cloud_Load_Button[2].activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Run("key Escape");
        Assert.False(load.gameObject.activeSelf);
        Assert.Equal(gem, Gem);
    }

    // ---- back key ----

    [Fact]
    public void TheBackKeyClosesTheNewestPopupThenAsksToExit()
    {
        BootPastFirstSession();
        Press("UI_Popup_Config Open_Main_Config");
        Press("UI_Popup_Config Config_MyInfo");
        var config = UI_Popup_Config.instance;
        // The back key closes the newest popup first: MyInfo, and then the settings.
        Run("key Escape");
        Assert.False(config.m_MyInfo.activeSelf);
        Assert.True(config.m_UI_Config.activeSelf);
        Run("key Escape");
        Assert.False(config.m_UI_Config.activeSelf);

        // With no popup open, the back key shows the exit popup, and a second press hides it.
        Run("key Escape");
        var exit = ExitManager.instance.m_Popup_Exit;
        Assert.True(exit.activeSelf);
        Run("key Escape");
        Assert.False(exit.activeSelf);
        Run("key Escape");
        // The back key alone never requests quitting; the exit popup's GameExit button does.
        Assert.False(Engine.QuitRequested);
        Press("UI_Popup_Exit GameExit");
        Assert.True(Engine.QuitRequested);
    }
}
