/*
 * Builds and shows the end-of-run popup and sends the player on. DungeonManager calls
 * Initialze_RewardPopup during setup to set the reward value and icon by dungeon type, then
 * Start_RewardPopup on a clear or Failed_RewardPopup on a timeout; both rank the dogs by total
 * damage through Check_DPS. The buttons credit m_reward to UserDataScript, reopen the dungeon or
 * return to main battle, each going through the loading scene after restoring Time.timeScale,
 * which a cleared popup sets to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using LitJson;
using Value;
using UnityEngine.SocialPlatforms;

public class Dungeon_Reward : MonoBehaviour
{
    public static Dungeon_Reward instance;

    public GameObject m_UI_reward;
    public GameObject m_reward_Panel;
    
    [Header("Reward Value")]
    int reward_type;
    public double m_reward;

    public Text m_reward_Value_Text;
    public Image m_reward_Icon;
    public Sprite[] m_reward_sprites;

    public GameObject reward_Title;
    public GameObject m_reward_Value;

    [Header("Reward DPS")]    
    public Image[] DPS_Icon;
    public Text[] DPS_Text;
    public Sprite[] DPS_Dogs_Sprites;
    public List<DungeonDPS> dpsList;

    [Header("Reward Button")]
    public GameObject reward_button_Tower;
    public GameObject reward_button_ThiefCat;

    [Header("Reward Failed")]
    public GameObject reward_Failed_Title;
    public GameObject reward_button_Failed;
    public GameObject reward_Text_Failed;

    private float StartTime;
    private float second;

    /// <summary>
    /// Keeps the first instance as the shared one; StartTime seeds the per-frame timer in Update.
    /// </summary>
    void Awake(){

        if(instance == null){
            instance = this;
        } else if(instance != null){

            Destroy(this.gameObject);

        }

        StartTime = Time.realtimeSinceStartup;

    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // second holds the real time of the last frame; realtimeSinceStartup ignores timeScale, so
        // it keeps changing while the popup pauses the game.
        second = Time.realtimeSinceStartup - StartTime;
        StartTime = Time.realtimeSinceStartup;

    }

    public void Initialze_RewardPopup(){

        // Scale 0 hides the panel at once; the popup grows from here when it opens.
        m_reward_Panel.transform.DOScale(0,0f);

        reward_type = DungeonManager.instance.reward_type;

        int stage_num = DungeonManager.instance.tower_stage;

        switch(DungeonManager.instance.dungeon_Type)
        {
            // Type 0's reward is fixed by the floor number when the run begins.
            case 0:

                //보상값을 계산해주는 부분
                m_reward = Value.ValueCalculation.Calculation_Dungeon_Reward_01_Challenge_Tower(stage_num);

                m_reward_Icon.sprite = m_reward_sprites[0];
                m_reward_Value_Text.text = Value.ValueChange.ConvertValue(m_reward.ToString("F0"));
                m_reward_Value_Text.color = new Color32(215, 35, 35, 255);

                reward_button_Tower.SetActive(true);

                break;
            case 1:

                // Type 1 starts at 0 and grows as DungeonManager.ThiefCat_Next_Round adds each
                // floor's gold.
                m_reward = 0;

                m_reward_Icon.sprite = m_reward_sprites[1];
                m_reward_Value_Text.color = Color.yellow;

                reward_button_ThiefCat.SetActive(true);
                
                break;
        }

        TextLengthToIcon();
    }
    public void Start_RewardPopup(){
        
        MainSoundManager.instance._Effect_Dungeon_Clear_Sound();

        if(DungeonManager.instance.dungeon_Type == 1){

            // A Thief Cat run with no gold swaps in the failed title; either way the running total
            // is written to the label afterwards.
            if(m_reward == 0){
                reward_Title.SetActive(false);
                reward_Failed_Title.SetActive(true);
            } else if(m_reward > 0) {
                reward_Title.SetActive(true);
                reward_Failed_Title.SetActive(false);
            }

            m_reward_Value_Text.text = Value.ValueChange.ConvertValue(m_reward.ToString("F0"));
            TextLengthToIcon();

        } else {
            reward_Title.SetActive(true);
            reward_Failed_Title.SetActive(false);
        }
        
        Check_DPS();
        m_UI_reward.SetActive(true);
        // TimePause runs when the scale-in ends, freezing the game behind the popup until a
        // button's coroutine restores timeScale.
        m_reward_Panel.transform.DOScale(1,0.35f).SetEase(Ease.OutBack).OnComplete(TimePause);

    }

    void TimePause()
    {

        Time.timeScale = 0;

    }

    public void _Ads_Reward()
    {

        MainSoundManager.instance._UI_Btn_Sound();

        ADX.instance.ShowRewardAds(-1);

    }

    /// <summary>
    /// Credits m_reward through the call matching the dungeon type, then closes the loading gate
    /// and leaves for main battle.
    /// </summary>
    public void _Reward_Get(){
    
        MainSoundManager.instance._UI_Btn_Sound();

        switch (DungeonManager.instance.dungeon_Type)
        {
            case 0:

                UserDataScript.instance.Get_Dungeon_Reward_01_ChallengeTower(m_reward);

                break;
            case 1:
            
                UserDataScript.instance.Get_Dungeon_Reward_02_ThiefCat(m_reward);
                
                break;
        }

        LoadingSceneAnim.instance.LoadingGate_Close();

        StartCoroutine(Go_MainBattle());
    }
    IEnumerator Go_MainBattle()
    {

        // Time scale must be restored before waiting, or WaitForSeconds would never finish while
        // the game is paused; the popup's scale-in is stopped first, as its end would pause again.
        m_reward_Panel.transform.DOKill();
        Time.timeScale = 1;
        BuffSystem.instance.SaveTime();

        yield return new WaitForSeconds(0.8f);

        LoadingManager.instance.NextScene = (int)Enum_Library.Scene_Check.SCENE_05_MAINBATTLE;
        SceneManager.LoadScene("Scene_99_Loading");

    }

    public void Check_DPS(){

        dpsList = new List<DungeonDPS>();

        for(int i = 0; i < Dungeon_Dogs.instance.dogs.Count; i++)
        {

            dpsList.Add(new DungeonDPS(Dungeon_Dogs.instance.dogs[i].GetComponent<Dungeon_Dogs_Battle>().m_index,
                              Dungeon_Dogs.instance.dogs[i].GetComponent<Dungeon_Dogs_Battle>().TotalDmg));

        }

        // Sorts by damage, highest first: A below B returns 1, placing B ahead. Example: damages
        // 500, 1200, 800, 300 sort to 1200, 800, 500, 300. List.Sort is not stable, so equal
        // damages may come out in either order.
        dpsList.Sort(delegate (DungeonDPS A, DungeonDPS B)
        {

            if(A.dog_damage < B.dog_damage) return 1;

            else if(A.dog_damage > B.dog_damage) return -1;

            return 0;
         
        });  

        // Fills exactly four slots, so at least four dogs and four entries in DPS_Icon and
        // DPS_Text are needed, and each dog_id must be a valid index into DPS_Dogs_Sprites.
        for(int i = 0; i < 4; i++)
        {

            DPS_Icon[i].sprite = DPS_Dogs_Sprites[dpsList[i].dog_id];
            DPS_Text[i].text = ValueChange.ConvertValue(dpsList[i].dog_damage.ToString("F0"));

        }

    }

    public void Failed_RewardPopup(){

        reward_Title.SetActive(false);
        reward_Failed_Title.SetActive(true);

        reward_button_Tower.SetActive(false);
        reward_button_ThiefCat.SetActive(false);
        reward_button_Failed.SetActive(true);

        m_reward_Value.SetActive(false);

        reward_Text_Failed.SetActive(true);

        Check_DPS();

        // Unlike Start_RewardPopup, this one restores normal time and never pauses, since its
        // tween has no completion callback.
        Time.timeScale = 1;
        m_UI_reward.SetActive(true);
        m_reward_Panel.transform.DOScale(1,0.5f).SetEase(Ease.OutBack);

    }

    public void _Escape_Dungeon()
    {

        MainSoundManager.instance._UI_Btn_Sound();

        LoadingSceneAnim.instance.LoadingGate_Close();

        StartCoroutine(Go_MainBattle());

    }
    public void _Replay_Dungeon(){

        MainSoundManager.instance._UI_Btn_Sound();

        LoadingSceneAnim.instance.LoadingGate_Close();

        StartCoroutine(Go_ReplayBattle());

    }

    /// <summary>
    /// Same steps as Go_MainBattle, but the loading scene is told to open the dungeon scene again.
    /// </summary>
    IEnumerator Go_ReplayBattle()
    {

        m_reward_Panel.transform.DOKill();
        Time.timeScale = 1;
        BuffSystem.instance.SaveTime();
        yield return new WaitForSeconds(0.8f);

        LoadingManager.instance.NextScene = (int)Enum_Library.Scene_Check.SCENE_06_DUNGEON;
        SceneManager.LoadScene("Scene_99_Loading");

    }

    /// <summary>
    /// Moves the icon left as the reward text gets longer. Example: "250" has length 3 with no dot,
    /// giving -80; "12.5" has a dot and length 4, giving -90. Lengths outside these cases leave the
    /// icon where it was.
    /// </summary>
    public void TextLengthToIcon(){

        int LengthCount = m_reward_Value_Text.text.Length;

        string value = m_reward_Value_Text.text;

        if(value.Contains(".")){
            switch(LengthCount){
            case 4:
                    m_reward_Icon.transform.localPosition = new Vector2(-90, 0);
                break;
            case 5:
                    m_reward_Icon.transform.localPosition = new Vector2(-100, 0);
                break;
            case 6:
                    m_reward_Icon.transform.localPosition = new Vector2(-110, 0);
                break;
            }
        } else {
            switch(LengthCount){
            case 1:
                    m_reward_Icon.transform.localPosition = new Vector2(-50, 0);
                break;
            case 2:
                    m_reward_Icon.transform.localPosition = new Vector2(-70, 0);
                break;
            case 3:
                    m_reward_Icon.transform.localPosition = new Vector2(-80, 0);
                break;
            }
        }

    }

}
