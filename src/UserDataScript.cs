/*
 * Holds the player's currencies, stage and dungeon progress in memory and mirrors them into
 * UserDataJson.instance.userData. UserData_Initialize loads everything from that data and fills
 * the on-screen labels. Each Update_Add/Update_Min method changes one value, refreshes its label,
 * writes it back and saves right away. Some gains also feed quest checks, level-up notices,
 * lifetime totals and GameTestScript counters. Play time grows every frame and is saved on a
 * 60-second repeating timer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Value;

public class UserDataScript : MonoBehaviour
{
    public static UserDataScript instance;

    [Header("ClickerData")]
    public double m_ClickAtk = 0.0f;

    //Money
    [Header("Money")]
    public double Gold = 0.0f;
    public Text t_Gold;

    public double Gem = 0.0f;
    public Text t_Gem;

    public double Soulstone = 0.0f;
    public Text t_ResetPoint;

    public double GoldBone = 0.0f;
    public Text t_Goldbone;

    public int Goldkey = 0;
    public Text t_Goldkey;

    /// <summary>
    /// Reset in UserData_Initialize to 10 plus the level of treasure entry 3.
    /// </summary>
    public int GoldKey_Max = 3;

    public int Ticket = 0;
    public Text t_Ticket;

    //Treasure
    [Header("Treasure Data")]
    public double treasure_MimicRate = 0.0f;

    [Header("Stage")]
    public int m_Stage = 1;
    public int reset_stage = 0;

    [Header("Dungeon")]
    public int m_selectDungeon = 0;
    public int m_Challenge_Level = 0;
    public int m_Tower_Level = 0;
    public int m_ThiefCat_Bset = 0;

    //play timer
    public float PlayTime = 0.0f;
    float StartTime = 0.0f;
    float second;


    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }

        // Taken in Awake so the first Update measures from object creation.
        StartTime = Time.realtimeSinceStartup;
    }
    void Start()
    {
        // Starts a self-repeating save: each SaveTime run schedules the next one.
        Invoke("SaveTime", 60.0f);
    }

    // Update is called once per frame
    void Update()
    {
        second = Time.realtimeSinceStartup - StartTime;

        StartTime = Time.realtimeSinceStartup;
        // Time.deltaTime is scaled, so play time stops growing while a tutorial has timeScale at
        // 0.
        PlayTime += Time.deltaTime;
    }

    private void SaveTime()
    {
        UserDataJson.instance.userData.user_playtime = PlayTime;
        UserDataJson.instance.SaveUserJson();
        // Rescheduling here keeps the save running every 60 seconds for the life of the object.
        Invoke("SaveTime", 60.0f);
    }

    //Initialize
    public void UserData_Initialize()
    {
        Gold = UserDataJson.instance.userData.user_gold;
        // "F0" rounds to a whole number before ConvertValue formats it, so 1234.7 becomes "1235".
        t_Gold.text = ValueChange.ConvertValue(Gold.ToString("F0"));
        Gem = UserDataJson.instance.userData.user_ruby;
        t_Gem.text = Gem.ToString();
        Soulstone = UserDataJson.instance.userData.user_refresh_stone;
        t_ResetPoint.text = ValueChange.ConvertValue(Soulstone.ToString("F0"));
        GoldBone = UserDataJson.instance.userData.user_goldbone;
        t_Goldbone.text = ValueChange.ConvertValue(GoldBone.ToString("F0"));
        Goldkey = UserDataJson.instance.userData.user_goldkey;
        // For example, treasure level 2 gives a maximum of 12, and 5 keys display as "5/12".
        GoldKey_Max = 10 + TreasureDataJson.instance.gTreasureList[3].treasure_lv;
        t_Goldkey.text = Goldkey.ToString() + "/" + GoldKey_Max.ToString();
        Ticket = UserDataJson.instance.userData.user_ticket;
        t_Ticket.text = Ticket.ToString();

        //Treasure
        treasure_MimicRate = 10.0f;
        // Stage, tower level and cat-dungeon best come from saved data. Click attack, mimic rate
        // and challenge level use fixed starting values.
        m_Stage = UserDataJson.instance.userData.user_now_stage;
        m_ClickAtk = 50.0f;
        m_Challenge_Level = 0;
        m_Tower_Level = UserDataJson.instance.userData.user_lv_challenge_tower;
        m_ThiefCat_Bset = UserDataJson.instance.userData.user_max_cat_dungeon;
        PlayTime = (float)UserDataJson.instance.userData.user_playtime;
    }
    //Reward Power up
    public void Update_Add_Gold(double gold)
    {
        Gold += gold;

        // Labels, quest checks and the level-up notice are updated only in the main scene. The
        // stored value and the save happen in every scene.
        if(SceneManager.GetActiveScene().name == "Scene_01_Main")
        {
            t_Gold.text = ValueChange.ConvertValue(Gold.ToString("F0"));
            UI_Popup_Quest.instance.Quest_Check("GoldGet", gold);
            UI_CharList.instance.Check_LevelUp_Notice();
        }

        UserDataJson.instance.userData.user_gold = Gold;
        UserDataJson.instance.SaveUserJson();

        // Added after the save, so these counters track total gold gained, not the balance.
        GameTestScript.instance.get_gold += gold;
        GameTestScript.instance.max_gold += gold;
    }
    public void Update_Min_Gold(double gold)
    {
        Gold -= gold;
        // Unlike the add path, this updates the label with no scene check.
        t_Gold.text = ValueChange.ConvertValue(Gold.ToString("F0"));

        GameTestScript.instance.use_gold += gold;
        
        UserDataJson.instance.userData.user_gold = Gold;
        UserDataJson.instance.SaveUserJson();
    }
    public void Update_Add_Gem(double gem)
    {
        Gem += gem;

        if (SceneManager.GetActiveScene().name == "Scene_01_Main")
        {
            t_Gem.text = Gem.ToString();
        }

        UserDataJson.instance.userData.user_ruby = Gem;
        // user_count_ruby keeps a running total of gems ever gained. Spending does not reduce it.
        UserDataJson.instance.userData.user_count_ruby += gem;
        UserDataJson.instance.SaveUserJson();
    }
    public void Update_Min_Gem(double gem)
    {
        Gem -= gem;
        t_Gem.text = Gem.ToString();
        UserDataJson.instance.userData.user_ruby = Gem;
        UserDataJson.instance.SaveUserJson();
    }
    public void Update_Add_Soulstone(double soul)
    {
        Soulstone += soul;

        if (SceneManager.GetActiveScene().name == "Scene_01_Main")
        {
            t_ResetPoint.text = ValueChange.ConvertValue(Soulstone.ToString("F0"));
            UI_Popup_Quest.instance.Quest_Check("SoulstoneGet", soul);
        }

        // This runs in every scene, outside the main-scene check.
        UI_CharInfo.instance.Check_LevelUpAble();

        UserDataJson.instance.userData.user_refresh_stone = Soulstone;
        UserDataJson.instance.userData.user_count_refresh_stone += soul;
        UserDataJson.instance.SaveUserJson();
    }
    public void Update_Min_Soulstone(double soul)
    {
        Soulstone -= soul;
        t_ResetPoint.text = ValueChange.ConvertValue(Soulstone.ToString("F0"));
        UserDataJson.instance.userData.user_refresh_stone = Soulstone;
        UserDataJson.instance.SaveUserJson();
    }
    public void Update_Add_Goldbone(double goldbone)
    {
        GoldBone += goldbone;

        if(SceneManager.GetActiveScene().name == "Scene_01_Main")
        {
            t_Goldbone.text = ValueChange.ConvertValue(GoldBone.ToString("F0"));
        }
     
        UserDataJson.instance.userData.user_goldbone = GoldBone;
        UserDataJson.instance.userData.user_count_goldbone += goldbone;
        UserDataJson.instance.SaveUserJson();
    }
    public void Update_Min_Goldbone(double goldbone)
    {
        GoldBone -= goldbone;
        t_Goldbone.text = ValueChange.ConvertValue(GoldBone.ToString("F0"));
        UserDataJson.instance.userData.user_goldbone = GoldBone;
        UserDataJson.instance.SaveUserJson();
    }

    public void Update_Add_GoldKey(int key)
    {
        Goldkey += key;
        // The label shows "current/maximum". Adding keys does not cap them at GoldKey_Max.
        t_Goldkey.text = Goldkey.ToString() + "/" + GoldKey_Max.ToString();
        UserDataJson.instance.userData.user_goldkey = Goldkey;
        UserDataJson.instance.SaveUserJson();
    }
    public void Update_Min_GoldKey(int key)
    {
        Goldkey -= key;
        t_Goldkey.text = Goldkey.ToString() + "/" + GoldKey_Max.ToString();
        UserDataJson.instance.userData.user_goldkey = Goldkey;
        UserDataJson.instance.SaveUserJson();
    }
    public void Update_Over_GoldKey()
    {
        // Refills keys to exactly the current maximum.
        Goldkey = GoldKey_Max;
        t_Goldkey.text = Goldkey.ToString() + "/" + GoldKey_Max.ToString();
        UserDataJson.instance.userData.user_goldkey = Goldkey;
        UserDataJson.instance.SaveUserJson();
    }

    public void Update_Add_Ticket(int tic)
    {
        Ticket += tic;
        t_Ticket.text = Ticket.ToString();
        UserDataJson.instance.userData.user_ticket = Ticket;
        UserDataJson.instance.SaveUserJson();
    }
    public void Update_Min_Ticket(int tic)
    {
        Ticket -= tic;
        t_Ticket.text = Ticket.ToString();
        UserDataJson.instance.userData.user_ticket = Ticket;
        UserDataJson.instance.SaveUserJson();
    }

    public void Get_Dungeon_Reward_01_ChallengeTower(double reward)
    {
        // The reward is truncated before it is added, so 12.9 adds 12. The gem label and the
        // lifetime gem count are left unchanged.
        Gem += (int)reward;
        UserDataJson.instance.userData.user_ruby = Gem;
        m_Tower_Level++;
        UserDataJson.instance.userData.user_lv_challenge_tower = m_Tower_Level;
        UserDataJson.instance.SaveUserJson();
    }
    public void Get_Dungeon_Reward_02_ThiefCat(double reward)
    {
        GoldBone += reward;
        UserDataJson.instance.userData.user_goldbone = GoldBone;
        // The best record is replaced only when tower_stage exceeds it, and it becomes tower_stage
        // - 1. For example, stage 8 against a best of 5 stores 7.
        if(DungeonManager.instance.tower_stage > m_ThiefCat_Bset)
        {
            m_ThiefCat_Bset = DungeonManager.instance.tower_stage - 1;
        }
        UserDataJson.instance.userData.user_max_cat_dungeon = m_ThiefCat_Bset;
        UserDataJson.instance.SaveUserJson();
    }
}
