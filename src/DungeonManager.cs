/*
 * Runs one dungeon run from setup to its end. It reads the chosen dungeon and level from
 * UserDataScript and sets background, music and HUD, then starts buffs, dogs, costumes, monsters
 * and the reward popup in spaced-out steps before battle begins. While BattleStart is true, Update
 * counts down a 300 second limit and fails the run at zero. WaveClear moves to the next wave
 * behind a fade, and ThiefCat_Next_Round climbs a floor and adds its gold to
 * Dungeon_Reward.m_reward. Other scripts reach this object through the static instance, and
 * Reward_Count and waveDelay keep a clear or wave change from being handled twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class DungeonManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake; later copies destroy their own GameObject, so every caller reaches
    /// the first one loaded.
    /// </summary>
    public static DungeonManager instance;
    public Image m_fade;
    public Image m_waveFade;

    [Header("Dungeon_Data")]
    public int dungeon_Type;
    public int reward_type;
    public List<double> Dps_List;

    public GameObject get_goldbone;

    [Header("BackGround")]
    public GameObject m_Background;
    public Sprite[] sprite_Backgrounds;

    [Header("Wave")]
    public int tower_stage = 0;

    public Text stage_Text;
    public int wave;
    public bool isBoss = false;

    [Header("Time")] 
    public Text timeText;
    public float dungeon_Time;
    public int Reward_Count = 0;

    public GameObject m_Sandback;

    /// <summary>
    /// Gates the countdown in Update; it is false during setup and each transition, so the timer
    /// only runs while fighting.
    /// </summary>
    bool BattleStart = false;
    
    /// <summary>
    /// True while WaveReady runs, so extra WaveClear calls in that span are ignored.
    /// </summary>
    bool waveDelay = false;

    void Awake()
    {

        if(instance == null){

            instance = this;

        } else if(instance != null){

            Destroy(this.gameObject); 

        }

    }

    // Start is called before the first frame update
    void Start()
    {

        StartCoroutine("Initailize_Dungeon");

    }

    // Update is called once per frame
    void Update()
    {

        if(BattleStart){

            // Example: at 125.7 seconds left, minute is 2 and second is 5, shown as 2:5.
            dungeon_Time -= Time.deltaTime;

            int minute = (int)(dungeon_Time / 60);
            int second = (int)(dungeon_Time % 60);

            timeText.text = minute.ToString() + ":" + second.ToString();

            // DungeonFailed clears BattleStart, so this branch fires only once per timeout.
            if(dungeon_Time < 0){
                DungeonFailed();
            }

        }

    }

    IEnumerator Initailize_Dungeon(){

        dungeon_Type = UserDataScript.instance.m_selectDungeon;

        LoadingSceneAnim.instance.LoadingGate_Open();

        Challenge_Background();

        Reward_Count = 0;
        dungeon_Time = 300; //제한시간 

        switch(dungeon_Type){
            case 0:

                MainSoundManager.instance.BGM_ChallangeTower();
                tower_stage = UserDataScript.instance.m_Challenge_Level;
                wave = 1;
                stage_Text.text = "Wave\n" + wave.ToString() + "/3";
                stage_Text.fontSize = 17;

                get_goldbone.SetActive(false);

                break;

            case 1:

                MainSoundManager.instance.BGM_ThiefCat();
                tower_stage = UserDataScript.instance.m_Challenge_Level;
                stage_Text.text = tower_stage.ToString() + " F";
                wave = 3;

                get_goldbone.SetActive(true);

                break;
        }

        // The short waits spread the setup over several frames. Initialze_RewardPopup reads
        // dungeon_Type and tower_stage, so it must stay after the switch above.
        yield return new WaitForSeconds(0.1f);

        BuffSystem.instance.Initialize_Buff();

        yield return new WaitForSeconds(0.1f);

        Dungeon_Dogs.instance.Initialize_DogStatus();

        yield return new WaitForSeconds(0.1f);

        for(int i = 0; i < Dungeon_Dogs.instance.dogs.Count; i++)
        {

            Dungeon_Dogs.instance.dogs[i].GetComponent<Dungeon_Dogs_Costume>().Initialize_Costume();

        }

        yield return new WaitForSeconds(0.1f);

        Dungeon_MonsterManager.instance.Initialzed_Monster();
        
        Dungeon_Reward.instance.Initialze_RewardPopup();

        yield return new WaitForSeconds(1f);

        BattleStart = true;
        
        Dungeon_Dogs.instance.Battle();
        Dungeon_MonsterManager.instance.Battle();

        // A new empty list each run, read by Max_DPS_Check.
        Dps_List = new List<double>();

        for(int i = 0; i < Dungeon_Dogs.instance.dogs.Count; i++){

            Dungeon_Dogs.instance.dogs[i].GetComponent<Dungeon_Dogs_Battle>().Initialize_Dps();

        }

    }
    public void Challenge_Background(){

        // The dungeon number doubles as the sprite index, so sprite_Backgrounds needs one entry
        // per dungeon type.
        m_Background.GetComponent<SpriteRenderer>().sprite = sprite_Backgrounds[UserDataScript.instance.m_selectDungeon];

    }

    public void WaveClear(){

        if(!waveDelay){

            BattleStart = false;
            StartCoroutine("WaveReady");

        }

    }

    /// <summary>
    /// After 0.5 s, fades m_waveFade in over one second while both managers clear the wave, fades
    /// out, raises the wave and respawns monsters and dog status, then resumes battle one second
    /// later; waveDelay is released only then.
    /// </summary>
    IEnumerator WaveReady(){

        waveDelay = true;

        yield return new WaitForSeconds(0.5f);

        m_waveFade.DOFade(1,1f);

        Dungeon_MonsterManager.instance.WaveClear();
        Dungeon_Dogs.instance.WaveClear();

        yield return new WaitForSeconds(1f);
        m_waveFade.DOFade(0,1f);
        yield return new WaitForSeconds(0.1f);

        wave++;
        stage_Text.text = "Wave\n" + wave.ToString() + "/3";

        Dungeon_MonsterManager.instance.Initialzed_Monster();
        Dungeon_Dogs.instance.Initialize_DogStatus();
        
        yield return new WaitForSeconds(1f);

        BattleStart = true;
        waveDelay = false;

        Dungeon_Dogs.instance.Battle();
        Dungeon_MonsterManager.instance.Battle();
    }

    public void ThiefCat_Next_Round(){

        Debug.Log("ThiefCat Next Round");
        
        BattleStart = false;

        // Reward_Count blocks repeat calls within one floor; ThiefCat_Next_Round_Start puts it
        // back to 0 two seconds later.
        if(Reward_Count == 0)
        {

            double m_reward_value = Value.ValueCalculation.Calculation_Dungeon_Reward_02_Thief_Cat(tower_stage);

            double SailorCat_PowerUp = 0;

            // The costume term scales the base reward: a base of 1000 with a factor of 0.2 gives
            // 200 here and 1200 in total.
            SailorCat_PowerUp = m_reward_value * (Value.ValueCalculation.Calculation_Costume_Beagle_03_Inmyeonjo_Increase_GoldBone(CostumeDataJson.instance.Costume_02_Beagle_List[11].costume_level)); 

            double TotalReward = m_reward_value + SailorCat_PowerUp;

            Dungeon_Reward.instance.m_reward += TotalReward;

            //층수를 클리어하면 다음 층으로 넘어가는 코드
            UserDataScript.instance.m_Challenge_Level++;
            tower_stage = UserDataScript.instance.m_Challenge_Level;
            stage_Text.text = tower_stage.ToString() + " F";

            // The coroutine waits before doing anything, so the gold label below is set before the
            // next floor's monsters spawn.
            StartCoroutine("ThiefCat_Next_Round_Start");
            get_goldbone.GetComponentInChildren<Text>().text = Value.ValueChange.ConvertValue(Dungeon_Reward.instance.m_reward.ToString("F0"));

            // Checked after the increment, so the report is sent on the floor that makes the level
            // exactly 500, with full progress.
            if(UserDataScript.instance.m_Challenge_Level == 500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID", 100.0f, (bool success) => {
                });
            }
        }
        Reward_Count++;

    }

    public IEnumerator ThiefCat_Next_Round_Start(){
        
        yield return new WaitForSeconds(1f);

        Dungeon_MonsterManager.instance.Initialzed_Monster();  

        yield return new WaitForSeconds(1f);
        Reward_Count = 0;

        BattleStart = true;
        
        Dungeon_Dogs.instance.Battle();
        Dungeon_MonsterManager.instance.Battle();

    }

    //도망가기 처리 함수
    public void _Escape_Dungeon()
    {

        Dungeon_Escape.instance._Open_Escape();

    }

    /*던전 최대 시간을 초과했을 때 나오는 함수*/
    public void DungeonFailed(){
        
        BattleStart = false;
        Dungeon_Dogs.instance.BattleStop();
        Dungeon_MonsterManager.instance.BattleStop();

        Dungeon_Reward.instance.Failed_RewardPopup();

    }

    IEnumerator Go_MainBattle()
    {

        yield return new WaitForSeconds(0.8f);

        LoadingManager.instance.NextScene = (int)Enum_Library.Scene_Check.SCENE_05_MAINBATTLE;
        SceneManager.LoadScene("Scene_99_Loading");

    }

    public void DungeonClear(){

        Debug.Log("Dungeon Clear");

        BattleStart = false;

        // Only the first clear opens the popup; Reward_Count keeps counting later calls.
        if(Reward_Count == 0){

            Dungeon_Reward.instance.Start_RewardPopup();

        }

        Reward_Count++;

    }

    public void Max_DPS_Check(){

        // Starts at 0, so an empty list gives 0. Example: [120, 450, 300] gives 450, pushed as
        // MaxValue to every dog's DPS bar.
        double maxDps = 0;

        for(int i = 0; i < Dps_List.Count; i++)
        {

            if(maxDps < Dps_List[i])
            {

                maxDps = Dps_List[i];

            }

        }

        for(int i = 0; i < Dungeon_Dogs.instance.dogs.Count; i++)
        {

            Dungeon_Dogs.instance.dogs[i].GetComponent<Dungeon_Dogs_Battle>().dpsBar.GetComponent<Dungeon_Dps_Bar>().MaxValue = maxDps;

        }

    }

}
