/*
 * Builds the dungeon scene out of plain GameObjects, setting by hand every field its game scripts
 * read, through the SceneKit helpers and the shared builders of Scenes. DungeonScene creates the
 * camera, canvas and gate, then the user data, which copies the chosen dungeon, floor and play
 * time from the previous scene's UserDataScript. It then builds the services and pools, the
 * DungeonManager, and last the party, monsters, skills and result popups. Monsters and their
 * effects are left inactive as they are built; only the sandbag is switched back on here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
    // Slots of each dog's costume list (CostumeDataJson: 1 basic + 8 normal + 4 special).
    const int DungeonCostumeSlots = 13;

    /// <summary>Scene_02_Dungeon: the challenge tower (type 0) or the thief cat (type 1), as
    /// UserDataScript.m_selectDungeon says; the party on the left, the monsters on the right, the
    /// four dungeon skills, the result popup, pause and the ad bonus.</summary>
    static void DungeonScene()
    {
        MainCamera(new Vector3(0, 0, -10)).AddComponent<Dungeon_Camera>();
        // The canvas has no parent; every UI piece below hangs from it.
        var canvas = Make("Canvas", null).transform;
        // The gate comes in closed; DungeonManager opens it.
        Gate(canvas, closed: true);

        DungeonUserData(canvas);
        DungeonServices(canvas);
        var manager = Add<DungeonManager>("DungeonManager", canvas);
        manager.stage_Text = Label("stage_Text", canvas, "");
        manager.timeText = Label("timeText", canvas, "");
        manager.get_goldbone = Make("get_goldbone", canvas, typeof(Image));
        Label("goldbone_Text", manager.get_goldbone.transform, "0");
        // The background is a world sprite, so it is made outside the canvas.
        manager.m_Background = Make("m_Background", null, typeof(SpriteRenderer));
        manager.sprite_Backgrounds = Assets<Sprite>("sprite_Backgrounds", 2);
        manager.m_waveFade = Add<Image>("m_waveFade", canvas);
        // The wave fade starts as fully transparent black.
        manager.m_waveFade.color = new Color(0, 0, 0, 0);
        // A zero size makes this the sandbag: no Monster tag and no collider, placed at (10, 1.4)
        // with index 0.
        manager.m_Sandback = DungeonMonster("m_Sandback", 0, null, new Vector2(10, 1.4f), Vector2.zero);
        // DungeonMonster leaves every monster inactive, so the sandbag alone is switched back on
        // here.
        manager.m_Sandback.SetActive(true);
        Fill(manager);

        DungeonParty(canvas);
        DungeonMonsters(canvas);
        DungeonSkills(canvas);
        DungeonResult(canvas, manager);
    }

    /// <summary>The dungeon's UserDataScript: the wallet from the saved user data, and the dungeon and
    /// floor chosen in the challenge menu, read off the scene before's UserDataScript (gone with its
    /// scene, its fields still readable), as Unity carries that object's state into this scene.</summary>
    static void DungeonUserData(Transform canvas)
    {
        // Taken before the new script is added; when it is null, the dungeon, floor and play time
        // stay as UserData_Initialize leaves them.
        var before = UserDataScript.instance;
        var user = Fill(Add<UserDataScript>("UserDataScript", canvas));
        user.UserData_Initialize();
        // The wallet labels are the main scene's top bar; this scene does not show them.
        foreach (var label in user.GetComponentsInChildren<Text>())
        {
            label.gameObject.SetActive(false);
        }
        // The is null test skips Unity's overloaded equality, under which a destroyed object
        // compares equal to null, so the old scene's script still counts here and its fields are
        // copied.
        if (!(before is null))
        {
            user.m_selectDungeon = before.m_selectDungeon;
            user.m_Challenge_Level = before.m_Challenge_Level;
            user.PlayTime = before.PlayTime;
        }
    }

    /// <summary>Buffs, the effect and number pools, the back key and the tap ray.</summary>
    static void DungeonServices(Transform canvas)
    {
        var buff = Add<BuffSystem>("BuffSystem", canvas);
        buff.buff_Sprite_Speed = Assets<Sprite>("buff_Sprite_Speed", 2);
        buff.buff_Sprite_Atk = Assets<Sprite>("buff_Sprite_Atk", 2);
        buff.buff_Sprite_Gold = Assets<Sprite>("buff_Sprite_Gold", 2);
        Fill(buff, "prefab_Popup_Buff", "m_Popup_Buff", "prefab_Popup_Buff_Confirm", "m_Popup_Buff_Confirm");

        // A world-space canvas at 1/100: the skills place and size their effects in canvas units.
        var effects = Add<Pooling_Effect>("Pooling_Effect", null);
        // At 0.01 scale, 100 canvas units make one world unit: an effect placed 250 units from the
        // root lands 2.5 units away in the world.
        effects.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        // Effects and skills share the scaled root, so both are placed in canvas units.
        effects.m_EffectPanel = effects.m_SkillPanel = effects.transform;
        effects.prefab_Effect_Daeng_Attack = Effect("Effect_Daeng_Attack", 0.4f);
        effects.prefab_Effect_Daeng_Critical = Effect("Effect_Daeng_Critical", 0.4f);
        effects.prefab_Effect_Heal = Effect("Effect_Heal", 0.4f);
        effects.prefab_Skill_Meteo = DungeonMeteo();
        // Money passes no end event and hides itself; Threat and Bash get the end event name
        // exactly as spelled here.
        effects.prefab_Skill_Money = DungeonSkillEffect<Dungeon_Skill_02_Moneybomb>("Skill_Money", (s, root) => s.skill_Moneybomb = root, null);
        effects.prefab_Skill_Threat = DungeonSkillEffect<Dungeon_Skill_03_Threat>("Skill_Threat", (s, root) => s.skill_Threat = root, "AcitveFalse");
        effects.prefab_Skill_Bash = DungeonSkillEffect<Dungeon_Skill_04_Bash>("Skill_Bash", (s, root) => s.skill_Bash = root, "AcitveFalse");
        DamageFonts();
        ExitPopup(canvas);
        // The tap ray lives outside the canvas, in the world.
        Add<Dungeon_Target_Raycast>("Dungeon_Target_Raycast", null);
    }

    /// <summary>A pooled skill effect on its own root; end names the animation event that hides it
    /// (Threat and Bash), or null when the script hides itself.</summary>
    static GameObject DungeonSkillEffect<T>(string name, Action<T, GameObject> setRoot, string end) where T : Component
    {
        // Each skill effect is a prefab holding a SpriteRenderer and its own script.
        var root = Prefab(name, typeof(SpriteRenderer), typeof(T));
        // The script's root field points at the very prefab object that holds it.
        setRoot(root.GetComponent<T>(), root);
        // A one-second Play clip; with an end name it also fires that event, which hides the
        // effect.
        Animate(root, end == null ? Clip("Play", 1f) : ClipThen("Play", 1f, end));
        return root;
    }

    static GameObject DungeonMeteo()
    {
        var root = Prefab("Skill_Meteo", typeof(Dungeon_Skill_01_Meteo));
        var meteo = root.GetComponent<Dungeon_Skill_01_Meteo>();
        meteo.skill_Meteo = root;
        // Three stones under the meteor root, each with a half-second Explosion clip.
        meteo.m_Meteo = Many("m_Meteo", 3, root.transform, typeof(SpriteRenderer), typeof(Animator));
        foreach (var stone in meteo.m_Meteo)
        {
            Animate(stone, Clip("Explosion", 0.5f));
        }
        meteo.m_Meteo_Stone = new Sprite("m_Meteo_Stone");
        return root;
    }

    /// <summary>The four dogs: stats, auto attack, costume, their HP and DPS bars, the party HP bar.</summary>
    static void DungeonParty(Transform canvas)
    {
        // The party is a world object, outside the canvas.
        var party = Add<Dungeon_Dogs>("Dungeon_Dogs", null);
        // curDogs starts empty; only dogs is filled below, in index order.
        party.curDogs = new List<GameObject>();
        party.dogs = new List<GameObject>();
        var partyBar = Add<Dungeon_Dogs_Public_HpBar>("m_HpBar", canvas);
        party.m_HpBar = Fill(partyBar).gameObject;
        // The party bar is filled but left disabled, like every HP and DPS bar built here.
        partyBar.enabled = false;
        for (int i = 0; i < 4; i++)
        {
            var dog = Make("dogs_" + i, party.transform, typeof(SpriteRenderer), typeof(Animator),
                typeof(Dungeon_Dogs_Status), typeof(Dungeon_Dogs_Battle), typeof(Dungeon_Dogs_Costume));
            // All four dogs start on the same spot at (-5.2, 1.3).
            dog.transform.position = new Vector3(-5.2f, 1.3f, 0);
            party.dogs.Add(dog);

            var status = dog.GetComponent<Dungeon_Dogs_Status>();
            // The same i is the index of both the status and the battle script.
            status.m_index = i;
            var hp = Add<Dungeon_Dogs_Individual_HpBar>("m_Hpbar", dog.transform);
            hp.m_Dogs = dog;
            Fill(hp).enabled = false;
            status.m_Hpbar = hp.gameObject;
            status.m_Rip = Make("m_Rip", dog.transform, typeof(SpriteRenderer));
            status.m_Rip_Smog = Make("m_Rip_Smog", dog.transform, typeof(Animator));
            Animate(status.m_Rip_Smog, Clip("Smog", 0.6f));
            // The HP bar, m_Rip and its smog start hidden.
            foreach (var hidden in new[] { status.m_Hpbar, status.m_Rip, status.m_Rip_Smog })
            {
                hidden.SetActive(false);
            }

            var battle = dog.GetComponent<Dungeon_Dogs_Battle>();
            battle.m_index = i;
            var dps = Add<Dungeon_Dps_Bar>("dpsBar_" + i, canvas);
            dps.m_Dogs = dog;
            Fill(dps).enabled = false;
            battle.dpsBar = dps.gameObject;
            battle.dps_text = Label("dps_text", dps.transform, "0");

            var costume = dog.GetComponent<Dungeon_Dogs_Costume>();
            // Thirteen sprites and thirteen controllers a dog, one per costume slot; dog 2, slot 5
            // gets the controller named Costume_Anim_2_5.
            costume.Costume_Sprites = Assets<Sprite>("Costume_Sprites_" + i, DungeonCostumeSlots);
            costume.Costume_Anim = Enumerable.Range(0, DungeonCostumeSlots).Select(c => CostumeLook("Costume_Anim_" + i + "_" + c, 0.3f)).ToArray();
            // The animator starts on slot 0, the first costume.
            dog.GetComponent<Animator>().runtimeAnimatorController = costume.Costume_Anim[0];
        }
    }

    /// <summary>Five wave slots and the boss (tap targets tagged Monster), and the monsters' HP bar.</summary>
    static void DungeonMonsters(Transform canvas)
    {
        var monsters = Add<Dungeon_MonsterManager>("Dungeon_MonsterManager", null);
        monsters.m_curMonsters = new List<GameObject>();
        monsters.monster_Anims = Controllers("monster_Anims", 3);
        // Five slots at x 7, stacked 0.45 apart: slot 0 at y 0.5, slot 4 at y 2.3, each with a 0.8
        // by 0.8 box and its slot number as index.
        monsters.m_Monsters = Enumerable.Range(0, 5)
            .Select(i => DungeonMonster("m_Monsters_" + i, i, monsters.transform, new Vector2(7, 0.5f + 0.45f * i), new Vector2(0.8f, 0.8f)))
            .ToList();
        // The boss gets a larger 2 by 2 box and sits higher, at (2.3, 6.5).
        monsters.m_Boss = DungeonMonster("m_Boss", 0, monsters.transform, new Vector2(2.3f, 6.5f), new Vector2(2, 2));
        Animate(monsters.m_Boss, Loop("Idle"));
        var bar = Add<Dungeon_Monster_Public_HpBar>("m_HpBar", canvas);
        monsters.m_HpBar = Fill(bar).gameObject;
        bar.enabled = false;
    }

    /// <summary>A monster (inactive until its wave), or the sandbag the dogs aim at between fights
    /// when size is zero (no collider).</summary>
    static GameObject DungeonMonster(string name, int index, Transform parent, Vector2 position, Vector2 size)
    {
        var go = Make(name, parent, typeof(SpriteRenderer), typeof(Animator), typeof(Dungeon_Monster_Status));
        go.transform.position = position;
        // Only a nonzero size gives the Monster tag and a box collider.
        if (size != Vector2.zero)
        {
            go.tag = "Monster";
            go.AddComponent<BoxCollider2D>().size = size;
        }
        var status = go.GetComponent<Dungeon_Monster_Status>();
        status.m_index = index;
        var hp = Add<Dungeon_Monster_Individual_HpBar>("Hp_bar", go.transform);
        hp.m_Monster = go;
        Fill(hp).enabled = false;
        status.Hp_bar = hp.gameObject;
        status.Effect_Dead = Make("Effect_Dead", go.transform, typeof(Animator));
        Animate(status.Effect_Dead, Clip("Dead", 0.8f));
        status.Encount_Effect = Make("Encount_Effect", go.transform, typeof(EffectFalse));
        Animate(status.Encount_Effect, ClipThen("Encount", 1f, "ActiveFalse"));
        // sturn_effect, curse_effect and targetArrow are not set in this method, so the hiding
        // below relies on Fill having given them objects.
        Fill(status, "targetDog");
        // The monster itself goes inactive too; the sandbag's caller turns it back on.
        foreach (var hidden in new[] { status.Hp_bar, status.Effect_Dead, status.Encount_Effect, status.sturn_effect, status.curse_effect, status.targetArrow, go })
        {
            hidden.SetActive(false);
        }
        return go;
    }

    /// <summary>The four skill buttons with their cooldown fills.</summary>
    static void DungeonSkills(Transform canvas)
    {
        var skills = Add<Dungeon_Skill_Manager>("Dungeon_Skill_Manager", canvas);
        // Labels in button order, matching the fields set below: index 0 is the Meteo button, 3
        // the Sturn button.
        string[] names = { "메테오", "머니 힐링", "위협", "강타" };
        var buttons = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Buttons are named Active_01 to Active_04 while skill_index stays 0 to 3.
            var cool = Make("Active_0" + (i + 1), skills.transform, typeof(Image), typeof(Button), typeof(Dungeon_Skill_Cooltime)).GetComponent<Dungeon_Skill_Cooltime>();
            cool.skill_index = i;
            cool.Icon_fill = Add<Image>("Icon_fill", cool.transform);
            cool.icon_frame = Make("icon_frame", cool.transform, typeof(Image));
            cool.icon_frame.SetActive(false);
            Label("SkillName", cool.transform, names[i]);
            buttons[i] = cool.gameObject;
        }
        skills.Active_01_Meteo = buttons[0];
        skills.Active_02_Moneybomb = buttons[1];
        skills.Active_03_Threat = buttons[2];
        skills.Active_04_Sturn = buttons[3];
    }

    /// <summary>The result popup, the ad bonus popup and pause.</summary>
    static void DungeonResult(Transform canvas, DungeonManager manager)
    {
        var reward = Add<Dungeon_Reward>("Dungeon_Reward", canvas);
        reward.m_UI_reward = Make("m_UI_reward", reward.transform, typeof(Image));
        var panel = reward.m_reward_Panel = Make("m_reward_Panel", reward.m_UI_reward.transform, typeof(Image));
        reward.reward_Title = Label("reward_Title", panel.transform, "클리어!").gameObject;
        reward.reward_Failed_Title = Label("reward_Failed_Title", panel.transform, "실패...", false).gameObject;
        reward.m_reward_Value = Make("m_reward_Value", panel.transform);
        reward.m_reward_Value_Text = Label("m_reward_Value_Text", reward.m_reward_Value.transform, "");
        reward.m_reward_Icon = Add<Image>("m_reward_Icon", reward.m_reward_Value.transform);
        reward.m_reward_sprites = Assets<Sprite>("m_reward_sprites", 2);
        // Four DPS icons, one a dog, each holding its own DPS_Text label in the same order.
        reward.DPS_Icon = Parts<Image>("DPS_Icon", 4, panel.transform);
        reward.DPS_Text = reward.DPS_Icon.Select(icon => Label("DPS_Text", icon.transform, "")).ToArray();
        reward.DPS_Dogs_Sprites = Assets<Sprite>("DPS_Dogs_Sprites", 4);
        reward.reward_Text_Failed = Label("reward_Text_Failed", panel.transform, "도전에 실패했습니다.", false).gameObject;
        // Three button sets, one per result: the tower's Get, the thief cat's Get and Ads, and the
        // failure's Escape; Replay sits straight on the panel and is never hidden here.
        reward.reward_button_Tower = Make("reward_button_Tower", panel.transform);
        CaptionButton("Get", reward.reward_button_Tower.transform, "보상 받기");
        reward.reward_button_ThiefCat = Make("reward_button_ThiefCat", panel.transform);
        CaptionButton("Get", reward.reward_button_ThiefCat.transform, "보상 받기");
        CaptionButton("Ads", reward.reward_button_ThiefCat.transform, "광고 보고 1.2배 받기");
        reward.reward_button_Failed = Make("reward_button_Failed", panel.transform);
        CaptionButton("Escape", reward.reward_button_Failed.transform, "나가기");
        CaptionButton("Replay", panel.transform, "다시 도전");
        // Hiding m_UI_reward hides the whole popup, so it stays out of sight until shown.
        foreach (var hidden in new[] { reward.reward_button_Tower, reward.reward_button_ThiefCat, reward.reward_button_Failed, reward.m_UI_reward })
        {
            hidden.SetActive(false);
        }

        var ads = Add<Dungeon_Ads_Reward>("Dungeon_Ads_Reward", canvas);
        // The ad bonus popup is a prefab holding its text, value, icon and confirm button.
        ads.prefab_AdsReward = Prefab("Popup_AdsReward", typeof(Image), typeof(Dungeon_Popup_Ads_Reward));
        var popup = ads.prefab_AdsReward.GetComponent<Dungeon_Popup_Ads_Reward>();
        Label("AdsRewardText", popup.transform, "광고 보너스! 보상이 1.2배가 되었습니다.");
        popup.reward_value = Label("reward_value", popup.transform, "");
        popup.reward_icon = Add<Image>("reward_icon", popup.transform);
        CaptionButton("Confirm", popup.transform, "확인");

        var escape = Add<Dungeon_Escape>("Dungeon_Escape", canvas);
        escape.prefab_Escape = Prefab("Popup_Escape", typeof(Image), typeof(Dungeon_Popup_Escape));
        var pause = escape.prefab_Escape.GetComponent<Dungeon_Popup_Escape>();
        Label("EscapeText", pause.transform, "던전에서 나가시겠습니까?");
        CaptionButton("Escape", pause.transform, "나가기");
        CaptionButton("Close", pause.transform, "계속하기");
        // Pause sits straight on the canvas, outside both popups, so it is visible from the start.
        CaptionButton("Pause", canvas, "일시정지");
    }
}
