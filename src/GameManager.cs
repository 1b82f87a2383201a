/*
 * Runs the main scene through one shared instance that other scripts reach as
 * GameManager.instance. At start, GameInitialize checks every JSON data store, then sets up user,
 * character, monster, buff and UI list systems with short waits between them, opens the loading
 * gate and starts the map. During play it sets each stage's monster quota, drops gold at the first
 * listed monster, and unlocks dogs and story cutscenes at fixed stages. A reset or a character
 * death runs a coroutine that fades the screen, rebuilds the monster quota, clears tiles and
 * monsters and restarts the map. A reset also turns the reached stage into soulstones and rewinds
 * the stage, monster stats and dog levels.
 */
using System.Collections;
using System.Collections.Generic;
using BackEnd;
using DG.Tweening;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Singleton reference; the first GameManager to run Awake claims it, and any later one
    /// destroys its own object.
    /// </summary>
    public static GameManager instance;
    public GameObject m_Camera;

    public GameObject CurUI;
    public Image m_fade;
    public Image m_reset_fade;

    /// <summary>
    /// Counted down by frame time in Update; _UI_DelayTime sets it to 0.1 seconds.
    /// </summary>
    public float m_UI_DelayTime;

    [Header("User Data UI")]
    public List<Text> m_User_Text_UI;
    public GameObject OnOff_UI;
    public GameObject[] MoneyEffects;

    [Header("Dogs Active Count")]
    public GameObject[] m_cur_ActiveDogs;
    /// <summary>
    /// Set by CharGet to 2, 3 and 4 as the dogs unlocked at stages 3, 6 and 9 are gained.
    /// </summary>
    public int m_ActiveCount;

    [Header("Stage Data UI")]
    public Text t_StageCount;
    /// <summary>
    /// Zeroed at start, after a reset and after a death; BossCount shows it as the left side of
    /// "m_BossCount / maxCount".
    /// </summary>
    public int m_BossCount;
    public Text t_BossCount;
    /// <summary>
    /// Monster quota for the current stage, never below 5; monsterCount is refilled to this value
    /// each time it is computed.
    /// </summary>
    public int maxCount;
    public int monsterCount;

    public GameObject curBossMap;
    /// <summary>
    /// StageGet sets this true at a milestone stage whose story is unseen and false at any
    /// non-milestone stage; a milestone whose story was already seen leaves it unchanged.
    /// </summary>
    public bool isGetStage = false;

    [Header("Menu UI")]
    public List<GameObject> m_Menu_UI;
    public Sprite[] m_Sprite_Menu_Off;
    public Sprite[] m_Sprite_Menu_On;

    // Reset Popup
    [Header("Reset")]
    public GameObject m_UI_Popup_Reset;
    /// <summary>
    /// Written by _Go_Reset just before Daeng_Reset reads it: "Ads" multiplies the soulstone reward
    /// by 1.5, "Ruby" by 2, and any other value leaves it as is.
    /// </summary>
    private string resetType;

    // Dead Popup
    [Header("Dead")]
    public GameObject m_UI_DeadPopup;
    public GameObject m_Dead_Daeng;
    public GameObject[] m_Dead_Effects;

    public GameObject m_FrameChecker;
    public GameObject m_Portal;

    public Transform getRuby;

    public Text ServerTime;

    private void Awake()
    {

        // Destroy only takes effect at the end of the frame, so the frame rate and sleep settings
        // below still run for a duplicate; they are global settings either way.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }

        // Caps rendering at 60 fps and stops the screen from dimming while the game runs.
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    void Start()
    {
        // The coroutine's first step is a 0.05 s wait, so the portal is hidden before any data is
        // loaded.
        StartCoroutine(GameInitialize());

        m_Portal.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Stops at the first non-positive value and can overshoot below zero, e.g. 0.01 minus a
        // 0.016 s frame leaves -0.006.
        if(m_UI_DelayTime > 0)
        {
            m_UI_DelayTime -= Time.deltaTime;
        }

        // Pressing G calls TestKey on the challenge list.
        if (Input.GetKeyDown(KeyCode.G))
        {
            UI_ChallengeList.instance.TestKey();
        }
       
    }

    /// <summary>
    /// Adds 1,000,000 gems and 1e150 each of gold, goldbone and soulstone, sets m_Stage straight to
    /// 31 without calling StageCount, and passes 9999999 to the repeat quest counter.
    /// </summary>
    public void _IsCheatPlayer_()
    {
        UserDataScript.instance.Update_Add_Gem(1000000);
        UserDataScript.instance.Update_Add_Gold(1e150);
        UserDataScript.instance.Update_Add_Goldbone(1e150);
        UserDataScript.instance.Update_Add_Soulstone(1e150);
        UserDataScript.instance.m_Stage = 31;
        UI_RepeatQueset.instance.Count_Repeat_Quest(9999999);
    }

    /// <summary>
    /// Every JSON store is checked before any initialiser below reads from them, and the 0.01 s
    /// waits spread the UI list setups over separate frames.
    /// </summary>
    IEnumerator GameInitialize()
    {
        yield return new WaitForSeconds(0.05f);

        UserDataJson.instance.CheckJson();
        DogDataJson.instance.CheckJson();

        TreasureDataJson.instance.CheckJson();
        CharSkillDataJson.instance.CheckJson();
        CostumeDataJson.instance.CheckJson();

        QuestDataJson.instance.CheckJson();
        RepeatQuestDataJson.instance.CheckJson();

        ShopDataJson.instance.CheckJson();

        StoryDataJson.instance.CheckJson();

        PostDataJson.instance.CheckJson();
        UserPostDataJson.instance.CheckJson();

        DailyDataJson.instance.CheckJson();
        SpecialDailyDataJson.instance.CheckJson();

        GuideTextJson.instance.CheckJson();
        TutorialDataJson.instance.CheckJson();

        AdsTimeJson.instance.Check_Json();

        GameTestData.instance.CheckJson();

        yield return new WaitForSeconds(0.1f);

        // User data and character status come first because the monster quota and monster stats
        // that follow are computed from the stage and treasure levels they provide.
        UserDataScript.instance.UserData_Initialize();
        DaengDaengScript.instance.Initialize_Status();
        m_BossCount = 0;

        // maxCount must be set here, before BossCount later prints it.
        SetMonsterCount();
        MapMonsterManager.instance.Initialize_Monster_Status();

        BuffSystem.instance.Initialize_Buff();

        yield return new WaitForSeconds(0.01f);

        UI_CharList.instance.Initialize_UI_CharList();

        yield return new WaitForSeconds(0.01f);

        UI_CostumeList.instance.Initialize_CostumeList();

        yield return new WaitForSeconds(0.01f);
       
        UI_ChallengeList.instance.Initialize_ChallengeList();

        yield return new WaitForSeconds(0.01f);

        UI_TreasureList.instance.Initialize_TreasureList();

        yield return new WaitForSeconds(0.01f);

        UI_ShopList.instance.Initialize_ShopList();

        yield return new WaitForSeconds(0.01f);

        UI_CharInfo.instance.Initialize_Info();

        yield return new WaitForSeconds(0.01f);

        UI_Popup_Quest.instance.Initialize_Quest();

        yield return new WaitForSeconds(0.01f);

        UI_RepeatQueset.instance.Initialize_Repeat_Quest();

        yield return new WaitForSeconds(0.01f);

        UI_Popup_Config.instance.Initialize_Push();
        UI_Popup_Config.instance.Initialized_Sound();

        yield return new WaitForSeconds(0.01f);

        yield return new WaitForSeconds(0.05f);

        // The gate opens before the stage and boss labels are written and before GameStart starts
        // the map.
        LoadingSceneAnim.instance.LoadingGate_Open();

        StageCount();
        BossCount();

        yield return new WaitForSeconds(0.1f);

        // While the first story entry's story_get_value is 0, cutscene 0 plays on every launch.
        if (StoryDataJson.instance.List_Storys[0].story_get_value == 0)
        {
            UI_Cutoon.instance.Initialze_Cutoon(0);
        }

        // The daily check popup opens only when the last entry of Tuto_Data_01 has tutorial_get
        // equal to 1.
        if (TutorialDataJson.instance.Tuto_Data_01[TutorialDataJson.instance.Tuto_Data_01.Count -1].tutorial_get == 1)
        {
            UI_Event_Special_DailyCheck.instance.Initialize_Popup_DailyCheck(0);
        }

        TheBackend_Post.instance.Check_New_Post();

        GameStart();

        // The F_GameStart flag stays at 1 once set, so this analytics event is logged only once
        // for each set of saved PlayerPrefs.
        if (PlayerPrefs.GetInt("F_GameStart", 0) == 0)
        {
            FirebaseAnalytics.LogEvent("Custom_Login_Event","GameStart", "Success");
            PlayerPrefs.SetInt("F_GameStart", 1);
        }
    }

    /// <summary>
    /// Quota is 10 plus one per 200 stages (integer division), capped at 20, minus the level-based
    /// reduction from the third gem treasure, floored at 5. Example: stage 450 gives 10 + 2 = 12,
    /// and a reduction of 3 leaves 9; stage 3000 gives 25, capped to 20; a reduction of 10 at stage
    /// 0 would give 0, raised to 5.
    /// </summary>
    public void SetMonsterCount()
    {
        var _addMax = 10;
        _addMax = 10 + UserDataScript.instance.m_Stage / 200;

        if (_addMax > 20)
        {
            _addMax = 20;
        }    

        maxCount = _addMax - Value.ValueCalculation.Calculation_Treasure_Gem_03_Decrease_Stage_Monster(TreasureDataJson.instance.gTreasureList[2].treasure_lv);

        if(maxCount < 5)
        {
            maxCount = 5;
        }

        monsterCount = maxCount;

    }

    public void GameStart()
    {
        // Starts the main background music, then the map setup coroutine on MapDataManager.
        MainSoundManager.instance.BGM_MainScene();

        //최초 로딩 시 맵 시작과 몬스터 록 지정
        StartCoroutine(MapDataManager.instance.Initialize_Map());
    }

    /// <summary>
    /// When CurUI is one of the five list panels, that panel's menu icon goes back to its first
    /// sprite and its text label is shown; CurUI is hidden in every case.
    /// </summary>
    public void _Close_UI()
    {
        // Get Current UI

        if (CurUI == UI_CharList.instance.m_UI_CharList)
        {
            UI_CharList.instance.m_UI_Icon.sprite = UI_CharList.instance.m_UI_Icons[0];
            UI_CharList.instance.m_UI_Text.SetActive(true);
        }
        else if (CurUI == UI_CostumeList.instance.m_UI_Costume)
        {
            UI_CostumeList.instance.m_UI_Icon.sprite = UI_CostumeList.instance.m_UI_Icons[0];
            UI_CostumeList.instance.m_UI_Text.SetActive(true);
        }
        else if (CurUI == UI_ChallengeList.instance.m_UI_Challenge)
        {
            UI_ChallengeList.instance.m_UI_Icon.sprite = UI_ChallengeList.instance.m_UI_Icons[0];
            UI_ChallengeList.instance.m_UI_Text.SetActive(true);
        }
        else if (CurUI == UI_TreasureList.instance.m_UI_Treasure)
        {
            UI_TreasureList.instance.m_UI_Icon.sprite = UI_TreasureList.instance.m_UI_Icons[0];
            UI_TreasureList.instance.m_UI_Text.SetActive(true);
        }
        else if (CurUI == UI_ShopList.instance.m_UI_Shop)
        {
            UI_ShopList.instance.m_UI_Icon.sprite = UI_ShopList.instance.m_UI_Icons[0];
            UI_ShopList.instance.m_UI_Text.SetActive(true);
        }

        CurUI.SetActive(false);
    }

    public void _UI_DelayTime()
    {
        m_UI_DelayTime = 0.1f;
    }

    public void StageCount()
    {
        // Shows e.g. "STAGE 12" for m_Stage 12.
        t_StageCount.text = "STAGE " + UserDataScript.instance.m_Stage;
    }
    public void BossCount()
    {
        // Shows e.g. "3 / 12" for three bosses counted and a quota of 12.
        t_BossCount.text = m_BossCount.ToString() + " / " + maxCount.ToString();
    }

    /// <summary>
    /// The drop appears at curPos of the first entry in curMonsterList, with z forced to 0. For a
    /// mimic, gold becomes five times the base plus the base times the treasure factor plus the
    /// base times the costume factor; with base 100 and factors 0.5 and 0.2 that is 500 + 50 + 20 =
    /// 570.
    /// </summary>
    public void GoldDrop(double m_gold, int isMimic)
    {
        Vector3 monsterPos = MapMonsterManager.instance.curMonsterList[0].GetComponent<MonsterStatus>().curPos;

        // 보물 상자일 시 x5
        if (isMimic == 1)
        {
            var mimicGold = m_gold * 5;
            var addTreasure = m_gold * Value.ValueCalculation.Calculation_Treasure_Material_12_Increase_Mimic_Gold(TreasureDataJson.instance.treasureList[11].treasure_lv);
            var addCostume = m_gold * Value.ValueCalculation.Calculation_Costume_Beagle_04_Xmas_Increase_MimicGold(CostumeDataJson.instance.Costume_02_Beagle_List[12].costume_level);

            m_gold = mimicGold + addTreasure + addCostume;
        }

        // The pooled item is placed and activated before Drop_Gold is given the amount, the mimic
        // flag and the monster position.
        GameObject Item = Pooling_Item.instance.GetPooled_Item_DropGold();

        Item.transform.localPosition = new Vector3(monsterPos.x, monsterPos.y, 0);
        Item.SetActive(true);
        Item.GetComponent<DropGoldData>().Drop_Gold(m_gold, isMimic, monsterPos);
    }

    #region REset
    /// <summary>
    /// Only shows the popup; its buttons lead to _Go_Reset with a reset type or to _No_Reset.
    /// </summary>
    public void Initialize_Reset()
    {
        //팝업 초기화
        m_UI_Popup_Reset.SetActive(true);
    }

    public void _Go_Reset(string type)
    {
        // resetType must be stored before the coroutine starts, because Daeng_Reset reads it to
        // scale the reward. Starting it by name lets StopCoroutine("Daeng_Reset") stop it.
        resetType = type;

        //진행 중인 Stage 및 측정된 Soulstone 갱신
        StartCoroutine("Daeng_Reset");
    }

    public void _No_Reset()
    {
        m_UI_Popup_Reset.SetActive(false);
    }

    // Reset 후 다시 UP 으로 가면서 초기화.
    public IEnumerator Daeng_Reset()
    {

        // Gold 초기화
        UserDataScript.instance.Gold = 0;
        // Gold is zeroed both in the runtime value and in the saved user data, and the label is
        // cleared to "0".
        UserDataJson.instance.userData.user_gold = 0;

        UserDataScript.instance.t_Gold.text = "0";

        // Computed from m_Stage before the stage is rewound below. Reward = base + base × treasure
        // factor + base × skill factor; with base 1000 and factors 0.3 and 0.1 that is 1400, which
        // "Ruby" doubles to 2800.
        var standard_soulstone = Value.ValueCalculation.Calculation_SoulStone(UserDataScript.instance.m_Stage);
        var treasure_soulstone = standard_soulstone * Value.ValueCalculation.Calculation_Treasure_Gem_01_Reset_Increase_Soul(TreasureDataJson.instance.gTreasureList[0].treasure_lv);
        var skill_soulstone = standard_soulstone * Value.ValueCalculation.Calculation_Skill_Beagle_Passive_03_SoulHunter(CharSkillDataJson.instance.m_Passive_Beagle_List[2].skill_level);

        var m_soulstone = standard_soulstone + treasure_soulstone + skill_soulstone;

        switch (resetType)
        {
            case "Ads":
                m_soulstone = m_soulstone * 1.5f;
                break;

            case "Ruby":
                m_soulstone = m_soulstone * 2.0f;
                break;

        }

        // Soul stone 갱신
        UserDataScript.instance.Update_Add_Soulstone(m_soulstone);

        // Stage 초기화
        UserDataScript.instance.m_Stage = UserDataScript.instance.reset_stage;
        // The rewound stage is copied into the saved user data so that the save below keeps it.
        UserDataJson.instance.userData.user_now_stage = UserDataScript.instance.m_Stage;

        // Reset 횟수를 증가 시켜 Daily 통계에 사용.
        UserDataJson.instance.userData.user_refresh_num += 1;

        var reset_atk = 0.0;
        var reset_hp = 0.0;


        // Stage stats are kept in tables of 100 stages each. For reset_stage 250, the 201–300
        // branch gives get_stage 50 and reads index 49 of List_300_Stage; anything above 900 uses
        // List_1000_Stage.
        var reset_stage = UserDataScript.instance.reset_stage;
        var get_stage = 0;
        Debug.Log(reset_stage);

        if (reset_stage <= 100)
        {
            get_stage = reset_stage;
            reset_atk = StageDataJson.instance.List_100_Stage[get_stage - 1].stage_atk;
            reset_hp = StageDataJson.instance.List_100_Stage[get_stage - 1].stage_hp;

        }
        else if (reset_stage > 100 && reset_stage <= 200)
        {
            get_stage = reset_stage - 100;

            reset_atk = StageDataJson.instance.List_200_Stage[get_stage - 1].stage_atk;
            reset_hp = StageDataJson.instance.List_200_Stage[get_stage - 1].stage_hp;
        }
        else if (reset_stage > 200 && reset_stage <= 300)
        {
            get_stage = reset_stage - 200;
            reset_atk = StageDataJson.instance.List_300_Stage[get_stage - 1].stage_atk;
            reset_hp = StageDataJson.instance.List_300_Stage[get_stage - 1].stage_hp;
        }
        else if (reset_stage > 300 && reset_stage <= 400)
        {
            get_stage = reset_stage - 300;
            reset_atk = StageDataJson.instance.List_400_Stage[get_stage - 1].stage_atk;
            reset_hp = StageDataJson.instance.List_400_Stage[get_stage - 1].stage_hp;
        }
        else if (reset_stage > 400 && reset_stage <= 500)
        {
            get_stage = reset_stage - 400;
            reset_atk = StageDataJson.instance.List_500_Stage[get_stage - 1].stage_atk;
            reset_hp = StageDataJson.instance.List_500_Stage[get_stage - 1].stage_hp;
        }
        else if (reset_stage > 500 && reset_stage <= 600)
        {
            get_stage = reset_stage - 500;
            reset_atk = StageDataJson.instance.List_600_Stage[get_stage - 1].stage_atk;
            reset_hp = StageDataJson.instance.List_600_Stage[get_stage - 1].stage_hp;

        }
        else if (reset_stage > 600 && reset_stage <= 700)
        {
            get_stage = reset_stage - 600;
            reset_atk = StageDataJson.instance.List_700_Stage[get_stage - 1].stage_atk;
            reset_hp = StageDataJson.instance.List_700_Stage[get_stage - 1].stage_hp;
        }
        else if (reset_stage > 700 && reset_stage <= 800)
        {
            get_stage = reset_stage - 700;
            reset_atk = StageDataJson.instance.List_800_Stage[get_stage - 1].stage_atk;
            reset_hp = StageDataJson.instance.List_800_Stage[get_stage - 1].stage_hp;
        }
        else if (reset_stage > 800 && reset_stage <= 900)
        {
            get_stage = reset_stage - 800;
            reset_atk = StageDataJson.instance.List_900_Stage[get_stage - 1].stage_atk;
            reset_hp = StageDataJson.instance.List_900_Stage[get_stage - 1].stage_hp;
        }
        else if (reset_stage > 900)
        {
            get_stage = reset_stage - 900;
            reset_atk = StageDataJson.instance.List_1000_Stage[get_stage - 1].stage_atk;
            reset_hp = StageDataJson.instance.List_1000_Stage[get_stage - 1].stage_hp;
        }

        // 몬스터 스테이지 초기화
        UserDataJson.instance.userData.user_monster_status_atk = reset_atk;
        UserDataJson.instance.userData.user_monster_status_hp = reset_hp;

        // One save writes the zeroed gold, rewound stage, raised reset count and new monster stats
        // together.
        UserDataJson.instance.SaveUserJson();

        // 화면 암전
        StartCoroutine("Reset_FadeInOut");

        // Reset_FadeInOut has already made the screen black instantly, so the clearing that
        // follows this 0.5 s wait is hidden; the popup is hidden at the same moment.
        UI_Popup_Quest.instance.Quest_Check("ResetCount", 1);
        yield return new WaitForSeconds(0.5f);

        // 보스 카운트 초기화
        m_BossCount = 0;

        // 몬스터 마리 수 제자리
        maxCount = Mathf.Min(10 + UserDataScript.instance.m_Stage / 200, 20) - Value.ValueCalculation.Calculation_Treasure_Gem_03_Decrease_Stage_Monster(TreasureDataJson.instance.gTreasureList[2].treasure_lv);

        // Same quota rule as SetMonsterCount, now based on the rewound stage.
        if (maxCount < 5)
        {
            maxCount = 5;
        }

        monsterCount = maxCount;

        // bBoss must be read here, before it is cleared below, so that an active boss map is
        // re-initialised.
        if (DaengDaengScript.instance.m_camera.bBoss)
        {
            StartCoroutine(MapDataManager.instance.curBossMap.GetComponent<MapList_Boss>().Initialize_Map());
        }

        //진행 중인 Monster 및 Map 갱신
        m_Camera.transform.DOLocalMove(new Vector3(0, 0, -10) ,0);

        // Clears both camera flags so the run restarts outside boss mode after the camera snaps
        // back to (0, 0, -10).
        DaengDaengScript.instance.m_camera.bStart = false;
        DaengDaengScript.instance.m_camera.bBoss = false;

        DaengDaengScript.instance.Dead_Position();

        // Every stage block loses its monster, mimic and item markers (item -1), drops its item
        // and is hidden, so Initialize_Map starts from empty tiles.
        for (int i = 0; i < MapDataManager.instance.List_StageBlocks.Count; i++)
        {
            MapDataManager.instance.List_StageBlocks[i].GetComponent<TileData>().m_isMonster = 0;
            MapDataManager.instance.List_StageBlocks[i].GetComponent<TileData>().m_isMimic = 0;
            MapDataManager.instance.List_StageBlocks[i].GetComponent<TileData>().m_isItem = -1;
            MapDataManager.instance.List_StageBlocks[i].GetComponent<TileData>().ItemFalse();
            MapDataManager.instance.List_StageBlocks[i].SetActive(false);

        }

        // Every listed monster and its HP bar are hidden before the list is replaced below, so no
        // hidden monster stays in the new list.
        for (int i = 0; i < MapMonsterManager.instance.curMonsterList.Count; i++)
        {
            MapMonsterManager.instance.curMonsterList[i].SetActive(false);
            MapMonsterManager.instance.curMonsterList[i].GetComponent<MonsterStatus>().m_HpBar.SetActive(false);
        }

        // Pooled damage and heal numbers still on screen are hidden.
        for (int i = 0; i < Pooling_DamageFont.instance.m_damagefontList.Count; i++)
        {
            Pooling_DamageFont.instance.m_damagefontList[i].SetActive(false);
        }

        for (int i = 0; i < Pooling_DamageFont.instance.m_HealfontList.Count; i++)
        {
            Pooling_DamageFont.instance.m_HealfontList[i].SetActive(false);
        }

        // A fresh empty list is in place before Initialize_Monster_Status runs.
        MapMonsterManager.instance.curMonsterList = new List<GameObject>();

        MapMonsterManager.instance.Initialize_Monster_Status();

        yield return new WaitForSeconds(0.5f);


        // 스킬 레벨 1로 초기화
        for (int i = 0; i < DogDataJson.instance.dogDataList.Count; i++)
        {
             // Every dog's level goes back to 1 and is saved. Status is then recomputed from those
             // levels, and each character list row is refreshed by index.
             DogDataJson.instance.dogDataList[i].ch_level = 1;
        }

        DogDataJson.instance.SaveDogJson();

        DaengDaengScript.instance.Initialize_Status();

        for (int i = 0; i < DogDataJson.instance.dogDataList.Count; i++)
        {
            UI_CharList.instance.UpdateCharList(i);
        }

        // Turns the DaengDaengScript component back on before the map restarts.
        DaengDaengScript.instance.enabled = true;

        StartCoroutine(MapDataManager.instance.Initialize_Map());

        // Labels are refreshed last, after the stage and quota have both changed.
        StageCount();
        BossCount();
    }

    #endregion

    #region 캐릭터 사망
    /// <summary>
    /// Shows the popup with the dog hidden, its animator off and placed at x 50, and both effects
    /// hidden at scale 2. Daeng_Dead then plays them in.
    /// </summary>
    public void Initialize_Dead()
    {
        m_UI_DeadPopup.SetActive(true);

        m_Dead_Daeng.SetActive(false);
        m_Dead_Daeng.GetComponent<Animator>().enabled = false;

        // A zero-length tween snaps the position at once.
        m_Dead_Daeng.transform.DOLocalMove(new Vector2(50, 0), 0);

        for (int i = 0; i < m_Dead_Effects.Length; i++)
        {
            m_Dead_Effects[i].SetActive(false);
            m_Dead_Effects[i].transform.DOScale(2, 0);
        }

        StartCoroutine("Daeng_Dead");
    }

    IEnumerator Daeng_Dead()
    {
        // Timeline: sound; after 0.4 s the dog jumps from x 50 to x -50 (height 70, one jump, 1 s)
        // while effect 0 shrinks from 2 to 1; 0.35 s later effect 1 does the same; 2 s later the
        // popup closes and the fade begins.
        MainSoundManager.instance._Effect_Char_Dead_Sound();

        yield return new WaitForSeconds(0.4f);

        m_Dead_Daeng.SetActive(true);
        m_Dead_Daeng.GetComponent<Animator>().enabled = true;
        // Rebind resets the animator so the animation starts from its first frame each time.
        m_Dead_Daeng.GetComponent<Animator>().Rebind();

        m_Dead_Daeng.transform.DOLocalJump(new Vector2(-50, 0), 70, 1, 1);

        m_Dead_Effects[0].SetActive(true);
        m_Dead_Effects[0].transform.DOScale(1, 0.5f).SetEase(Ease.OutCirc);

        yield return new WaitForSeconds(0.35f);

        m_Dead_Effects[1].SetActive(true);
        m_Dead_Effects[1].transform.DOScale(1, 0.5f).SetEase(Ease.OutCirc);

        yield return new WaitForSeconds(2f);

        m_UI_DeadPopup.SetActive(false);

        FadeInOut();

        yield return new WaitForSeconds(0.5f);
        // Clearing starts halfway into the 1 s fade to black. Unlike Daeng_Reset, stage, gold and
        // dog levels are kept, so maxCount comes from the current stage.
        m_BossCount = 0;

        maxCount = Mathf.Min(10 + UserDataScript.instance.m_Stage / 200, 20) - Value.ValueCalculation.Calculation_Treasure_Gem_03_Decrease_Stage_Monster(TreasureDataJson.instance.gTreasureList[2].treasure_lv);

        if (maxCount < 5)
        {
            maxCount = 5;
        }

        monsterCount = maxCount;

        if (DaengDaengScript.instance.m_camera.bBoss)
        {
            StartCoroutine(MapDataManager.instance.curBossMap.GetComponent<MapList_Boss>().Initialize_Map());
        }


        //진행 중인 Monster 및 Map 갱신
        m_Camera.transform.DOLocalMove(new Vector3(0, 0, -10), 0);

        DaengDaengScript.instance.m_camera.bStart = false;
        DaengDaengScript.instance.m_camera.bBoss = false;

        DaengDaengScript.instance.Dead_Position();

        for (int i = 0; i < MapDataManager.instance.List_StageBlocks.Count; i++)
        {
            MapDataManager.instance.List_StageBlocks[i].GetComponent<TileData>().m_isMonster = 0;
            MapDataManager.instance.List_StageBlocks[i].GetComponent<TileData>().m_isMimic = 0;
            MapDataManager.instance.List_StageBlocks[i].GetComponent<TileData>().m_isItem = -1;
            MapDataManager.instance.List_StageBlocks[i].GetComponent<TileData>().ItemFalse();
            MapDataManager.instance.List_StageBlocks[i].SetActive(false);

        }

        for (int i = 0; i < MapMonsterManager.instance.curMonsterList.Count; i++)
        {
            MapMonsterManager.instance.curMonsterList[i].SetActive(false);
        }


        MapMonsterManager.instance.curMonsterList = new List<GameObject>();

        yield return new WaitForSeconds(0.5f);

        DaengDaengScript.instance.Initialize_Status();

        StartCoroutine(MapDataManager.instance.Initialize_Map());

        StageCount();
        BossCount();

        // Adds one to Dead_Count on GameTestScript.
        GameTestScript.instance.Dead_Count += 1;
    }

    //캐릭터 각성 및 획득
    public void CharGet()
    {
        // At stages 3, 6 and 9, the dog at index 1, 2 or 3 is unlocked if not yet owned. ch_get
        // becomes 1 and is saved, so each unlock, quest count and cutscene happens once.
        switch (UserDataScript.instance.m_Stage)
        {
            case 3:
                if (DogDataJson.instance.dogDataList[1].ch_get == 0)
                {
                    DogDataJson.instance.dogDataList[1].ch_get = 1;
                    DogDataJson.instance.SaveDogJson();

                    UI_CharList.instance.m_charList[1].GetComponent<Button_CharList>().char_Lock.SetActive(false);
                    DaengDaengScript.instance.Update_Status();

                    m_ActiveCount = 2;
                    UI_Popup_Quest.instance.Quest_Check("CharGet",1);

                    UI_Cutoon.instance.Initialze_Cutoon(1);
                }
                break;

            case 6:
                if (DogDataJson.instance.dogDataList[2].ch_get == 0)
                {
                    DogDataJson.instance.dogDataList[2].ch_get = 1;
                    DogDataJson.instance.SaveDogJson();

                    UI_CharList.instance.m_charList[2].GetComponent<Button_CharList>().char_Lock.SetActive(false);
                    DaengDaengScript.instance.Update_Status();

                    m_ActiveCount = 3;
                    UI_Popup_Quest.instance.Quest_Check("CharGet", 1);

                    UI_Cutoon.instance.Initialze_Cutoon(2);
                }
                break;

            case 9:
                if (DogDataJson.instance.dogDataList[3].ch_get == 0)
                {
                    DogDataJson.instance.dogDataList[3].ch_get = 1;
                    DogDataJson.instance.SaveDogJson();

                    UI_CharList.instance.m_charList[3].GetComponent<Button_CharList>().char_Lock.SetActive(false);
                    DaengDaengScript.instance.Update_Status();

                    m_ActiveCount = 4;
                    UI_Popup_Quest.instance.Quest_Check("CharGet", 1);

                    UI_Cutoon.instance.Initialze_Cutoon(3);

                    // Progress 100 marks the achievement as complete; the callback ignores whether
                    // the report succeeded.
                    Social.ReportProgress("ACHIEVEMENT_ID_CHAR_GET_4", 100.0f, (bool success) => { });
                }
                break;
        }

        
    }

    //스테이지 도달 시 스토리
    public void StageGet()
    {
        // At stages 5, 20, 50, 100 and 250, story entries 4 to 8 are checked; an unseen one sets
        // isGetStage, plays its cutscene and reports the matching achievement. story_get_value is
        // not changed here.
        switch (UserDataScript.instance.m_Stage)
        {
            case 5:
                if (StoryDataJson.instance.List_Storys[4].story_get_value == 0)
                {
                   isGetStage = true;
                    UI_Cutoon.instance.Initialze_Cutoon(4);
                   

                    Social.ReportProgress("ACHIEVEMENT_ID_STAGE_5", 100.0f, (bool success) => { });
                }
                break;

            case 20:
                if (StoryDataJson.instance.List_Storys[5].story_get_value == 0)
                {
                    isGetStage = true;

                    UI_Cutoon.instance.Initialze_Cutoon(5);

                    Social.ReportProgress("ACHIEVEMENT_ID_STAGE_20", 100.0f, (bool success) => { });
                }
                break;

            case 50:
                if (StoryDataJson.instance.List_Storys[6].story_get_value == 0)
                {
                    isGetStage = true;
                    UI_Cutoon.instance.Initialze_Cutoon(6);

                    Social.ReportProgress("ACHIEVEMENT_ID_STAGE_50", 100.0f, (bool success) => { });
                }
                break;

            case 100:
                if (StoryDataJson.instance.List_Storys[7].story_get_value == 0)
                {
                    isGetStage = true;
                    UI_Cutoon.instance.Initialze_Cutoon(7);

                    Social.ReportProgress("ACHIEVEMENT_ID_STAGE_100", 100.0f, (bool success) => { });
                }
                break;
            case 250:
                if (StoryDataJson.instance.List_Storys[8].story_get_value == 0)
                {
                    isGetStage = true;
                    UI_Cutoon.instance.Initialze_Cutoon(8);

                    Social.ReportProgress("ACHIEVEMENT_ID_STAGE_250", 100.0f, (bool success) => { });
                }
                break;
            default:
                isGetStage = false;
                break;
        }
    }
    #endregion

    #region FadeInOut
    public void FadeInOut()
    {
        // Fades to opaque over 1 s, then back over 1 s; SetUpdate(true) runs it on unscaled time,
        // so it still plays when Time.timeScale is 0.
        Sequence _sequence = DOTween.Sequence();
        _sequence.Append(m_fade.DOFade(1, 1.0f).SetEase(Ease.Linear))
            .Append(m_fade.DOFade(0, 1.0f).SetEase(Ease.Linear))// Fade out the images
            .SetUpdate(true);
    }

    public IEnumerator Reset_FadeInOut()
    {
        // Zero duration makes the overlay black at once; after 0.5 s the popup is hidden, and
        // after another 0.5 s the overlay fades out over 1 s.
        m_reset_fade.DOFade(1, 0.0f);

        yield return new WaitForSeconds(0.5f);
        m_UI_Popup_Reset.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        m_reset_fade.DOFade(0, 1.0f).SetEase(Ease.Linear);
    }
    #endregion
}
