/*
 * Gathers statistics for one stage and stores them when the stage is cleared. Update adds elapsed
 * time every frame, while the death and gold counters are public fields. StageClear packs those
 * values, the current stage, four dog levels and the current gold into a GameTest record. It adds
 * the record to GameTestData's list, saves it, and then resets the per-stage counters.
 */
using UnityEngine;

public class GameTestScript : MonoBehaviour
{
    public static GameTestScript instance;

    public int Dead_Count;
    public double clearTime;
    public double get_gold;
    public double use_gold;
    public double max_gold;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);
        }
    }

    void Update()
    {
        // Time.deltaTime is scaled seconds, so 60 frames of 0.016 add about 0.96. The sum keeps
        // growing until StageClear sets it back to zero.
        clearTime += Time.deltaTime;
    }

    public void StageClear()
    {
        GameTest gameTest = new GameTest();

        gameTest.stage_num = UserDataScript.instance.m_Stage;
        // Indices 0 to 3 fill dang, beagle, french and schna in that fixed order. The list must
        // hold at least four entries, or the indexing throws.
        gameTest.dang_lv = DogDataJson.instance.dogDataList[0].ch_level;
        gameTest.beagle_lv = DogDataJson.instance.dogDataList[1].ch_level;
        gameTest.french_lv = DogDataJson.instance.dogDataList[2].ch_level;
        gameTest.schna_lv = DogDataJson.instance.dogDataList[3].ch_level;
        gameTest.restart_stage = Dead_Count;
        gameTest.stage_clear_time = clearTime;
        gameTest.get_gold = get_gold;
        gameTest.use_gold = use_gold;
        gameTest.now_user_gold = UserDataScript.instance.Gold;
        gameTest.max_use_gold = max_gold;

        // The record is added before SaveJson so that the saved data includes this clear.
        GameTestData.instance.testDataList.Add(gameTest);
        GameTestData.instance.SaveJson();

        // These counters are reset so the next stage starts from zero. max_gold is not reset, so
        // it carries across stages.
        clearTime = 0;
        Dead_Count = 0;
        get_gold = 0;
        use_gold = 0;
    }
}

/// <summary>
/// Holds the record of one stage clear. StageClear uses the parameterless constructor and fills the
/// fields one at a time.
/// </summary>
public class GameTest
{
    public int stage_num = 0;
    public int dang_lv = 0;
    public int beagle_lv = 0;
    public int french_lv = 0;
    public int schna_lv = 0;
    public int restart_stage = 0;
    public double stage_clear_time = 0;
    public double get_gold = 0;
    public double use_gold = 0;
    public double now_user_gold = 0;
    public double max_use_gold = 0;

    public GameTest() { }

    public GameTest(int m_stage, int d_lv, int b_lv, int f_lv, int s_lv, int r_stage, double clear_time, double get_g, double use_g, double now_gold, double max_gold)
    {
        stage_num = m_stage; dang_lv = d_lv; beagle_lv = b_lv; french_lv = f_lv; schna_lv = s_lv; restart_stage = r_stage;
        stage_clear_time = clear_time; get_gold = get_g; use_gold = use_g; now_user_gold = now_gold; max_use_gold = max_gold;
    }
}
