/*
 * Builds the main scene's battle: MainBattle lays out the camera, the HUD, the four dogs and the
 * GameManager, then calls BossArena, Map and Pools, the tap system, Buffs and the cut-ins, and
 * returns the GameManager. Order matters where one builder reads another's result: BossArena takes
 * the boss HP bar from the party, and Map gets the arena through BossArena's out parameter, so the
 * map and monster managers share one arena and one boss. MonsterEffects and DamageFonts also serve
 * the dungeon scene, which calls DamageFonts with no extra fonts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
    // The dog order of the party and every menu: 0 Daeng, 1 Beagle, 2 French, 3 Schnauzer.
    static readonly string[] DogNames = { "Daeng", "Beagle", "French", "Schnauzer" };
    /// <summary>
    /// Parallel to DogNames: index 2 builds the object French with French_Battle, so both arrays
    /// must keep the same order.
    /// </summary>
    static readonly Type[] DogBattles = { typeof(Daeng_Battle), typeof(Beagle_Battle), typeof(French_Battle), typeof(Schnauzer_Battle) };

    /// <summary>The game manager, the party, the map, monsters, pools, taps, buffs and the HUD.</summary>
    static GameManager MainBattle(Transform canvas)
    {
        // The camera follows the lead dog; a full-screen collider under it shows the touch ripple.
        var cam = MainCamera(new Vector3(0, 0, -10));
        var camMove = cam.AddComponent<CameraMove>();
        // Two background images on the canvas, handed to the camera mover.
        camMove.m_Background = Parts<Image>("m_Background", 2, canvas);
        var touch = Make("TouchPanel", cam.transform, typeof(BoxCollider2D), typeof(GoldRayCast));
        // The panel is a camera child at local z 10; with the camera at z -10 it sits at world z
        // 0, beside the dogs, and moves with the camera.
        touch.transform.localPosition = new Vector3(0, 0, 10);
        // A 30 by 40 box receives the touches.
        touch.GetComponent<BoxCollider2D>().size = new Vector2(30, 40);

        // HUD: currencies, stage and boss counters, the party's HP bar and its warnings.
        var top = Make("UI_TopPanel", canvas, typeof(UI_TopPanel)).transform;
        var user = Add<UserDataScript>("UserDataScript", canvas);
        user.t_Gold = Label("t_Gold", top, "0");
        user.t_Gem = Label("t_Gem", top, "0");
        user.t_ResetPoint = Label("t_ResetPoint", top, "0");
        user.t_Goldbone = Label("t_Goldbone", top, "0");
        // The gold key counter shows a count out of 10.
        user.t_Goldkey = Label("t_Goldkey", top, "0/10");
        user.t_Ticket = Label("t_Ticket", top, "0");
        // The top panel and the user data share one gold label.
        top.GetComponent<UI_TopPanel>().t_Gold = user.t_Gold;

        var hpBar = Fill(Add<DaengHpBar>("DaengHpBar", canvas));
        var warning = Add<Daeng_Warning>("Daeng_Warning", canvas);
        warning.m_waring = Many("m_waring", 2, warning.transform, typeof(Image));
        var bossBar = Fill(Add<MonsterHpBar_Boss>("MonsterHpBar_Boss", canvas));
        bossBar.gameObject.SetActive(false);

        // The party: four dogs, each with its status, battle script, animator and shadow.
        var party = Add<DaengDaengScript>("DaengDaengScript", null);
        var startBlock = Make("StartBlock", party.transform);
        // StartBlock sits at (0, -3.5); every shadow takes it as its block.
        startBlock.transform.position = new Vector3(0, -3.5f, 0);
        var dogs = new List<GameObject>();
        var shadows = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            var dog = Make(DogNames[i], party.transform, typeof(DaengStatus), DogBattles[i], typeof(SpriteRenderer), typeof(Animator));
            // All dogs start on one spot, z -0.1 putting them a little nearer the camera than
            // objects at z 0.
            dog.transform.position = new Vector3(0, -1.7f, -0.1f);
            dog.GetComponent<DaengStatus>().m_index = i;
            // Idle loops; Attack and Critical are single clips of 0.4 and 0.5.
            Animate(dog, Loop("Idle"), Clip("Attack", 0.4f), Clip("Critical", 0.5f));
            var shadow = Make("Shadow", dog.transform, typeof(SpriteRenderer), typeof(DaengShadow));
            shadow.GetComponent<DaengShadow>().block = startBlock;
            dogs.Add(dog);
            shadows.Add(shadow);
        }
        // dogs[0], Daeng in DogNames order, is both the camera's target and the party's lead dog.
        camMove.daengdaeng = dogs[0];
        party.m_camera = camMove;
        party.m_DaengDaeng = dogs[0];
        party.m_Dogs = dogs;
        party.m_Dogs_Shadow = shadows;
        party.m_ShadowAlpha = 0.5f;
        party.dogsHpBar = hpBar.gameObject;
        // Set before BossArena, which hands this same bar to the boss.
        party.monsterHpBar_Boss = bossBar.gameObject;
        // Until the first fight, the monster bar is an idle one (DaengBattle takes the monster's).
        party.monsterHpBar = Fill(Add<MonsterHpBar>("monsterHpBar", party.transform)).gameObject;
        party.monsterHpBar.SetActive(false);
        // The sandbag here is only an empty object.
        party.m_Sandback = Make("m_Sandback", party.transform);

        // The game manager: fades, stage labels, the death popup and the portal.
        var gm = Add<GameManager>("GameManager", canvas);
        gm.m_Camera = cam;
        gm.m_fade = Add<Image>("m_fade", canvas);
        // Both fades start as transparent black.
        gm.m_fade.color = new Color(0, 0, 0, 0);
        gm.m_reset_fade = Add<Image>("m_reset_fade", canvas);
        gm.m_reset_fade.color = new Color(0, 0, 0, 0);
        gm.t_StageCount = Label("t_StageCount", top, "STAGE 1");
        gm.t_BossCount = Label("t_BossCount", top, "0 / 10");
        gm.m_UI_DeadPopup = Make("m_UI_DeadPopup", canvas, typeof(Image));
        Label("DeadText", gm.m_UI_DeadPopup.transform, "멍멍이들이 쓰러졌어요…");
        gm.m_Dead_Daeng = Make("m_Dead_Daeng", gm.m_UI_DeadPopup.transform, typeof(Image), typeof(Animator));
        Animate(gm.m_Dead_Daeng, Clip("Dead", 1f));
        gm.m_Dead_Effects = Many("m_Dead_Effects", 2, gm.m_UI_DeadPopup.transform, typeof(Image));
        // The death popup is hidden after its children are built; they keep their own active
        // state.
        gm.m_UI_DeadPopup.SetActive(false);
        gm.m_Portal = Make("m_Portal", null, typeof(SpriteRenderer), typeof(Animator));
        Fill(gm, "m_UI_Popup_Reset");

        // BossArena runs after the boss bar is set and before Map, which reads the arena and its
        // boss through the out parameter.
        BossArena(party, out var arena);
        Map(cam, arena);
        Pools(canvas);

        // Taps: the clicker with its three modes and gauge, and the mode buttons.
        var clicker = Add<MainClickerSystem>("MainClickerSystem", canvas);
        // The clicker is its own tap panel.
        clicker.Tap_Panel = clicker.transform;
        // One icon per tap mode, three in all.
        clicker.Tap_Skill_Icon = Many("Tap_Skill_Icon", 3, clicker.transform, typeof(Image));
        clicker.Tap_Effect = Effect("Tap_Effect", 0.3f, clicker.transform, typeof(Image));
        // Dog positions in party order, Daeng first.
        clicker.dogsPos = dogs.Select(d => d.transform).ToArray();
        clicker.Tap_Bar = Add<Image>("Tap_Bar", clicker.transform);
        // The tap gauge starts empty.
        clicker.Tap_Bar.fillAmount = 0;
        Fill(clicker);
        var tapSkill = Add<UI_TapSkill>("UI_TapSkill", canvas);
        tapSkill.m_curIcon_sprite = Assets<Sprite>("m_curIcon_sprite", 3);
        tapSkill.m_TapSkillList = Many("m_TapSkillList", 3, tapSkill.transform, typeof(Button)).ToList();
        // The on/off list holds the Image of each button, in the same order as m_TapSkillList.
        tapSkill.m_TapSkillList_OnOff = tapSkill.m_TapSkillList.Select(b => b.GetComponent<Image>()).ToList();
        Fill(tapSkill);

        Buffs(canvas);

        // Cut-ins, the boss banner, tips and the back-key popup.
        var encount = Add<BossEncount>("BossEncount", canvas);
        encount.Panel_Encount = Make("Panel_Encount", encount.transform, typeof(Image));
        Label("EncountText", encount.Panel_Encount.transform, "보스 등장!");
        // The banner and the boss image both start hidden.
        encount.Panel_Encount.SetActive(false);
        encount.Image_Boss = Make("Image_Boss", encount.transform, typeof(Image), typeof(BossEncountImageChange));
        encount.Image_Boss.GetComponent<BossEncountImageChange>().encountImage = Assets<Sprite>("encountImage", 2);
        encount.Image_Boss.SetActive(false);
        Fill(encount);
        var cutScene = Add<SkillCutScene>("SkillCutScene", canvas);
        cutScene.m_CutScene = Make("m_CutScene", cutScene.transform, typeof(SkillCutSceneData));
        // The cut-in starts 600 canvas units left of its parent.
        cutScene.m_CutScene.transform.localPosition = new Vector3(-600, 0, 0);
        cutScene.m_CutScene.GetComponent<SkillCutSceneData>().m_CutSceneImg = Add<Image>("m_CutSceneImg", cutScene.m_CutScene.transform);
        cutScene.m_CutScene.SetActive(false);
        // Two fields share the name m_CutSceneImg: the data's is the Image above, the cut-scene's
        // is these four sprites.
        cutScene.m_CutSceneImg = Assets<Sprite>("m_CutSceneImg", 4);
        Add<TipManager>("TipManager", canvas).tipline = Label("tipline", canvas, "");
        ExitPopup(canvas);

        // These three get no fields set here.
        Add<GameTestScript>("GameTestScript", null);
        Add<AcheivementManager>("AcheivementManager", null);
        Add<ADX>("ADX", null);
        return gm;
    }

    /// <summary>The boss arena: tiles that drop in shuffled, the four dog spots, the boss and its portal.</summary>
    static void BossArena(DaengDaengScript party, out MapList_Boss arena)
    {
        arena = Add<MapList_Boss>("MapPattern_Boss", null);
        var t = arena.transform;
        arena.maps = new List<GameObject>();
        arena.m_normalBlock = new List<GameObject>();
        arena.m_posBlock = new List<GameObject>();
        arena.moveBlock = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            // The dogs stand in a line down-left of the boss, lead dog nearest.
            var at = new Vector3(-1.06f * (i + 1), -0.544f * (i + 1), 0);
            // Spot i sits i + 1 steps down-left: spot 0 at (-1.06, -0.544), spot 3 at (-4.24,
            // -2.176); each posBlock has a moveBlock on the same spot.
            arena.m_posBlock.Add(Make("m_posBlock_" + i, t, typeof(SpriteRenderer), typeof(TileData_Boss)));
            arena.m_posBlock[i].transform.localPosition = at;
            arena.moveBlock.Add(Make("moveBlock_" + i, t));
            arena.moveBlock[i].transform.localPosition = at;
        }
        for (int i = 0; i < 8; i++)
        {
            arena.m_normalBlock.Add(Make("m_normalBlock_" + i, t, typeof(SpriteRenderer), typeof(TileData_Boss)));
            // Columns come from i % 4 at x -1.06, 0, 1.06, 2.12; rows rise 0.544 for i / 4, plus
            // 0.544 more for odd i, so block 5 lands at (0, 1.088) and block 0 at (-1.06, 0).
            arena.m_normalBlock[i].transform.localPosition = new Vector3(1.06f * (i % 4) - 1.06f, 0.544f * (i / 4) + (i % 2) * 0.544f, 0);
        }
        // Twelve blocks, the eight normal ones first, then the four dog spots.
        arena.m_Blocks = arena.m_normalBlock.Concat(arena.m_posBlock).ToList();
        arena.Active_Object = Make("Active_Object", t, typeof(SpriteRenderer));
        arena.Active_Object_2 = Make("Active_Object_2", t, typeof(SpriteRenderer));
        arena.boss_Portal = Make("boss_Portal", t, typeof(SpriteRenderer), typeof(Animator));
        // The portal stands one step past the last dog spot, at x -5.3 and y -2.72 + 1.8 = -0.92.
        arena.boss_Portal.transform.localPosition = new Vector3(-1.06f * 5, -0.544f * 5 + 1.8f, 0);
        arena.boss_Portal.SetActive(false);

        var boss = Make("m_Boss", t, typeof(MonsterStatus), typeof(SpriteRenderer), typeof(Animator));
        var status = boss.GetComponent<MonsterStatus>();
        // Reads party.monsterHpBar_Boss, so the party must be wired before this call.
        status.m_HpBar = party.monsterHpBar_Boss;
        MonsterEffects(status);
        boss.SetActive(false);
        arena.m_Boss = boss;
        // The party gets the very list the arena holds, not a copy.
        party.bossBattleBlock = arena.moveBlock;
        // The arena starts inactive, and its boss and portal with it.
        arena.gameObject.SetActive(false);
    }

    /// <summary>The path's map (themes, backgrounds) and the monsters of each world.</summary>
    static void Map(GameObject cam, MapList_Boss arena)
    {
        var map = Add<MapDataManager>("MapDataManager", null);
        // Three block sprites per world for the path.
        map.Stage_Blocks_Grass = Assets<Sprite>("Stage_Blocks_Grass", 3);
        map.Stage_Blocks_Ice = Assets<Sprite>("Stage_Blocks_Ice", 3);
        map.Stage_Blocks_lava = Assets<Sprite>("Stage_Blocks_lava", 3);
        map.Stage_Blocks_Jungle = Assets<Sprite>("Stage_Blocks_Jungle", 3);
        map.Stage_Blocks_Sky = Assets<Sprite>("Stage_Blocks_Sky", 3);
        map.Stage_Blocks_Xmas = Assets<Sprite>("Stage_Blocks_Xmas", 3);
        // Two background renderers under the camera, so they follow it.
        map.m_Backgrounds = Many("m_Backgrounds", 2, cam.transform, typeof(SpriteRenderer));
        map.sprite_Backgrounds = Assets<Sprite>("sprite_Backgrounds", 6);
        map.MapPattern_Boss = arena.gameObject;
        map.curBossMap = arena.gameObject;
        // SetField fills a field by its composed name, so each world's spelling here must match
        // the field's, e.g. Lava gives m_Boss_Blocks_Lava and m_Boss_Backs_Lava.
        foreach (var world in new[] { "Grass", "Ice", "Lava", "Jungle", "Sky", "Xmas" })
        {
            // Three boss blocks and two boss backgrounds per world.
            SetField(map, "m_Boss_Blocks_" + world, Assets<Sprite>("m_Boss_Blocks_" + world, 3));
            SetField(map, "m_Boss_Backs_" + world, Assets<Sprite>("m_Boss_Backs_" + world, 2));
        }

        var monsters = Add<MapMonsterManager>("MapMonsterManager", null);
        monsters.m_Mimic = Assets<Sprite>("m_Mimic", 1);
        monsters.m_Mimic_Anim = Controllers("m_Mimic_Anim", 1);
        for (int w = 1; w <= 6; w++)
        {
            // Six monsters a world: indices 3 to 5 are the tacos.
            SetField(monsters, "Stage_" + w + "_Monsters", Assets<Sprite>("Stage_" + w + "_Monsters", 6));
            SetField(monsters, "Stage_" + w + "_Monsters_Anim", Controllers("Stage_" + w + "_Monsters_Anim", 6));
        }
        // The monster manager's boss is the same object as the arena's.
        monsters.m_Boss = arena.m_Boss;
        monsters.boss_Monsters = Assets<Sprite>("boss_Monsters", 6);
        monsters.boss_Monsters_Anim = Controllers("boss_Monsters_Anim", 6);
        monsters.m_BossPosition = Make("m_BossPosition", arena.transform).transform;
        // The boss stands at (1.06, 1.4) inside the arena.
        monsters.m_BossPosition.localPosition = new Vector3(1.06f, 1.4f, 0);
    }

    /// <summary>The pools and their prefabs: tiles, monsters, items, gold, effects and numbers.</summary>
    static void Pools(Transform canvas)
    {
        var maps = Add<Pooling_Map>("Pooling_Map", null);
        maps.m_StagePanel = maps.transform;
        maps.m_Block = Prefab("Block", typeof(TileData), typeof(SpriteRenderer));

        var monsters = Add<Pooling_Monster>("Pooling_Monster", null);
        monsters.m_MonsterPanel = monsters.transform;
        monsters.m_Monster = Prefab("Monster", typeof(MonsterStatus), typeof(SpriteRenderer), typeof(Animator));
        Animate(monsters.m_Monster, Loop("Idle"));
        var status = monsters.m_Monster.GetComponent<MonsterStatus>();
        // Each pooled monster carries its own hidden HP bar, unlike the arena boss, which uses the
        // shared boss bar.
        status.m_HpBar = Fill(Add<MonsterHpBar>("m_HpBar", monsters.m_Monster.transform)).gameObject;
        status.m_HpBar.SetActive(false);
        MonsterEffects(status);

        var items = Add<Pooling_Item>("Pooling_Item", null);
        // Every item panel is the pool's own transform; only GetRuby_Panel sits on the canvas.
        items.DropItemPanel = items.Panel_Skill_Healbread = items.TapItemPanel = items.transform;
        items.Panel_Block_Gold = items.Panel_Block_Soulstone = items.Panel_Block_Ruby = items.Panel_Block_Goldbone = items.transform;
        items.GetRuby_Panel = Make("GetRuby_Panel", canvas).transform;
        items.m_drop_gold = Prefab("DropGold", typeof(DropGoldData));
        // A gold drop holds 19 coins, a tap drop 14.
        items.m_drop_gold.GetComponent<DropGoldData>().golds = Coins(items.m_drop_gold, 19);
        items.m_tap_gold = Prefab("TapGold", typeof(TapGoldData));
        items.m_tap_gold.GetComponent<TapGoldData>().golds = Coins(items.m_tap_gold, 14);
        items.m_skill_healbread = Prefab("Healbread", typeof(SpriteRenderer), typeof(Skill_Healbread));
        items.m_block_gold = BlockItem("Block_Gold");
        items.m_block_soulstone = BlockItem("Block_Soulstone");
        items.m_block_ruby = BlockItem("Block_Ruby");
        items.m_block_goldbone = BlockItem("Block_Goldbone");
        items.prefab_GetRuby = Prefab("GetRuby", typeof(GetRubyEffect));
        var ruby = items.prefab_GetRuby.GetComponent<GetRubyEffect>();
        ruby.Rubys = Many("Ruby", 5, items.prefab_GetRuby.transform, typeof(Image)).ToList();
        // Five ruby slots spaced 30 apart at height 40: x -60, -30, 0, 30, 60.
        ruby.pos = Enumerable.Range(0, 5).Select(i => new Vector2(-60 + 30 * i, 40)).ToList();
        ruby.Reward = Label("Reward", items.prefab_GetRuby.transform, "");

        var effects = Add<Pooling_Effect>("Pooling_Effect", null);
        effects.m_EffectPanel = effects.m_SkillPanel = effects.transform;
        effects.prefab_Effect_Touch = Prefab("Effect_Touch", typeof(SpriteRenderer), typeof(TouchEffectScript));
        effects.prefab_Effect_Lighting = Effect("Effect_Lighting", 0.3f);
        effects.prefab_Effect_Daeng_Attack = Effect("Effect_Daeng_Attack", 0.3f);
        effects.prefab_Effect_Daeng_Critical = Effect("Effect_Daeng_Critical", 0.4f);
        effects.prefab_Effect_Heal = Effect("Effect_Heal", 0.5f);
        effects.prefab_Effect_Heal_Max = Effect("Effect_Heal_Max", 0.6f);
        effects.prefab_Effect_Char_Move = Effect("Effect_Char_Move", 0.3f);
        effects.prefab_Skill_Money = Effect("Skill_Money", 1f);
        effects.prefab_Skill_Threat = Effect("Skill_Threat", 1f);
        effects.prefab_Skill_Bash = Effect("Skill_Bash", 0.6f);
        effects.prefab_Skill_Meteo = Prefab("Skill_Meteo", typeof(SkillEffects_Meteo));
        var meteo = effects.prefab_Skill_Meteo.GetComponent<SkillEffects_Meteo>();
        meteo.skill_Meteo = effects.prefab_Skill_Meteo;
        // Built like the dungeon meteor but with SkillEffects_Meteo; meteo.transform is the prefab
        // root, so the stones hang from it.
        meteo.m_Meteo = Many("m_Meteo", 3, meteo.transform, typeof(SpriteRenderer), typeof(Animator));
        foreach (var m in meteo.m_Meteo)
        {
            Animate(m, Clip("Explosion", 0.5f));
        }
        meteo.m_Meteo_Stone = new Sprite("m_Meteo_Stone");

        // The extra name adds the field prefab_DamageFont_TapAtk beside the four standard fonts.
        var fonts = DamageFonts("DamageFont_TapAtk");
        // Replaces the gold panel that DamageFonts set to the pool's own transform with a canvas
        // child.
        fonts.m_GoldFontPanel = Make("m_GoldFontPanel", canvas).transform;
        fonts.prefab_GoldFont = Prefab("GoldFont", typeof(Text), typeof(TapGoldFont));
    }

    /// <summary>The three timed buffs with their icons and labels, and the ad buff popups.</summary>
    static void Buffs(Transform canvas)
    {
        var buffs = Add<BuffSystem>("BuffSystem", canvas);
        // Three slots, by index: Speed, Atk, Gold.
        buffs.Buffs = new GameObject[3];
        var kinds = new[] { "Speed", "Atk", "Gold" };
        for (int i = 0; i < 3; i++)
        {
            var buff = buffs.Buffs[i] = Make("Buff_" + kinds[i], buffs.transform);
            // Fields are found by composed name: for i = 1 these are buff_Icon_Atk,
            // buff_Sprite_Atk, buff_Atk_Rate_Text starting at x2 and buff_Atk_Time_Text starting
            // at Off.
            SetField(buffs, "buff_Icon_" + kinds[i], Add<Image>("buff_Icon_" + kinds[i], buff.transform));
            SetField(buffs, "buff_Sprite_" + kinds[i], Assets<Sprite>("buff_Sprite_" + kinds[i], 2));
            SetField(buffs, "buff_" + kinds[i] + "_Rate_Text", Label("buff_" + kinds[i] + "_Rate_Text", buff.transform, "x2"));
            SetField(buffs, "buff_" + kinds[i] + "_Time_Text", Label("buff_" + kinds[i] + "_Time_Text", buff.transform, "Off"));
        }
        // The popup panel is a canvas child.
        buffs.popup_panel = Make("popup_panel", canvas).transform;
        buffs.prefab_Popup_Buff = Prefab("Popup_Buff", typeof(Image), typeof(UI_AdsBuff));
        buffs.prefab_Popup_Buff.GetComponent<UI_AdsBuff>().AdsContent = Label("AdsContent", buffs.prefab_Popup_Buff.transform, "");
        buffs.prefab_Popup_Buff_Confirm = Prefab("Popup_Buff_Confirm", typeof(Image));
        Label("ConfirmText", buffs.prefab_Popup_Buff_Confirm.transform, "버프가 이미 적용 중입니다");
    }

    /// <summary>A monster's death, stun and curse effects, hidden until used.</summary>
    static void MonsterEffects(MonsterStatus status)
    {
        // The effects are children of the monster, so they move with it.
        status.Effect_Dead = Make("Effect_Dead", status.transform, typeof(SpriteRenderer), typeof(Animator));
        Animate(status.Effect_Dead, Clip("Dead", 0.8f));
        status.Effect_Sturn = Make("Effect_Sturn", status.transform, typeof(SpriteRenderer));
        status.Effect_Curse = Make("Effect_Curse", status.transform, typeof(SpriteRenderer));
        foreach (var e in new[] { status.Effect_Dead, status.Effect_Sturn, status.Effect_Curse })
        {
            e.SetActive(false);
        }
    }

    /// <summary>The number pool with its damage and heal fonts, and more fonts (prefab_ + name) if named.</summary>
    static Pooling_DamageFont DamageFonts(params string[] more)
    {
        var fonts = Add<Pooling_DamageFont>("Pooling_DamageFont", null);
        // Both number panels start as the pool's own transform; a caller may replace them
        // afterwards.
        fonts.m_DamageFontPanel = fonts.m_GoldFontPanel = fonts.transform;
        // Four standard fonts, then any extra; each fills prefab_ plus its name, so HealFont goes
        // to prefab_HealFont.
        foreach (var name in new[] { "DamageFont", "DamageFont_Critical", "Skill_DamageFont", "HealFont" }.Concat(more))
        {
            SetField(fonts, "prefab_" + name, Prefab(name, typeof(Text), typeof(MainDamageFont)));
        }
        return fonts;
    }

    /// <summary>A path item (gold, soul stone, ruby, gold bone) with its pick-up sparkle.</summary>
    static GameObject BlockItem(string name)
    {
        var go = Prefab(name, typeof(SpriteRenderer), typeof(BlockItemData));
        // The sparkle is a child of the item prefab.
        go.GetComponent<BlockItemData>().GetEffect = Effect("GetEffect", 0.4f, go.transform);
        return go;
    }

    /// <summary>n spinning coins under a gold drop, hidden until dropped.</summary>
    static List<GameObject> Coins(GameObject drop, int n)
    {
        // Coins come back in creation order, each spinning and hidden.
        var coins = Many("gold", n, drop.transform, typeof(SpriteRenderer), typeof(Animator)).ToList();
        foreach (var c in coins)
        {
            Animate(c, Loop("Spin"));
            c.SetActive(false);
        }
        return coins;
    }
}
