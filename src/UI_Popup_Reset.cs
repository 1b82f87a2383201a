/*
 * Runs the rebirth reset. The popup shows the soul stones and start stage a reset would give.
 * _Go_Reset stops the walk and the battle and takes the cost, then the effect plays and the stored
 * type is handed to GameManager. The reset type is kept in a field between _Go_Reset and the
 * Start_Reset coroutine, which AdsComplete starts for the ad route.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Value;

public class UI_Popup_Reset : MonoBehaviour
{
    public static UI_Popup_Reset instance;

    public GameObject m_UI_Popup_Reset;

    public GameObject m_Reset_Effect;
    public Text m_Reset_Stage;
    public Text m_Soul_Value;

    private string resetType;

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
    }

    // Reset Check
    public void _Go_Reset(string type)
    {
        MainSoundManager.instance._UI_Btn_Sound();
        // Acts only while the character is in the Move or Battle phase. In any other phase,
        // including a reset already under way, the call does nothing after the button sound.
        if (DaengDaengScript.instance.m_Phase == DaengPhase.Move || DaengDaengScript.instance.m_Phase == DaengPhase.Battle)
        {
            // 500 gems are needed for the ruby type. Without them the notice shows and the walk
            // and the battle go on as they were.
            if (type == "Ruby" && UserDataScript.instance.Gem < 500)
            {
                UI_Notice.instance.Open_Notice_Popup("루비가 부족합니다");
                return;
            }
            resetType = type;
            // Stops any Start_Reset still running on this component before the phase changes.
            StopAllCoroutines();
            DaengDaengScript.instance.m_Phase = DaengPhase.Reset;
            DaengDaengScript.instance.Reset_Move();

            // The first monster in curMonsterList is reset if it is active; otherwise the boss is
            // reset.
            if (MapMonsterManager.instance.curMonsterList[0].activeInHierarchy)
            {
                MapMonsterManager.instance.curMonsterList[0].GetComponent<MonsterStatus>().Reset_Battle();
            }
            else
            {
                MapMonsterManager.instance.m_Boss.GetComponent<MonsterStatus>().Reset_Battle();
            }

            switch (resetType)
            {
                case "Ads":
                    // The ad route starts no coroutine here; AdsComplete starts it.
                    ADX.instance.ShowRewardAds(30);
                    break;
                case "Ruby":
                    UserDataScript.instance.Update_Min_Gem(500);
                    StartCoroutine("Start_Reset");
                    break;
                default:
                    StartCoroutine("Start_Reset");
                    break;
            }
        }
    }

    public void AdsComplete()
    {
        StartCoroutine("Start_Reset");
    }
    
    IEnumerator Start_Reset()
    {
        m_Reset_Effect.SetActive(true);
        // Rebind restarts the effect animation from its first state on each use.
        m_Reset_Effect.GetComponent<Animator>().Rebind();
        yield return new WaitForSeconds(1.5f);
        // The reset happens 1.5 seconds into the effect, and the effect hides and the popup closes
        // 0.2 seconds after that.
        GameManager.instance._Go_Reset(resetType);
        yield return new WaitForSeconds(0.2f);
        m_Reset_Effect.SetActive(false);
        _Close_Popup_Reset();
    }

    // Reset Popup Open
    public void _Open_Popup_Reset()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        // Stage 31 or higher is required, which matches the notice shown otherwise.
        if (UserDataScript.instance.m_Stage >= 31)
        {
            m_UI_Popup_Reset.SetActive(true);
            ExitManager.instance.InsertPopup(m_UI_Popup_Reset);

            double soul = ValueCalculation.Calculation_SoulStone(UserDataScript.instance.m_Stage);
            double treasure_soul = soul * ValueCalculation.Calculation_Treasure_Gem_01_Reset_Increase_Soul(TreasureDataJson.instance.gTreasureList[0].treasure_lv);
            double skill_soul = soul * ValueCalculation.Calculation_Skill_Beagle_Passive_03_SoulHunter(CharSkillDataJson.instance.m_Passive_Beagle_List[2].skill_level);
            // The bonus is the base amount times the sum of the treasure and skill rates. For
            // example, base 1000 with rates 0.1 and 0.2 gives 300, shown in red after the base
            // together with the rate.
            double bonus_soul = treasure_soul + skill_soul;

            double treasure_rate = ValueCalculation.Calculation_Treasure_Gem_01_Reset_Increase_Soul(TreasureDataJson.instance.gTreasureList[0].treasure_lv);
            double skill_rate = ValueCalculation.Calculation_Skill_Beagle_Passive_03_SoulHunter(CharSkillDataJson.instance.m_Passive_Beagle_List[2].skill_level);
            double bonus_rate = (treasure_rate + skill_rate);
            m_Soul_Value.text = ValueChange.ConvertValue(soul.ToString("F0")) + " + "
                + string.Format("<color=#ce2f13>{0}({1})</color>", 
                ValueChange.ConvertValue(bonus_soul.ToString("F0")), ValueCalculation._Convert_Value_To_Percent(1,bonus_rate));

            // The start stage is 1 plus the current stage times the treasure rate, kept at least 1
            // and then truncated. For example, stage 100 at rate 0.2 gives 21, which is stored on
            // UserDataScript.reset_stage and shown.
            double reset_stage = 1 + (UserDataScript.instance.m_Stage * ValueCalculation.Calculation_Treasure_Gem_02_Reset_Increase_Stage(TreasureDataJson.instance.gTreasureList[1].treasure_lv));
            if (reset_stage < 1)
            {
                reset_stage = 1;
            }

            int start_stage = (int)reset_stage;
           
            UserDataScript.instance.reset_stage = start_stage;
            m_Reset_Stage.text = "환생 시 시작 스테이지 : " + start_stage.ToString();
        }
        else
        {
            UI_Notice.instance.Open_Notice_Popup("30 스테이지 이후 가능합니다");
        }
       
    }

    // Reset Popup Close
    public void _Close_Popup_Reset()
    {
        ExitManager.instance.ClosePopup();
    }
}
