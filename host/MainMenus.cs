/*
 * Builds the main scene's bottom menus at runtime: heroes, costumes, treasures, shop and
 * challenge, plus the hero info popup they share. Each menu goes through MenuOf, which adds the
 * menu script under the canvas, gives its tab a caption and two icon sprites, and parks a hidden
 * panel below the screen. The per-menu builders then hang texts, row templates and sprite arrays
 * on that panel. SetField and PutUnder set fields by name through reflection, so every name passed
 * must match a public field of that script exactly. Each script gets Fill only after the fields
 * set by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
    /// <summary>The menus GameManager builds: heroes, hero info, costumes, treasures, shop, challenge.</summary>
    static void MainMenus(Transform canvas, GameManager gm)
    {
        // Each menu's Initialize adds its panel here, in GameInitialize's order: heroes, costumes,
        // challenge, treasures, shop (the code never reads the list back).
        gm.m_Menu_UI = new List<GameObject>();

        // CharInfo must run before CharList, because the hero list stores the popup object that
        // CharInfo creates here.
        var info = CharInfo(canvas);
        CharList(canvas, info);
        // The remaining builders read no state from one another; each only needs the canvas.
        CostumeList(canvas);
        TreasureList(canvas);
        ShopList(canvas);
        ChallengeList(canvas);
    }

    // ---- helpers ----

    static void SetField(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

    /// <summary>Points the named fields of a script at new objects under a parent (not under the
    /// script, as Fill would), so texts inside a closed panel stay hidden with it.</summary>
    static void PutUnder(Component script, Transform parent, params string[] fields)
    {
        // Every name must be a public instance field of the script's type; GetField returns null
        // for any other name, and reading FieldType then throws.
        foreach (var name in fields)
        {
            var f = script.GetType().GetField(name);
            // A GameObject field gets a bare object; any other field type is taken as a component
            // type and added to the new object, e.g. a Text field yields an object carrying a
            // Text.
            var go = Make(name, parent, f.FieldType == typeof(GameObject) ? Type.EmptyTypes : new[] { f.FieldType });
            // The field receives either the object itself or that component fetched back from it,
            // so the stored value always matches the field's type.
            f.SetValue(script, f.FieldType == typeof(GameObject) ? go : go.GetComponent(f.FieldType));
        }
    }

    /// <summary>A bottom-menu script: its tab (icon and caption) on its own object, its panel closed
    /// below the screen.</summary>
    static T MenuOf<T>(Transform canvas, string panelField, string caption, out Transform panel) where T : Component
    {
        // The menu script sits on its own object named after its type, and SetField below writes
        // to that type's fields.
        var menu = Add<T>(typeof(T).Name, canvas);
        var p = Make(panelField, menu.transform, typeof(Image));
        // The panel is an Image child of the menu object, moved 1500 units down from its parent so
        // it starts out of view, and is deactivated as well.
        p.transform.localPosition = new Vector3(0, -1500, 0);
        p.SetActive(false);
        // panelField names both the panel object and the script field that holds it, e.g.
        // "m_UI_CharList" on UI_CharList.
        SetField(menu, panelField, p);
        // Every menu tab gets a pair of icon sprites under the same field name, and its caption
        // becomes the tab's label.
        SetField(menu, "m_UI_Icons", Assets<Sprite>("m_UI_Icons", 2));
        SetField(menu, "m_UI_Text", Label("m_UI_Text", menu.transform, caption).gameObject);
        // The panel goes back through the out parameter so each caller can build its content under
        // it.
        panel = p.transform;
        return menu;
    }

    /// <summary>A dog's costume look: idle by default, then the Attack and Critical (of the given
    /// length) the battle triggers and the costume preview's Attack bool play.</summary>
    static RuntimeAnimatorController CostumeLook(string name, float length) =>
        new RuntimeAnimatorController(name, Loop("Idle"), Clip("Attack", length), Clip("Critical", length));

    // ---- heroes ----

    static UI_CharInfo CharInfo(Transform canvas)
    {
        var info = Add<UI_CharInfo>("UI_CharInfo", canvas);
        // The popup is an Image child of the info object and starts inactive; CharList later
        // stores this same object as its own info popup.
        var popup = Make("m_UI_Charinfo", info.transform, typeof(Image));
        popup.SetActive(false);
        info.m_UI_Charinfo = popup;
        var p = popup.transform;
        // Each listed name must be a public field of UI_CharInfo; each gets a new object of its
        // field type under the popup.
        PutUnder(info, p, "ch_Icon", "t_Name", "t_Text", "t_T_lv", "t_Atk", "t_MaxHp", "t_Critical", "t_CriticalDamage");
        info.ch_Icon_Sprite = Assets<Sprite>("ch_Icon_Sprite", 4);

        // Rank-up buttons ×1, ×10, ×100; the last two slide in after five ×1 presses.
        info.btn_Transcendence = new List<GameObject>();
        foreach (var n in new[] { 1, 10, 100 })
        {
            // Each button carries an Info_Transcendence_Data whose m_sLv holds its step, 1, 10 or
            // 100.
            var b = CaptionButton("btn_Transcendence_" + n, p, "초월 +" + n, typeof(Info_Transcendence_Data));
            var d = b.GetComponent<Info_Transcendence_Data>();
            d.m_sLv = n;
            // The button's own Image and a two-sprite set go to the data script before Fill runs
            // on it.
            d.btn_Image = b.GetComponent<Image>();
            d.btn_sprite = Assets<Sprite>("btn_sprite", 2);
            Fill(d);
            // The list keeps the order 1, 10, 100, so index 0 is the single step.
            info.btn_Transcendence.Add(b);
        }

        // Skill tabs: normal and dungeon texts.
        info.m_Active_Chagne = new List<GameObject> { CaptionButton("m_Active_Chagne_0", p, "일반"), CaptionButton("m_Active_Chagne_1", p, "던전") };
        info.Sprite_Active_Chagne = Assets<Sprite>("Sprite_Active_Chagne", 2);
        // Both skill views are templates made once here, not live objects, and m_Active_List
        // starts empty.
        info.m_Acitve = ActiveSkillPrefab();
        info.m_Passive = PassiveSkillPrefab();
        info.m_Active_List = new List<GameObject>();

        // One skill group per dog (its active view and a panel of five passives).
        foreach (var dog in DogNames)
        {
            // Names are built from each DogNames entry, so UI_CharInfo must declare m_<dog>_Skill,
            // m_<dog>_Skill_Passive_Panel and List_<dog>_Skill_Passive for every dog, or SetField
            // throws.
            var group = Make("m_" + dog + "_Skill", p);
            SetField(info, "m_" + dog + "_Skill", group);
            // The passive panel is a child of the dog's group and is stored as a Transform, so
            // deactivating the group hides its passives too.
            SetField(info, "m_" + dog + "_Skill_Passive_Panel", Make("m_" + dog + "_Skill_Passive_Panel", group.transform).transform);
            SetField(info, "List_" + dog + "_Skill_Passive", new List<GameObject>());
        }
        return info;
    }

    /// <summary>
    /// Builds the active-skill template; the upgrade button and the MAX label are both made on the
    /// root, so either can be shown.
    /// </summary>
    static GameObject ActiveSkillPrefab()
    {
        var root = Prefab("m_Acitve", typeof(Info_Active_Skill));
        var s = root.GetComponent<Info_Active_Skill>();
        s.Upgrade_Btn = CaptionButton("Upgrade_Btn", root.transform, "강화");
        s.Max_Btn = Label("Max_Btn", root.transform, "MAX").gameObject;
        s.m_Skill_Icon_sprite = Assets<Sprite>("m_Skill_Icon_sprite", 4);
        s.Upgrade_Btn_Sprites = Assets<Sprite>("Upgrade_Btn_Sprites", 2);
        Fill(s);
        return root;
    }

    /// <summary>
    /// Builds the passive-skill template with five icon sprites per dog; the icon fields are named
    /// per dog, so a new dog needs its own field and line here.
    /// </summary>
    static GameObject PassiveSkillPrefab()
    {
        var root = Prefab("m_Passive", typeof(Info_Passive_Skill));
        var s = root.GetComponent<Info_Passive_Skill>();
        s.m_01_Daeng_Skill_Icon_sprite = Assets<Sprite>("m_01_Daeng_Skill_Icon_sprite", 5);
        s.m_02_Beagle_Skill_Icon_sprite = Assets<Sprite>("m_02_Beagle_Skill_Icon_sprite", 5);
        s.m_03_French_Daeng_Skill_Icon_sprite = Assets<Sprite>("m_03_French_Daeng_Skill_Icon_sprite", 5);
        s.m_04_Schnauzer_Daeng_Skill_Icon_sprite = Assets<Sprite>("m_04_Schnauzer_Daeng_Skill_Icon_sprite", 5);
        Fill(s);
        return root;
    }

    static void CharList(Transform canvas, UI_CharInfo info)
    {
        // The hero menu reuses the popup object that CharInfo made instead of making its own.
        var list = MenuOf<UI_CharList>(canvas, "m_UI_CharList", "영웅", out var panel);
        list.m_UI_CharList_Info = info.m_UI_Charinfo;
        // The badge sits on the menu object beside the panel, not inside it, so it stays active
        // while the panel is closed.
        list.notice_badge = Make("notice_badge", list.transform, typeof(Image));
        list.charList_Panel = Make("charList_Panel", panel).transform;
        // p_charList is a row template, and m_charList starts empty.
        list.p_charList = CharRowPrefab();
        list.m_charList = new List<GameObject>();
        list.m_Sprite_Icon = Assets<Sprite>("m_Sprite_Icon", 4);
        list.m_Sprite_Btn = Assets<Sprite>("m_Sprite_Btn", 2);
        list.m_Sprite_LevelBtn = Assets<Sprite>("m_Sprite_LevelBtn", 2);
        // Level-up steps ×1, ×10, ×100 (buttons 0, 1, 2).
        list.Btn_SelectLevelUp = new[] { 1, 10, 100 }.Select(n => CaptionButton("Btn_SelectLevelUp_" + n, panel, "x" + n)).ToList();
        // Fill runs last, after every field set above.
        Fill(list);
    }

    /// <summary>
    /// Builds the hero row template: the level-up button carries the gold icon and price text, the
    /// lock overlay carries its own text, and two effects are built on the root.
    /// </summary>
    static GameObject CharRowPrefab()
    {
        var root = Prefab("p_charList", typeof(Image), typeof(Button_CharList));
        var row = root.GetComponent<Button_CharList>();
        row.m_Btn = CaptionButton("m_Btn", root.transform, "레벨업").GetComponent<Image>();
        row.m_GoldIcon = Add<Image>("m_GoldIcon", row.m_Btn.transform);
        // t_Gold goes under the button, so it moves and hides with the button.
        PutUnder(row, row.m_Btn.transform, "t_Gold");
        row.char_Lock = Make("char_Lock", root.transform, typeof(Image));
        // Lock_Text is a child of char_Lock, so the lock text hides with the lock image.
        row.Lock_Text = Add<Text>("Lock_Text", row.char_Lock.transform);
        row.m_Lv_Effect = Effect("m_Lv_Effect", 0.5f, root.transform, typeof(Image));
        row.m_Btn_Effects = Effect("m_Btn_Effects", 0.5f, root.transform, typeof(Image));
        Fill(row);
        return root;
    }

    // ---- costumes ----

    static void CostumeList(Transform canvas)
    {
        var c = MenuOf<UI_CostumeList>(canvas, "m_UI_Costume", "코스튬", out var panel);
        // The preview dogs and the dog tabs with their selection frames.
        c.ScreenDogs = DogNames.Select(d => Make("ScreenDogs_" + d, panel, typeof(Animator), typeof(SpriteRenderer))).ToList();
        c.SelectImg = Make("SelectImg", panel, typeof(Image));
        c.Select_Effect = Make("Select_Effect", panel, typeof(Image), typeof(Animator));
        Animate(c.Select_Effect, Clip("Play", 0.5f));
        c.CostumePanel = DogNames.Select(d => Make("CostumePanel_" + d, panel)).ToList();
        // CostumePanel and CostumePanel_Select are built in the same DogNames order, so index i of
        // each belongs to the same dog.
        c.CostumePanel_Select = DogNames.Select(d => Make("CostumePanel_Select_" + d, panel, typeof(Image))).ToList();
        c.costumeIcon = CostumeIconPrefab();

        // Per dog: an icon and a look for each of its 13 costumes (the table's slots 0 to 12).
        foreach (var dog in new[] { "Normal", "Beagle", "French", "Schnauzer" })
        {
            // Here the dogs are spelled Normal, Beagle, French and Schnauzer rather than taken
            // from DogNames, so these spellings must match UI_CostumeList's m_Icon_ and m_Anim_
            // fields exactly.
            SetField(c, "m_Icon_" + dog, Assets<Sprite>("m_Icon_" + dog, 13));
            // Each look gets its own controller named with its slot, e.g. m_Anim_Beagle_3 for
            // Beagle's slot 3; all 13 use a clip length of 0.5.
            SetField(c, "m_Anim_" + dog, Enumerable.Range(0, 13).Select(i => CostumeLook("m_Anim_" + dog + "_" + i, 0.5f)).ToArray());
        }
        // The costume list fields use Daeng where the icon and look fields above use Normal.
        c.m_List_Daeng_Costume = new List<GameObject>();
        c.m_List_Beagle_Costume = new List<GameObject>();
        c.m_List_French_Costume = new List<GameObject>();
        c.m_List_Schnauzer_Costume = new List<GameObject>();
        PutUnder(c, panel, "m_Costume_NameField", "m_Costume_InfoField", "m_Costume_SkillField", "m_Costume_Count_Text");

        // Owned: the upgrade tab (levelled costumes); not owned: the buy tab.
        c.Upgrade_Btn_Tap = Make("Upgrade_Btn_Tap", panel);
        // The upgrade button carries its own script besides Button and Image; its name repeats on
        // the child made below, but the two are separate objects.
        c.Upgrade_Btn = Make("Upgrade_Btn", c.Upgrade_Btn_Tap.transform, typeof(Button), typeof(Image), typeof(UI_Costume_UpgradeButton));
        var up = c.Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>();
        // The max-level label and the upgradable view are siblings under the button, so each can
        // be shown or hidden without the other.
        up.NonUpgrade_Btn = Label("NonUpgrade_Btn", up.transform, "최대\n레벨").gameObject;
        up.Upgrade_Btn = Make("Upgrade_Btn", up.transform);
        PutUnder(up, up.Upgrade_Btn.transform, "Upgrade_Value", "Upgrade_Price", "Upgrade_Price_Icon");
        c.Buy_Btn_Tap = Make("Buy_Btn_Tap", panel);
        // Index 0 is the single-buy button and index 1 the package button, each with its own
        // UI_Costume_BuyButton.
        c.Buy_Btn = new[] { CaptionButton("Buy_Btn_0", c.Buy_Btn_Tap.transform, "구매", typeof(UI_Costume_BuyButton)),
            CaptionButton("Buy_Btn_1", c.Buy_Btn_Tap.transform, "패키지", typeof(UI_Costume_BuyButton)) };
        foreach (var b in c.Buy_Btn)
        {
            // Each buy script is filled on its own, apart from the menu's Fill at the end.
            Fill(b.GetComponent<UI_Costume_BuyButton>());
        }

        // The collection popup, made on first open.
        c.Panel_Collect = Make("Panel_Collect", c.transform).transform;
        var collect = Prefab("prefab_Collect", typeof(Image), typeof(UI_Popup_CostumeCollect));
        // The popup script points back at its own root object.
        collect.GetComponent<UI_Popup_CostumeCollect>().m_Popup_Collect = collect;
        Label("CollectText", collect.transform, "코스튬 수집 효과: 모은 코스튬 수만큼 공격력과 체력이 증가합니다.");
        c.prefab_Collect = collect;
        Fill(c, "m_Popup_Collect");
    }

    /// <summary>
    /// Builds the costume icon template: the root's own Image is the icon, with two frame sprites
    /// and a selection marker that starts hidden.
    /// </summary>
    static GameObject CostumeIconPrefab()
    {
        var root = Prefab("costumeIcon", typeof(Button), typeof(Image), typeof(CostumeData));
        var icon = root.GetComponent<CostumeData>();
        icon.m_icon = root.GetComponent<Image>();
        icon.sprite_Frame = Assets<Sprite>("sprite_Frame", 2);
        icon.select_Icon = Make("select_Icon", root.transform, typeof(Image));
        icon.select_Icon.SetActive(false);
        Fill(icon);
        return root;
    }

    // ---- treasures ----

    static void TreasureList(Transform canvas)
    {
        var t = MenuOf<UI_TreasureList>(canvas, "m_UI_Treasure", "보물", out var panel);
        // treasurePanel holds the rows, treasureList is the row template, and both tab lists start
        // empty.
        t.treasurePanel = Make("treasurePanel", panel).transform;
        t.treasureList = TreasureRowPrefab();
        t.treasureTaps_Gem = new List<GameObject>();
        t.treasureTaps_RP = new List<GameObject>();
        // Price icons by treasure_money (0 gold bone, 1 ruby); an icon per row of the shipped table
        // (4 gem and 13 material treasures).
        t.m_Icon_Images = Assets<Sprite>("m_Icon_Images", 2);
        t.m_Gem_Icons = Assets<Sprite>("m_Gem_Icons", 4);
        t.m_RP_Icons = Assets<Sprite>("m_RP_Icons", 13);
        // Fill runs after all the sprite arrays are set.
        Fill(t);
    }

    static GameObject TreasureRowPrefab()
    {
        var root = Prefab("treasureList", typeof(Image), typeof(TreasureScrollData));
        var row = root.GetComponent<TreasureScrollData>();
        // The row keeps the upgrade button's Button component, not its object; the price icon,
        // price text and added-value text go under it.
        row.button = CaptionButton("button", root.transform, "강화").GetComponent<Button>();
        PutUnder(row, row.button.transform, "buttonPirce_01_Icon", "buttonPirce_01_Text", "AddValue_Text");
        row.max_button = Label("max_button", root.transform, "MAX").gameObject;
        // The MAX label starts hidden, so a fresh row shows the upgrade button.
        row.max_button.SetActive(false);
        row.UpgradeImages = Assets<Sprite>("UpgradeImages", 2);
        row.m_Btn_Effects = Effect("m_Btn_Effects", 0.5f, root.transform, typeof(Image));
        Fill(row);
        return root;
    }

    // ---- shop ----

    static void ShopList(Transform canvas)
    {
        var shop = MenuOf<UI_ShopList>(canvas, "m_UI_Shop", "상점", out var panel);
        // The IAP script goes on the shop menu object itself, next to UI_ShopList.
        shop.gameObject.AddComponent<IAP>();

        // Five category tabs, each with its caption and panel.
        var names = new[] { "이벤트", "패키지", "루비", "아이템", "프리미엄" };
        // The three arrays fill in step, so index i of each belongs to tab i, and names[i] gives
        // tab i its caption.
        shop.m_Shop_Categorys = new GameObject[5];
        shop.m_Shop_Categorys_Panel = new GameObject[5];
        shop.m_Shop_Category_Names = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            var tab = Make("m_Shop_Categorys_" + i, panel, typeof(Button), typeof(Image), typeof(UI_Shop_Category));
            tab.GetComponent<UI_Shop_Category>().Shop_Category_Icon_Sprites = Assets<Sprite>("Shop_Category_Icon_Sprites", 2);
            shop.m_Shop_Categorys[i] = tab;
            shop.m_Shop_Category_Names[i] = Label("m_Shop_Category_Names_" + i, tab.transform, names[i]);
            shop.m_Shop_Categorys_Panel[i] = Make("m_Shop_Categorys_Panel_" + i, panel);
            // Every category panel starts hidden.
            shop.m_Shop_Categorys_Panel[i].SetActive(false);
        }

        // Rows: event packages and packages in a list, the rest two a row (row panels i / 2).
        shop.m_Panel_EventPackage = Make("m_Panel_EventPackage", shop.m_Shop_Categorys_Panel[0].transform).transform;
        shop.m_Panel_Package = Make("m_Panel_Package", shop.m_Shop_Categorys_Panel[1].transform).transform;
        // Each two-a-row tab gets three row panels, and item i goes to panel i / 2: items 0 to 5
        // land in panels 0, 0, 1, 1, 2, 2.
        shop.m_Panel_Ruby = Enumerable.Range(0, 3).Select(i => Make("m_Panel_Ruby_" + i, shop.m_Shop_Categorys_Panel[2].transform).transform).ToArray();
        shop.m_Panel_Item = Enumerable.Range(0, 3).Select(i => Make("m_Panel_Item_" + i, shop.m_Shop_Categorys_Panel[3].transform).transform).ToArray();
        shop.m_Panel_Premium = Enumerable.Range(0, 3).Select(i => Make("m_Panel_Premium_" + i, shop.m_Shop_Categorys_Panel[4].transform).transform).ToArray();
        shop.m_List_EventPacakge = new List<GameObject>();
        shop.m_List_Pacakge = new List<GameObject>();
        shop.m_List_Ruby = new List<GameObject>();
        shop.m_List_Item = new List<GameObject>();
        shop.m_List_Premium = new List<GameObject>();
        // One sprite a row of the shop table (4 event packages, 4 packages, 6 of each other tab).
        shop.m_Sprite_EventPackage = Assets<Sprite>("m_Sprite_EventPackage", 4);
        shop.m_Sprite_Package = Assets<Sprite>("m_Sprite_Package", 4);
        // Six sprites per two-a-row tab fill exactly the three row panels at two per panel.
        shop.m_Sprite_Ruby = Assets<Sprite>("m_Sprite_Ruby", 6);
        shop.m_Sprite_Item = Assets<Sprite>("m_Sprite_Item", 6);
        shop.m_Sprite_Premium = Assets<Sprite>("m_Sprite_Premium", 6);
        shop.m_Sprite_Premium_Price = Assets<Sprite>("m_Sprite_Premium_Price", 2);

        // BuyButton index 0 has the buy caption and index 1 the purchased caption; both are made
        // as siblings on the row.
        shop.m_prefab_EventPackage = ShopRow<UI_Shop_EventPackage>("m_prefab_EventPackage", r =>
        {
            r.BuyButton = new[] { CaptionButton("BuyButton_0", r.transform, "구매"), CaptionButton("BuyButton_1", r.transform, "구매 완료") };
            r.EventLine_Spirtes = Assets<Sprite>("EventLine_Spirtes", 2);
        });
        // The price Text exists only once ShopRow has filled the row, so its currency prefix is
        // set afterward.
        shop.m_prefab_EventPackage.GetComponent<UI_Shop_EventPackage>().EventPackage_Price.text = "₩ ";
        shop.m_prefab_Package = ShopRow<UI_Shop_Package>("m_prefab_Package", r =>
            r.BuyButton = new[] { CaptionButton("BuyButton_0", r.transform, "구매"), CaptionButton("BuyButton_1", r.transform, "구매 완료") });
        shop.m_prefab_Package.GetComponent<UI_Shop_Package>().Package_Price.text = "₩ ";
        shop.m_prefab_Ruby = ShopRow<UI_Shop_Ruby>("m_prefab_Ruby", r =>
        {
            // The bonus text sits inside its Image badge, so hiding the badge hides the text.
            r.m_Ruby_Value_Bonus = Make("m_Ruby_Value_Bonus", r.transform, typeof(Image));
            r.Ruby_Value_Bonus = Add<Text>("Ruby_Value_Bonus", r.m_Ruby_Value_Bonus.transform);
        });
        shop.m_prefab_Ruby.GetComponent<UI_Shop_Ruby>().Ruby_Price.text = "₩ ";
        // One ad row prefab serves the ruby ad and the gold and key ads.
        shop.m_prefab_Ads_Ruby = ShopRow<UI_Shop_Ads>("m_prefab_Ads_Ruby");
        shop.m_prefab_Item = ShopRow<UI_Shop_Items>("m_prefab_Item");
        shop.m_prefab_Premium = ShopRow<UI_Shop_Premium>("m_prefab_Premium");
        // Fill on the shop runs once all panels, lists, sprites and row templates are set.
        Fill(shop);

        // The confirm popup of ruby and ticket goods, made on first use; the reward popup of ads.
        var buy = Add<UI_Shop_Buy>("UI_Shop_Buy", canvas);
        // This popup template belongs to UI_Shop_Buy, a separate object on the canvas, and is not
        // part of the shop panel.
        var popup = Prefab("prefab_Popup_buy", typeof(Image), typeof(UI_Popup_Shop_Buy));
        Label("BuyText", popup.transform, "구매하시겠습니까?");
        // The buy and cancel buttons are stored in no field; they are reached only as children of
        // the template.
        CaptionButton("Buy_Item", popup.transform, "구매");
        CaptionButton("Cancle", popup.transform, "취소");
        buy.prefab_Popup_buy = popup;

        var confirm = Add<UI_Popup_Confirm>("UI_Popup_Confirm", canvas);
        confirm.m_Popup_Confirm = Make("m_Popup_Confirm", confirm.transform, typeof(Image));
        // The reward popup starts hidden; its value text and icon are made under it.
        confirm.m_Popup_Confirm.SetActive(false);
        Label("ConfirmText", confirm.m_Popup_Confirm.transform, "보상을 받았습니다");
        PutUnder(confirm, confirm.m_Popup_Confirm.transform, "m_Popup_Confirm_Value");
        confirm.m_Popup_Confirm_Value_Icon = Make("m_Popup_Confirm_Value_Icon", confirm.m_Popup_Confirm.transform, typeof(Image));
        // Three reward icon sprites.
        confirm.reward_Icons = Assets<Sprite>("reward_Icons", 3);
    }

    /// <summary>A shop row prefab (PrefabOf with a Button); set what Fill cannot, then Fill.</summary>
    static GameObject ShopRow<T>(string name, Action<T> set = null) where T : Component =>
        PrefabOf<T>(name, null, r => { r.gameObject.AddComponent<Button>(); set?.Invoke(r); }).gameObject;

    // ---- challenge ----

    static void ChallengeList(Transform canvas)
    {
        var ch = MenuOf<UI_ChallengeList>(canvas, "m_UI_Challenge", "도전", out var panel);
        // The key timer text sits on the panel, so it is inactive while the menu is closed.
        ch.keytimeText = Add<Text>("keytimeText", panel);

        // Each challenge goes under the panel with an m_Type that matches its slot in
        // m_ChallengeLists: tower 0, thief cat 1.
        var tower = Add<UI_Challenge_Tower>("m_ChallengeLists_0", panel);
        Label("TowerName", tower.transform, "도전의 탑");
        tower.m_Type = 0;
        // The tower gets a single reward icon; the thief cat sets no sprites before its Fill.
        tower.Reward_Icon_Sprites = Assets<Sprite>("Reward_Icon_Sprites", 1);
        Fill(tower);

        var cat = Add<UI_Challenge_ThiefCat>("m_ChallengeLists_1", panel);
        Label("ThiefCatName", cat.transform, "도둑 고양이");
        cat.m_Type = 1;
        Fill(cat);

        // Array order must follow m_Type: index 0 the tower, index 1 the thief cat.
        ch.m_ChallengeLists = new[] { tower.gameObject, cat.gameObject };
        Fill(ch);
    }
}
