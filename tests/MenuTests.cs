/*
 * Drives the main scene's menus through scripted commands and checks the resulting saves, balances
 * and UI state. Every test starts from BootToMain, which reaches the main scene with the tutorials
 * and stories already marked seen, so that no popup covers the menus. Balances are given or taken
 * through the user singleton before each scenario, so the amounts in the assertions are exact.
 * Open helpers wait about half a second so that each panel's setup has run before rows are read.
 * Time-based rules (ad cooldowns, daily resets, key timers) are moved forward with
 * BackendUtils.TestClockOffset, which offsets the server clock the game reads.
 */
using System;
using System.Linq;
using BackEnd;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The main scene's menus: heroes, hero info, costumes, treasures, shop and challenge.</summary>
public class MenuTests : HostedGameTest
{
    /// <summary>
    /// Shorthands for the singletons most tests read. Each is a property, so it returns whatever
    /// instance exists after a restart.
    /// </summary>
    static UserDataScript User => UserDataScript.instance;
    static UI_ShopList Shop => UI_ShopList.instance;
    static UI_CostumeList Costumes => UI_CostumeList.instance;

    /// <summary>Title (agreeing on a first start), Continue, then the prologue's end; the tutorials and
    /// stories count as seen (their tables, then their saves), as for a player past the first session.</summary>
    void BootToMain(bool restart = false)
    {
        // With restart set, the prologue cut-toon is not pressed to its end below; every restart
        // in this file comes after a first boot that has already ended it.
        ToMain(restart);
        if (!restart)
        {
            Run("press UI_CutoonPage _EndPage");
        }
        // Called on restarts as well, so tutorials and stories stay marked seen in the reloaded
        // saves before any menu is opened.
        StoriesAndTutorialsSeen();
    }

    /// <summary>The rebirth count the challenge menu asks for (the table value, then its save).</summary>
    void Reborn()
    {
        // A rebirth count of 1 is enough to pass the challenge menu's gate. SaveUserJson follows
        // so that the saved copy matches the in-memory value.
        UserDataJson.instance.userData.user_refresh_num = 1;
        UserDataJson.instance.SaveUserJson();
    }

    /// <summary>
    /// Closes the notice popup. Tests call it before the next press so that a later Notice() reads
    /// a fresh message.
    /// </summary>
    static void CloseNotice() => Run("press UI_Popup_Notice Close_Notice");

    /// <summary>
    /// Reads the server's UTC time from the "utcTime" field of the backend's JSON reply. The
    /// key-timer tests build their saved timestamps from it, so they are measured on the same clock
    /// the game uses.
    /// </summary>
    static DateTime ServerNow() => DateTime.Parse(Backend.Utils.GetServerTime().GetReturnValuetoJSON()["utcTime"].ToString());

    // ---- heroes ----

    [Fact]
    public void HeroesLevelUpByTheChosenStepWithGold()
    {
        // The large gold grant keeps every step below affordable, so each press must level up.
        BootToMain();
        User.Update_Add_Gold(1e9);
        Run("press UI_CharList _Button_UI_CharList");
        Run("wait 0.5");
        // Checks that the hero list became the current UI, so the row and step presses below act
        // on a panel that is open.
        Assert.Equal(UI_CharList.instance.m_UI_CharList, GameManager.instance.CurUI);
        var row = UI_CharList.instance.m_charList[0].GetComponent<Button_CharList>();
        var dog = DogDataJson.instance.dogDataList[0];

        // The hero starts at level 1, and the steps add up: 1 + 1 = 2, 2 + 10 = 12, 12 + 100 =
        // 112. Each step's price is read after choosing the step, because the row reprices itself
        // for the chosen step.
        foreach (var (step, level) in new[] { (1, 2), (10, 12), (100, 112) })
        {
            Run("press UI_CharList _Select_LevelUp " + step);
            Run("wait 0.1");
            double gold = User.Gold, price = row.n_Gold;
            Run("press Button_CharList _CharLevelup");
            Assert.Equal(level, dog.ch_level);
            // Compared to three decimal places because gold is a double.
            Assert.Equal(gold - price, User.Gold, 3);
        }
        Assert.Equal(dog.ch_name + " Lv.112", row.t_Name.text);

        // Too little gold: nothing happens.
        User.Update_Min_Gold(User.Gold);
        // Update_Min_Gold(User.Gold) empties the balance, so gold is exactly 0. The short wait
        // lets the row refresh before the press.
        Run("wait 0.1");
        Run("press Button_CharList _CharLevelup");
        Assert.Equal(112, dog.ch_level);
        Assert.Equal(0, User.Gold);
    }

    void OpenHeroInfo(int dog)
    {
        Run("press UI_CharList _Button_UI_CharList");
        Run("wait 0.5");
        // The "#n" suffix picks which Button_CharList gets the press, and the index passed in is
        // the one the tests then read from dogDataList.
        Run("press Button_CharList#" + dog + " _Open_CharInfo");
        Run("wait 0.3");
    }

    [Fact]
    public void HeroInfoTranscendsWithSoulStonesAndLevelsThePassives()
    {
        BootToMain();
        // 40000 covers the 33925 the seven rank-ups cost, leaving 6075.
        User.Update_Add_Soulstone(40000);
        OpenHeroInfo(1);
        var info = UI_CharInfo.instance;
        Assert.True(info.m_UI_Charinfo.activeSelf);
        // Hero 1 shows the Beagle skill panel and hides the Daeng one.
        Assert.True(info.m_Beagle_Skill.activeSelf);
        Assert.False(info.m_Daeng_Skill.activeSelf);
        Assert.Equal(DogDataJson.instance.dogDataList[1].ch_name, info.t_Name.text);

        // Five +1 ranks bring out the +10 and +100 buttons.
        for (int i = 0; i < 5; i++)
        {
            Run("press UI_CharInfo _Char_Transcendence_1");
        }
        Assert.True(info.btn_Transcendence[1].activeSelf && info.btn_Transcendence[2].activeSelf);
        Run("press UI_CharInfo _Char_Transcendence_10");
        Run("press UI_CharInfo _Char_Transcendence_100");

        // 5 × (+1), then +10, then +100 gives rank 115.
        Assert.Equal(115, DogDataJson.instance.dogDataList[1].ch_transcendence_level);
        Assert.Equal("+ 115", info.t_T_lv.text);
        Assert.Equal("+115", UI_CharList.instance.m_charList[1].GetComponent<Button_CharList>().t_Transcendence_LV.text);
        // 10+15+20+25+30 for the +1s, 575 for +10 from 5, 33250 for +100 from 15.
        Assert.Equal(40000 - 33925, User.Soulstone);
        // Passive n needs rank 5n + 10·level for its next level, one level a rank-up at most.
        Assert.Equal(new[] { 3, 2, 2, 1, 1 }, CharSkillDataJson.instance.m_Passive_Beagle_List.Select(s => s.skill_level));
        // Rank-ups of the Beagle hero leave the Daeng passives at level 0.
        Assert.All(CharSkillDataJson.instance.m_Passive_Daeng_List, s => Assert.Equal(0, s.skill_level));
        // The next-level text of the first passive is computed from level 3, the level just
        // reached.
        Assert.Equal("Next Lv\n" + Value.ValueCalculation.Calculation_Skill_Beagle_Passive_01_TimeCheat_Check(3),
            info.List_Beagle_Skill_Passive[0].GetComponent<Info_Passive_Skill>().m_NextLv_Field.text);

        // The extra buttons hide 3 s after the last rank-up.
        Run("wait 3.5");
        Assert.False(info.btn_Transcendence[1].activeSelf || info.btn_Transcendence[2].activeSelf);
    }

    [Fact]
    public void TranscendingWithTooFewSoulStonesDoesNothing()
    {
        BootToMain();
        // Nine soul stones is below the price of the first +1 rank, so the press must change
        // neither the rank nor the balance.
        User.Update_Add_Soulstone(9);
        OpenHeroInfo(0);
        Run("press UI_CharInfo _Char_Transcendence_1");
        Assert.Equal(0, DogDataJson.instance.dogDataList[0].ch_transcendence_level);
        Assert.Equal(9, User.Soulstone);
    }

    [Fact]
    public void ActiveSkillUpgradesWithSoulStonesAndTheTabsSwitchItsText()
    {
        BootToMain();
        User.Update_Add_Soulstone(100000);
        OpenHeroInfo(0);
        var view = UI_CharInfo.instance.m_Active_List[0].GetComponent<Info_Active_Skill>();
        var skill = CharSkillDataJson.instance.m_ActiveList[0];
        var dungeon = CharSkillDataJson.instance.m_Dungeon_ActiveList[0];
        int level = skill.skill_level;
        // The price is taken at the current level before the press, so the assertion below checks
        // what the level-up charged.
        double price = Value.ValueCalculation.Calculation_Skill_Daeng_Active_Meteo_Price(level);

        Run("press Info_Active_Skill LevelUp_Active_Skill");
        Assert.Equal(level + 1, skill.skill_level);
        Assert.Equal(100000 - price, User.Soulstone);
        Assert.Equal(skill.skill_name + " Lv " + (level + 1), view.m_Name_Field.text);

        // Tab 1 switches the same view to the dungeon skill's name while keeping the shared level.
        // The pressed tab's button is disabled, so it cannot be pressed again.
        Run("press UI_CharInfo _Change_Skill_Type 1");
        Assert.Equal(dungeon.skill_name + " Lv " + (level + 1), view.m_Name_Field.text);
        Assert.False(UI_CharInfo.instance.m_Active_Chagne[1].GetComponent<Button>().enabled);
        Run("press UI_CharInfo _Change_Skill_Type 0");
        Assert.Equal(skill.skill_name + " Lv " + (level + 1), view.m_Name_Field.text);

        Run("press UI_CharInfo ClosePopup m_UI_Charinfo");
        Assert.False(UI_CharInfo.instance.m_UI_Charinfo.activeSelf);
    }

    // ---- costumes ----

    void OpenCostumes(int dog)
    {
        Run("press UI_CostumeList _Open_CostumeList");
        Run("wait 0.5");
        // Selecting a dog shows only that dog's costume panel. The costume rows pressed afterwards
        // ("CostumeData#n") index into that dog's costume list.
        Run("press UI_CostumeList _Select_Dog " + dog);
    }

    [Fact]
    public void CostumeTabsPreviewAndBuyWithSoulStones()
    {
        BootToMain();
        User.Update_Add_Soulstone(1000);
        OpenCostumes(1);
        Assert.True(Costumes.CostumePanel[1].activeSelf);
        Assert.False(Costumes.CostumePanel[0].activeSelf);
        // The selected index starts at the costume the dog wears before any purchase.
        Assert.Equal(21000, Costumes.m_Select_Index);
        // A fresh save counts 4 of 52 costumes as collected. The percentage is computed with the
        // same calculator the game uses, so only the format is pinned here.
        Assert.Equal("수집 효과 (4/52) - 공격력 / 체력 " + Value.ValueCalculation._Convert_Value_To_Percent(1, Value.ValueCalculation.Calculation_Costume_Collection_Status()) + " 증가",
            Costumes.m_Costume_Count_Text.text);

        // Not owned: a grey preview, the buy tab priced from the table; the dog keeps its look.
        var beagle = DaengDaengScript.instance.m_Dogs[1];
        Run("press CostumeData#1 _Select_Costume");
        var preview = Costumes.ScreenDogs[1];
        // The preview plays the selected costume's animator. The grey tint marks a costume that is
        // not owned.
        Assert.Equal(Costumes.m_Anim_Beagle[1], preview.GetComponent<Animator>().runtimeAnimatorController);
        Assert.Equal(new Color32(100, 100, 100, 255), (Color32)preview.GetComponent<SpriteRenderer>().color);
        Assert.True(Costumes.Buy_Btn_Tap.activeSelf);
        Assert.Equal("100", Costumes.Buy_Btn[0].GetComponent<UI_Costume_BuyButton>().t_price.text);
        // Previewing must not change what the real dog wears.
        Assert.Equal(21000, beagle.GetComponent<DaengStatus>().m_Costume_Index);

        // Bought: owned, worn by the dog and saved as equipped; the collection counts it.
        Run("press UI_Costume_BuyButton _Buy_SoulStone");
        var costume = CostumeDataJson.instance.Costume_02_Beagle_List[1];
        Assert.Equal(900, User.Soulstone);
        Assert.Equal((1, 1, 1), (costume.costume_get, costume.costume_level, costume.costume_equip));
        Assert.Equal(0, CostumeDataJson.instance.Costume_02_Beagle_List[0].costume_equip);
        Assert.Equal(21001, beagle.GetComponent<DaengStatus>().m_Costume_Index);
        Assert.Equal(Costumes.m_Anim_Beagle[1], beagle.GetComponent<Animator>().runtimeAnimatorController);
        Assert.True(Costumes.Upgrade_Btn_Tap.activeSelf);
        // 4 → 5 owned costumes; the collection text updates in the same call.
        Assert.Equal(5, Costumes.m_Costume_Count);
        Assert.StartsWith("수집 효과 (5/52)", Costumes.m_Costume_Count_Text.text);
    }

    [Fact]
    public void BuyingACostumeWithTooFewRubiesShowsTheNoticeAndWithEnoughBuysIt()
    {
        BootToMain();
        OpenCostumes(2);
        Run("press CostumeData#3 _Select_Costume");
        Run("press UI_Costume_BuyButton _Buy_Ruby");
        // With no rubies the purchase is refused with the shortage notice, and nothing is granted.
        Assert.Equal("루비가 부족합니다", Notice());
        Assert.Equal(0, CostumeDataJson.instance.Costume_03_French_List[3].costume_get);

        CloseNotice();
        // 250 rubies given and 50 left, so this costume costs 200.
        User.Update_Add_Gem(250);
        Run("press UI_Costume_BuyButton _Buy_Ruby");
        Assert.Equal(1, CostumeDataJson.instance.Costume_03_French_List[3].costume_get);
        Assert.Equal(50, User.Gem);
    }

    [Fact]
    public void LevelledCostumeUpgradesWithRubiesUpToLevelTen()
    {
        BootToMain();
        User.Update_Add_Soulstone(800);
        OpenCostumes(0);
        Run("press CostumeData#9 _Select_Costume");
        // The soul-stone purchase leaves the costume at level 1, from where the upgrade button
        // asks 200 rubies.
        Run("press UI_Costume_BuyButton _Buy_SoulStone");
        var box = CostumeDataJson.instance.Costume_01_Daeng_List[9];
        var button = Costumes.Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>();
        Assert.Equal(1, box.costume_level);
        Assert.Equal(200, button.m_Price);

        Run("press UI_CostumeList _Upgrade_Costume");
        // No rubies: the upgrade is refused and the level stays 1.
        Assert.Equal("루비가 부족합니다", Notice());
        Assert.Equal(1, box.costume_level);

        CloseNotice();
        // Levels 1 to 10 cost 200 + 300 + ... + 1000 rubies.
        User.Update_Add_Gem(5400);
        // Nine upgrades take the costume from level 1 to 10 and spend all 5400 rubies exactly.
        for (int i = 0; i < 9; i++)
        {
            Run("press UI_CostumeList _Upgrade_Costume");
        }
        Assert.Equal(10, box.costume_level);
        Assert.Equal(0, User.Gem);
        // At level 10 the button is replaced by the max-level label and the upgrade Button
        // component is disabled.
        Assert.True(button.NonUpgrade_Btn.activeSelf);
        Assert.Equal("최대\n레벨", button.NonUpgrade_Btn.GetComponent<Text>().text);
        Assert.False(Costumes.Upgrade_Btn.GetComponent<Button>().enabled);
    }

    [Fact]
    public void EquipWearsThePreviewAndTheCollectionPopupOpensAndCloses()
    {
        BootToMain();
        User.Update_Add_Soulstone(1000);
        OpenCostumes(3);
        Run("press CostumeData#2 _Select_Costume");
        Run("press UI_Costume_BuyButton _Buy_SoulStone");
        Run("press CostumeData#0 _Select_Costume");
        var dog = DaengDaengScript.instance.m_Dogs[3];
        Run("wait 1");
        Assert.Equal("Idle", Costumes.ScreenDogs[3].GetComponent<Animator>().CurrentState);
        Run("press UI_CostumeList _Equip_Costume");
        Assert.Equal(41000, dog.GetComponent<DaengStatus>().m_Costume_Index);
        Assert.Equal(Costumes.m_Anim_Schnauzer[0], dog.GetComponent<Animator>().runtimeAnimatorController);
        Assert.Equal("Attack", Costumes.ScreenDogs[3].GetComponent<Animator>().CurrentState);

        Run("press UI_CostumeList Open_Costume_Collect");
        Assert.True(Costumes.m_Popup_Collect.activeInHierarchy);
        Run("press UI_Popup_CostumeCollect Close_Collect");
        Assert.False(Costumes.m_Popup_Collect.activeSelf);
    }

    // ---- treasures ----

    [Fact]
    public void GemTreasuresUpgradeWithRubiesUpToTheirMaxLevel()
    {
        BootToMain();
        Run("press UI_TreasureList _Open_TreasureList");
        Run("wait 0.5");
        // The first gem treasure costs rubies, so with none the press only shows the notice.
        Run("press TreasureScrollData#0 _Treasure_LevelUp");
        Assert.Equal("루비가 부족합니다", Notice());
        Assert.Equal(0, TreasureDataJson.instance.gTreasureList[0].treasure_lv);
        CloseNotice();

        // The compass (max level 5) costs 300, 600, 900, 1200 and 1500 rubies.
        User.Update_Add_Gem(4500);
        // Row 2 of the gem tab is the treasure at gTreasureList[2], the one pressed below.
        var row = UI_TreasureList.instance.treasureTaps_Gem[2].GetComponent<TreasureScrollData>();
        for (int i = 0; i < 5; i++)
        {
            Run("press TreasureScrollData#2 _Treasure_LevelUp");
        }
        Assert.Equal(5, TreasureDataJson.instance.gTreasureList[2].treasure_lv);
        Assert.Equal(0, User.Gem);
        // At the max level the price button is hidden and the max marker is shown instead.
        Assert.True(row.max_button.activeSelf);
        Assert.False(row.button.gameObject.activeSelf);
        Assert.StartsWith(TreasureDataJson.instance.gTreasureList[2].treasure_name + " Lv.5", row.InfoText.text);
    }

    [Fact]
    public void MaterialTreasuresUpgradeWithGoldBonesAndTooFewDisableTheButton()
    {
        BootToMain();
        User.Update_Add_Goldbone(15);
        Run("press UI_TreasureList _Open_TreasureList");
        Run("wait 0.5");
        var row = UI_TreasureList.instance.treasureTaps_RP[0].GetComponent<TreasureScrollData>();
        // With 15 gold bones the first upgrade is affordable.
        Assert.True(row.button.enabled);

        Run("press TreasureScrollData#4 _Treasure_LevelUp");
        Assert.Equal(1, TreasureDataJson.instance.treasureList[0].treasure_lv);
        // The first level cost 10 gold bones (15 → 5), and the next one is priced 11, more than
        // the 5 left, so the button is disabled right away.
        Assert.Equal(5, User.GoldBone);
        Assert.Equal("11", row.buttonPirce_01_Text.text);
        Assert.False(row.button.enabled);

        // A press on the disabled row changes nothing and, unlike the ruby shortages, shows no
        // notice.
        Run("press TreasureScrollData#4 _Treasure_LevelUp");
        Assert.Equal(1, TreasureDataJson.instance.treasureList[0].treasure_lv);
        Assert.Equal(5, User.GoldBone);
        Assert.Null(Notice());
    }

    // ---- shop ----

    void OpenShop(int category)
    {
        Run("press UI_ShopList _Open_ShopList");
        Run("wait 0.5");
        Run("press UI_ShopList _Btn_Change_Category " + category);
    }

    [Fact]
    public void ShopOpensOnTheEventTabAndSwitchesCategories()
    {
        BootToMain();
        Run("press UI_ShopList _Open_ShopList");
        Run("wait 0.5");
        // The shop opens on the event tab, panel 0.
        Assert.Equal(Shop.m_UI_Shop, GameManager.instance.CurUI);
        Assert.True(Shop.m_Shop_Categorys_Panel[0].activeSelf);
        // Highest grade first: the Christmas package (grade 2) leads.
        Assert.Equal(110003, Shop.m_List_EventPacakge[0].GetComponent<UI_Shop_EventPackage>().Data_EventPackage.index);

        // Only panel 3 stays active. The chosen category's name label is hidden while the others
        // stay visible.
        Run("press UI_ShopList _Btn_Change_Category 3");
        Assert.Equal(new[] { false, false, false, true, false }, Shop.m_Shop_Categorys_Panel.Select(p => p.activeSelf));
        Assert.False(Shop.m_Shop_Category_Names[3].gameObject.activeSelf);
        Assert.True(Shop.m_Shop_Category_Names[0].gameObject.activeSelf);

        // The open command toggles: pressed again it closes the shop and clears the current UI.
        Run("press UI_ShopList _Open_ShopList");
        Assert.Null(GameManager.instance.CurUI);
        Assert.False(Shop.m_UI_Shop.activeSelf);
    }

    [Fact]
    public void RubyGoodsAreBoughtThroughTheConfirmPopup()
    {
        BootToMain();
        User.Update_Add_Gem(1000);
        OpenShop(3);
        double gold = User.Gold;
        // Buy_Item only opens the confirmation popup, so no rubies are spent yet.
        Run("press UI_Shop_Items#0 _Buy_Item");
        var popup = UI_Shop_Buy.instance.m_Popup_buy;
        Assert.True(popup.activeInHierarchy);
        Assert.Equal(1000, User.Gem);

        // Cancel closes the popup without charging.
        Run("press UI_Popup_Shop_Buy Cancle");
        Assert.False(popup.activeSelf);
        Assert.Equal(1000, User.Gem);

        Run("press UI_Shop_Items#0 _Buy_Item");
        Run("press UI_Popup_Shop_Buy Buy_Item");
        Assert.False(popup.activeSelf);
        // Confirming charges 100 rubies and adds the gold amount from the calculator. Gold is
        // compared to three decimals because it is a double.
        Assert.Equal(900, User.Gem);
        Assert.Equal(gold + Value.ValueCalculation.Calculation_Get_Ruby_Gold(), User.Gold, 3);
        Assert.Equal("구매가 완료되었습니다", Notice());
    }

    [Fact]
    public void PremiumGoodsAreChargedOnceAndShortBalancesShowTheNotice()
    {
        BootToMain();
        User.Update_Add_Gem(1000);
        User.Update_Add_Ticket(5);
        // Ten keys are taken away, so the count starts from 0 and each grant can be read exactly.
        User.Update_Min_GoldKey(10);
        OpenShop(4);

        Run("press UI_Shop_Premium#0 _Buy_Premium");
        Run("press UI_Popup_Shop_Buy Buy_Item");
        // Premium item 0 costs 250 rubies and gives 5 keys.
        Assert.Equal(750, User.Gem);
        Assert.Equal(5, User.Goldkey);

        CloseNotice();
        Run("press UI_Shop_Premium#2 _Buy_Premium");
        Run("press UI_Popup_Shop_Buy Buy_Item");
        // Premium item 2 costs 3 tickets and gives 1 key, so 5 tickets become 2 and 5 keys become
        // 6.
        Assert.Equal(2, User.Ticket);
        Assert.Equal(6, User.Goldkey);

        CloseNotice();
        // With 2 tickets left the same item is refused before the confirmation popup opens.
        Run("press UI_Shop_Premium#2 _Buy_Premium");
        Assert.Equal("티켓이 부족합니다", Notice());
        Assert.False(UI_Shop_Buy.instance.m_Popup_buy.activeSelf);
        Assert.Equal(2, User.Ticket);
    }

    [Fact]
    public void AdRowsPayThroughAdsAndCoolDownFor900Seconds()
    {
        BootToMain();
        OpenShop(2);
        var ruby = Shop.m_List_Ruby[0].GetComponent<UI_Shop_Ads>();
        Run("press UI_Shop_Ads#0 _Buy_Ads");
        // The ruby ad pays 25 rubies and also a ticket. It opens the confirm popup with the amount
        // and starts a 900 s cooldown, already a moment into its countdown.
        Assert.Equal(25, User.Gem);
        Assert.Equal(1, User.Ticket);
        Assert.True(UI_Popup_Confirm.instance.m_Popup_Confirm.activeSelf);
        Assert.Equal("25", UI_Popup_Confirm.instance.m_Popup_Confirm_Value.text);
        Assert.InRange(ruby.Ads_Cooltime, 898, 900);

        // Cooling down: the row shows the time left and a tap does nothing.
        Run("press UI_Popup_Confirm _Close_Confirm");
        Run("wait 2");
        // The label shows the remaining cooldown in the same format the challenge key timer uses.
        Assert.Equal(Value.ValueChange.ConvertKeyTimeString((int)ruby.Ads_Cooltime), ruby.Ads_Price.text);
        Run("press UI_Shop_Ads#0 _Buy_Ads");
        // A tap during the cooldown pays nothing more.
        Assert.Equal(25, User.Gem);

        // The gold and key ads of the item tab.
        Run("press UI_ShopList _Btn_Change_Category 3");
        double gold = Value.ValueCalculation.Calculation_Get_Ads_Gold();
        Run("press UI_Shop_Ads#0 _Buy_Ads");
        Run("press UI_Popup_Confirm _Close_Confirm");
        // One key is taken away (10 → 9) so that the key ad's grant can be seen bringing the count
        // back to 10.
        User.Update_Min_GoldKey(1);
        Run("press UI_Shop_Ads#1 _Buy_Ads");
        // Gold started at 0, so the balance equals one gold-ad payout. Every ad also adds a
        // ticket: three ads, three tickets.
        Assert.Equal(gold, User.Gold, 3);
        Assert.Equal(10, User.Goldkey);
        Assert.Equal(3, User.Ticket);

        // 15 minutes later by the server's clock the tabs read the ads as free again.
        BackendUtils.TestClockOffset = TimeSpan.FromSeconds(901);
        // Switching tabs makes the rows re-read the cooldown against the server clock, which is
        // now 901 s ahead.
        Run("press UI_ShopList _Btn_Change_Category 2");
        Run("wait 0.1");
        Assert.Equal(0, ruby.Ads_Cooltime);
        Assert.Equal("무료루비", ruby.Ads_Price.text);
    }

    [Fact]
    public void InAppRowsAnswerUnpaidAndAPaidPurchaseIsGranted()
    {
        BootToMain();
        // The beagle already owns the ranger costume: the package pays 800 rubies for it instead.
        User.Update_Add_Soulstone(800);
        OpenCostumes(1);
        Run("press CostumeData#10 _Select_Costume");
        Run("press UI_Costume_BuyButton _Buy_SoulStone");
        OpenShop(2);
        Run("press UI_Shop_Ruby#0 _Buy_Ruby");
        // Without an approval from FakeStore the store answers unpaid, so the failure notice shows
        // and no rubies are granted.
        Assert.Equal("구매에 실패했습니다", Notice());
        Assert.Equal(0, User.Gem);

        CloseNotice();
        // Approves only the next purchase, so each in-app press below needs its own approval.
        FakeStore.ApproveNextPurchase();
        Run("press UI_Shop_Ruby#0 _Buy_Ruby");
        Assert.Equal(700, User.Gem);
        Assert.Equal("구매가 완료되었습니다", Notice());

        // An event package gives its costume to all four dogs, rubies and gold bones, once.
        CloseNotice();
        Run("press UI_ShopList _Btn_Change_Category 0");
        FakeStore.ApproveNextPurchase();
        Run("press UI_Shop_EventPackage#0 _Buy_Event_Package");
        // The row is found by its package index and not by position, because the event rows are
        // sorted by grade.
        var row = Shop.m_List_EventPacakge.Select(r => r.GetComponent<UI_Shop_EventPackage>()).Single(r => r.Data_EventPackage.index == 110000);
        Assert.Equal(3000, User.Gem);
        Assert.Equal(500, User.GoldBone);
        Assert.Equal(1, CostumeDataJson.instance.Costume_01_Daeng_List[10].costume_get);
        Assert.Equal(1, CostumeDataJson.instance.Costume_04_Schnauzer_List[10].costume_get);
        // Once bought, the row hides the buy button and shows the other button in its place.
        Assert.True(row.BuyButton[1].activeSelf);
        Assert.False(row.BuyButton[0].activeSelf);
    }

    [Fact]
    public void DailyPackagesComeBackTheNextDay()
    {
        BootToMain();
        // The beagle already owns the starter costume: the starter package pays 100 rubies for it.
        User.Update_Add_Soulstone(100);
        OpenCostumes(1);
        Run("press CostumeData#1 _Select_Costume");
        Run("press UI_Costume_BuyButton _Buy_SoulStone");
        OpenShop(1);
        FakeStore.ApproveNextPurchase();
        // Package 1 is bought before package 0. Each press needs its own approval.
        Run("press UI_Shop_Package#1 _Buy_Package");
        FakeStore.ApproveNextPurchase();
        Run("press UI_Shop_Package#0 _Buy_Package");
        var superman = Shop.m_List_Pacakge[1].GetComponent<UI_Shop_Package>();
        // shop_get_value counts purchases of the package.
        Assert.Equal(1, superman.Data_Package.shop_get_value);
        Assert.True(superman.BuyButton[1].activeSelf);
        Assert.Equal(15, User.Goldkey);
        Assert.Equal(400 + 500 + 100, User.Gem);

        // The same day the tab keeps the count; the next server day resets the daily ones.
        Run("press UI_ShopList _Btn_Change_Category 1");
        Assert.Equal(1, ShopDataJson.instance.List_Shop_02_Package[1].shop_get_value);
        // A one-day offset moves the server day on; reopening the tab then resets the daily
        // package's count to 0. Package 0's count stays 1, so only the daily package resets.
        BackendUtils.TestClockOffset = TimeSpan.FromDays(1);
        Run("press UI_ShopList _Btn_Change_Category 1");
        Assert.Equal(0, ShopDataJson.instance.List_Shop_02_Package[1].shop_get_value);
        Assert.True(superman.BuyButton[0].activeSelf);
        Assert.Equal(1, ShopDataJson.instance.List_Shop_02_Package[0].shop_get_value);
    }

    // ---- challenge ----

    void OpenChallenge()
    {
        Run("press UI_ChallengeList _Open_ChallengeList");
        Run("wait 0.5");
    }

    [Fact]
    public void ChallengeMenuOpensOnlyAfterARebirth()
    {
        BootToMain();
        OpenChallenge();
        // With no rebirth the menu is refused with a notice and its panel stays closed.
        Assert.Equal("환생 이후 가능합니다", Notice());
        Assert.False(UI_ChallengeList.instance.m_UI_Challenge.activeSelf);

        CloseNotice();
        Reborn();
        OpenChallenge();
        var menu = UI_ChallengeList.instance;
        Assert.Equal(menu.m_UI_Challenge, GameManager.instance.CurUI);
        Assert.Equal("1 F", menu.m_ChallengeLists[0].GetComponent<UI_Challenge_Tower>().m_curLv_Text.text);
        Assert.Equal("1", menu.m_ChallengeLists[1].GetComponent<UI_Challenge_ThiefCat>().m_selectLvText.text);
        // A fresh save has all ten keys, so the timer shows "MAX" instead of a countdown.
        Assert.Equal("MAX", menu.keytimeText.text);
    }

    [Fact]
    public void KeyTimerAddsAKeyEvery900SecondsUpToTheCap()
    {
        BootToMain();
        Reborn();
        // Two keys taken away (10 → 8), so the timer runs.
        User.Update_Min_GoldKey(2);
        // The last key came 890 s ago by the server's clock.
        UserDataJson.instance.userData.user_goldkey_time = ServerNow().AddSeconds(-890).ToString();
        UserDataJson.instance.SaveUserJson();
        OpenChallenge();
        var menu = UI_ChallengeList.instance;
        // (The server's clock is the real one: allow a few seconds for the run itself.)
        Assert.InRange(menu.keyTime, 5, 10);

        Run("wait 10");
        // After the wait the timer has passed zero: 8 + 1 = 9 keys, and a new 900 s countdown has
        // begun.
        Assert.Equal(9, User.Goldkey);
        Assert.InRange(menu.keyTime, 890, 900);
        Assert.Equal(Value.ValueChange.ConvertKeyTimeString((int)menu.keyTime), menu.keytimeText.text);

        // The tenth key reaches the cap, and within a second the label switches to "MAX".
        User.Update_Add_GoldKey(1);
        Run("wait 1");
        Assert.Equal("MAX", menu.keytimeText.text);
        Assert.Equal(10, User.Goldkey);
    }

    [Fact]
    public void KeysEarnedWhileAwayAreAddedWhenTheMenuOpensAfterARestart()
    {
        BootToMain();
        Reborn();
        User.Update_Min_GoldKey(5);
        UserDataJson.instance.userData.user_goldkey_time = ServerNow().ToString();
        UserDataJson.instance.SaveUserJson();

        // Back 2000 s later: two keys and 200 s toward the next.
        BackendUtils.TestClockOffset = TimeSpan.FromSeconds(2000);
        // Loads the main scene again with the clock 2000 s ahead. Keys are not counted at startup,
        // so the count is still 5.
        BootToMain(restart: true);
        Assert.Equal(5, User.Goldkey);
        OpenChallenge();
        // 2000 s is 2 × 900 + 200, so two keys are added and 900 − 200 = 700 s are left on the
        // timer.
        Assert.Equal(7, User.Goldkey);
        Assert.InRange(UI_ChallengeList.instance.keyTime, 690, 700);
        // Reopened, the 200 s already counted stay counted.
        Run("press UI_ChallengeList _Open_ChallengeList");
        Run("wait 0.2");
        OpenChallenge();
        Assert.InRange(UI_ChallengeList.instance.keyTime, 690, 700);

        // Ten hours on, the keys stop at the cap.
        Run("press UI_ChallengeList _Open_ChallengeList");
        // Ten more hours (36000 s) would pay far more than the 3 keys still missing, but the count
        // stops at 10.
        BackendUtils.TestClockOffset += TimeSpan.FromHours(10);
        Run("wait 0.2");
        OpenChallenge();
        Assert.Equal(10, User.Goldkey);
        Assert.Equal("MAX", UI_ChallengeList.instance.keytimeText.text);
    }

    [Fact]
    public void EnteringADungeonSpendsAKeyAndLoadsTheDungeonScene()
    {
        BootToMain();
        Reborn();
        OpenChallenge();
        Run("press UI_Challenge_Tower _Enter_Dungeon");
        // Entry spends one key from the full ten and stores the selected dungeon and level for the
        // dungeon scene, counting the entry in the save.
        Assert.Equal(9, User.Goldkey);
        Assert.Equal((0, 1), (User.m_selectDungeon, User.m_Challenge_Level));
        Assert.Equal(1, UserDataJson.instance.userData.user_dungeon_count_tower);
        // At the cap the timer stood at -1; spending a key starts it from there.
        Assert.InRange(UI_ChallengeList.instance.keyTime, 898, 899);

        Run("wait 1");
        // A scene change goes through the loading scene first, which holds the index of the next
        // scene.
        Assert.Equal("Scene_99_Loading", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(1, LoadingManager.instance.NextScene);
        Run("wait 3");
        Assert.Equal("Scene_02_Dungeon", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EnteringWithNoKeyShowsTheNotice()
    {
        BootToMain();
        Reborn();
        // All ten keys are taken away, so entry must be refused.
        User.Update_Min_GoldKey(10);
        OpenChallenge();
        Run("press UI_Challenge_ThiefCat _Enter_Dungeon");
        Assert.Equal("열쇠가 부족합니다", Notice());
        Assert.Equal(0, User.Goldkey);
        Run("wait 2");
        // After the refusal no scene load starts, and the main scene is still active two seconds
        // later.
        Assert.Equal("Scene_01_Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
