/*
 * Drives one row of the treasure upgrade list in one of two modes, picked by the type string:
 * "Gem" rows read gTreasureList and are paid with Gem, while "Material" rows read treasureList and
 * are paid with GoldBone. _Update_List_data reads the entry at curIndex, computes its price,
 * current effect and next-level gain through ValueCalculation, and writes them into the row's
 * texts. _Treasure_LevelUp charges the cached price_01, raises the stored level, saves data and
 * asks UI_TreasureList to redraw the row, so a refresh must run before it for the price to match
 * the level. Check_LevelUp_Able switches the button sprite and enabled state by affordability.
 */
using BackEnd;
using UnityEngine;
using UnityEngine.UI;
using Value;

public class TreasureScrollData : MonoBehaviour
{
    /// <summary>
    /// Index into whichever list type selects; the -1 default is not a valid index, so it must be
    /// set before _Update_List_data or _Treasure_LevelUp runs.
    /// </summary>
    public int curIndex = -1;

    [Header("Info Text Field")]
    public Text InfoText;

    [Header("Icon Image")]
    public Image iconImg;

    [Header("Button Field")]
    public Button button;
    /// <summary>
    /// The price icon and price text sit together on the button, and TextLengthToIcon moves the
    /// icon according to how many characters the price text holds.
    /// </summary>
    public Image buttonPirce_01_Icon;
    public Text buttonPirce_01_Text;
    /// <summary>
    /// Shows the gain from one more level, prefixed with "+ " and formatted with the same code as
    /// the current effect.
    /// </summary>
    public Text AddValue_Text;
    public Image EnableImage;

    /// <summary>
    /// Check_LevelUp_Able uses entry 0 for an unaffordable button and entry 1 for an affordable
    /// one, so at least two sprites are needed.
    /// </summary>
    public Sprite[] UpgradeImages;

    public GameObject m_Btn_Effects;
    /// <summary>
    /// Shown in place of button once the entry's level equals its cap.
    /// </summary>
    public GameObject max_button;

    [Header("Data Field")]
    public string type;

    /// <summary>
    /// Entry read from TreasureDataJson on the last refresh; _Treasure_LevelUp compares its level
    /// with its cap before raising the stored level.
    /// </summary>
    TreasureData info_data = new TreasureData();
    /// <summary>
    /// These values are cached by _Update_List_data. Treasure_Value is the effect at the current
    /// level, AddValue the gain from one more level, price_01 the cost of that level, and
    /// Treasure_PercentType the format code handed to _Convert_Value_To_Percent.
    /// </summary>
    double Treasure_Value;
    int Treasure_PercentType;
    double AddValue;
    double price_01;

    /// <summary>
    /// Recomputed on each refresh as level equal to max level.
    /// </summary>
    bool lv_max;

    static System.Action<bool> rx = null, ry = null, rz = null;

    // 리스트 출력
    public void _Update_List_data()
    {
        // Each branch reads the entry and flags the cap. It then fills price, current effect and
        // one-level gain through the inner switch on curIndex. Finally it writes the three texts.
        switch (type)
        {
            case "Gem":
                info_data = TreasureDataJson.instance.gTreasureList[curIndex];

                // With level 10 and a cap of 10 this sets lv_max, and after the switch the upgrade
                // button is hidden and max_button shown.
                if (info_data.treasure_lv == TreasureDataJson.instance.gTreasureList[curIndex].treasure_max_lv)
                    lv_max = true;
                else
                    lv_max = false;

                // An index with no case here leaves price_01, AddValue, Treasure_Value and
                // Treasure_PercentType as they were from the previous refresh or their defaults.
                switch (curIndex)
                {
                    case 0: // 성물 수정 가격 및 현재 증가량 : 영혼석 흭득량 증가
                        price_01 = ValueCalculation.Calculation_Treasure_Gem_01_Price_Reset_Increase_Soul(info_data.treasure_lv);

                        // The shown gain is the effect at the next level minus the effect at the
                        // current one. At level 4 it is f(5) - f(4), which is exactly what one
                        // purchase adds.
                        AddValue = (ValueCalculation.Calculation_Treasure_Gem_01_Reset_Increase_Soul(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Gem_01_Reset_Increase_Soul(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Gem_01_Reset_Increase_Soul(info_data.treasure_lv);

                        Treasure_PercentType = 1;
                        break;
                    case 1: // 성물 수정 가격 및 현재 증가량 : 리셋 후 일정 스테이지 증가
                        price_01 = ValueCalculation.Calculation_Treasure_Gem_02_Price_Reset_Increase_Stage(info_data.treasure_lv);

                        AddValue = (ValueCalculation.Calculation_Treasure_Gem_02_Reset_Increase_Stage(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Gem_02_Reset_Increase_Stage(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Gem_02_Reset_Increase_Stage(info_data.treasure_lv);

                        Treasure_PercentType = 1;
                        break;
                    case 2: // 성물 수정 가격 및 현재 증가량 : 몬스터 N마리 처치 시 스테이지 추가 증가(+1)
                        price_01 = ValueCalculation.Calculation_Treasure_Gem_03_Price_Decrease_Stage_Monster(info_data.treasure_lv);

                        // These two effects show a flat gain of 1 instead of a formula difference,
                        // and they format with code 0 rather than the code 1 used by the two cases
                        // above.
                        AddValue = 1;
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Gem_03_Decrease_Stage_Monster(info_data.treasure_lv); ;

                        Treasure_PercentType = 0;
                        break;
                    case 3: // 성물 수정 가격 및 현재 증가량 : 열쇠 5개 -> 6개로 증가
                        price_01 = ValueCalculation.Calculation_Treasure_Gem_04_Price_Key_Poket(info_data.treasure_lv);

                        AddValue = 1;
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Gem_04_Key_Poket(info_data.treasure_lv); ;

                        Treasure_PercentType = 0;
                        break;
                }

                // The info text has three lines: the name with its level, the description, and
                // then the current effect formatted by Treasure_PercentType.
                InfoText.text = info_data.treasure_name + " Lv." + info_data.treasure_lv + "\n" + info_data.treasure_info + "\n" + ValueCalculation._Convert_Value_To_Percent(Treasure_PercentType, Treasure_Value);
                AddValue_Text.text = "+ " + ValueCalculation._Convert_Value_To_Percent(Treasure_PercentType, AddValue);
                // Gem prices are formatted with _Convert_Value_To_Percent code 0, while Material
                // prices below go through ValueChange.ConvertValue; TextLengthToIcon later reads
                // the length of this text.
                buttonPirce_01_Text.text = ValueCalculation._Convert_Value_To_Percent(0, price_01);
                break;
            case "Material":
                // Material rows read treasureList, a separate list from gTreasureList, so the same
                // curIndex names a different entry for each type.
                info_data = TreasureDataJson.instance.treasureList[curIndex];

                if (info_data.treasure_lv == TreasureDataJson.instance.treasureList[curIndex].treasure_max_lv)
                    lv_max = true;
                else
                    lv_max = false;

                switch (curIndex)
                {
                    case 0: // 성물 수정 가격 및 현재 증가량 : 공격력 증가
                        price_01 = ValueCalculation.Calculation_Treasure_Material_01_Price_Increase_Atk(info_data.treasure_lv);

                        AddValue = (ValueCalculation.Calculation_Treasure_Material_01_Increase_Atk(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Material_01_Increase_Atk(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Material_01_Increase_Atk(info_data.treasure_lv);

                        // When the displayed level is exactly 999, the achievement is reported at
                        // 100 percent and the callback ignores the result. Because this runs on
                        // every refresh, the report repeats each time the row is redrawn at that
                        // level.
                        if (info_data.treasure_lv == 999)
                            Social.ReportProgress("ACHIEVEMENT_ID_WEAPON_PLACEHOLDER", 100.0f, (bool success) => { });

                        Treasure_PercentType = 1;
                        break;
                    case 1: // 성물 수정 가격 및 현재 증가량 : 체력 증가
                        price_01 = ValueCalculation.Calculation_Treasure_Material_02_Price_Increase_Hp(info_data.treasure_lv);
                        ;
                        AddValue = (ValueCalculation.Calculation_Treasure_Material_02_Increase_Hp(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Material_02_Increase_Hp(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Material_02_Increase_Hp(info_data.treasure_lv);

                        if (info_data.treasure_lv == 999)
                            Social.ReportProgress("ACHIEVEMENT_ID_HEALTH_PLACEHOLDER", 100.0f, (bool success) => { });

                        Treasure_PercentType = 1;
                        break;
                    case 2: // 성물 수정 가격 및 현재 증가량 : 치명타 데미지 증가
                        price_01 = ValueCalculation.Calculation_Treasure_Material_03_Price_Increase_CriDmg(info_data.treasure_lv);

                        AddValue = (ValueCalculation.Calculation_Treasure_Material_03_Increase_CriDmg(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Material_03_Increase_CriDmg(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Material_03_Increase_CriDmg(info_data.treasure_lv);

                        if (info_data.treasure_lv == 999)
                            Social.ReportProgress("ACHIEVEMENT_ID_CRIDAMAGE_PLACEHOLDER", 100.0f, (bool success) => { });

                        Treasure_PercentType = 1;
                        break;

                    case 3: // 성물 수정 가격 및 현재 증가량 : 골드 획득 증가
                        price_01 = ValueCalculation.Calculation_Treasure_Material_04_Price_Increase_Gold(info_data.treasure_lv);
                        AddValue = (ValueCalculation.Calculation_Treasure_Material_04_Increase_Gold(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Material_04_Increase_Gold(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Material_04_Increase_Gold(info_data.treasure_lv);

                        Treasure_PercentType = 1;
                        break;
                    case 4: // 성물 수정 가격 및 현재 증가량 : 공격 속도 증가
                        price_01 = ValueCalculation.Calculation_Treasure_Material_05_Price_Increase_Atk_Speed(info_data.treasure_lv);
                        AddValue = (ValueCalculation.Calculation_Treasure_Material_05_Increase_Atk_Speed(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Material_05_Increase_Atk_Speed(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Material_05_Increase_Atk_Speed(info_data.treasure_lv);

                        Treasure_PercentType = 1;
                        break;
                    case 5: // 성물 수정 가격 및 현재 증가량 : 치명타 확률 증가
                        price_01 = ValueCalculation.Calculation_Treasure_Material_06_Price_Increase_Critical_Rate(info_data.treasure_lv);
                        AddValue = (ValueCalculation.Calculation_Treasure_Material_06_Increase_Critical_Rate(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Material_06_Increase_Critical_Rate(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Material_06_Increase_Critical_Rate(info_data.treasure_lv);

                        Treasure_PercentType = 1;
                        break;
                    case 6: // 성물 수정 가격 및 현재 증가량 : 이동 속도 증가
                        price_01 = ValueCalculation.Calculation_Treasure_Material_07_Price_Increase_MoveSpeed(info_data.treasure_lv);
                        AddValue = (ValueCalculation.Calculation_Treasure_Material_07_Increase_MoveSpeed(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Material_07_Increase_MoveSpeed(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Material_07_Increase_MoveSpeed(info_data.treasure_lv);

                        Treasure_PercentType = 1;
                        break;
                    case 7: // 성물 수정 가격 및 현재 증가량 : 몬스터 공격력 감소
                        price_01 = ValueCalculation.Calculation_Treasure_Material_08_Price_Decrease_Monster_Atk(info_data.treasure_lv);
                        AddValue = (ValueCalculation.Calculation_Treasure_Material_08_Decrease_Monster_Atk(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Material_08_Decrease_Monster_Atk(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Material_08_Decrease_Monster_Atk(info_data.treasure_lv);

                        Treasure_PercentType = 1;
                        break;
                    case 8: // 성물 수정 가격 및 현재 증가량 : 몬스터 체력 감소
                        price_01 = ValueCalculation.Calculation_Treasure_Material_09_Price_Decrease_Monster_Hp(info_data.treasure_lv);
                        AddValue = (ValueCalculation.Calculation_Treasure_Material_09_Decrease_Monster_Hp(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Material_09_Decrease_Monster_Hp(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Material_09_Decrease_Monster_Hp(info_data.treasure_lv);

                        Treasure_PercentType = 1;
                        break;
                    case 9: // 성물 수정 가격 및 현재 증가량 : 업그레이드 비용 감소
                        price_01 = ValueCalculation.Calculation_Treasure_Material_10_Price_Decrease_Upgrade_Price(info_data.treasure_lv);
                        AddValue = (ValueCalculation.Calculation_Treasure_Material_10_Decrease_Upgrade_Price(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Material_10_Decrease_Upgrade_Price(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Material_10_Decrease_Upgrade_Price(info_data.treasure_lv);

                        Treasure_PercentType = 1;
                        break;
                    case 10: // 성물 수정 가격 및 현재 증가량 : 상자 미믹 출현률 증가
                        price_01 = ValueCalculation.Calculation_Treasure_Material_11_Price_Increase_Mimic_Rate(info_data.treasure_lv);
                        AddValue = (ValueCalculation.Calculation_Treasure_Material_11_Increase_Mimic_Rate(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Material_11_Increase_Mimic_Rate(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Material_11_Increase_Mimic_Rate(info_data.treasure_lv);

                        // Mimic appearance rate formats with code 3, the only case in this method
                        // that uses it.
                        Treasure_PercentType = 3;
                        break;
                    case 11: // 성물 수정 가격 및 현재 증가량 : 미믹 골드킹 골드 획득량 증가
                        price_01 = ValueCalculation.Calculation_Treasure_Material_12_Price_Increase_Mimic_Gold(info_data.treasure_lv);
                        AddValue = (ValueCalculation.Calculation_Treasure_Material_12_Increase_Mimic_Gold(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Material_12_Increase_Mimic_Gold(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Material_12_Increase_Mimic_Gold(info_data.treasure_lv);

                        Treasure_PercentType = 1;
                        break;
                    case 12: // 성물 수정 가격 및 현재 증가량 : 황금 몬스터 출현률 증가
                        price_01 = ValueCalculation.Calculation_Treasure_Material_13_Price_Increase_Goldbone(info_data.treasure_lv);
                        AddValue = (ValueCalculation.Calculation_Treasure_Material_13_Increase_Goldbone(info_data.treasure_lv + 1) - ValueCalculation.Calculation_Treasure_Material_13_Increase_Goldbone(info_data.treasure_lv));
                        Treasure_Value = ValueCalculation.Calculation_Treasure_Material_13_Increase_Goldbone(info_data.treasure_lv);

                        Treasure_PercentType = 1;
                        break;
                }

                InfoText.text = info_data.treasure_name + " Lv." + info_data.treasure_lv + "\n" + info_data.treasure_info + "\n" + ValueCalculation._Convert_Value_To_Percent(Treasure_PercentType, Treasure_Value);
                AddValue_Text.text = "+ " + ValueCalculation._Convert_Value_To_Percent(Treasure_PercentType, AddValue);
                // F0 rounds the price to a whole number before conversion, so 1234.6 becomes
                // "1235".
                buttonPirce_01_Text.text = ValueChange.ConvertValue(price_01.ToString("F0"));
                break;
        }

        // At the cap the upgrade button is hidden and max_button shown.
        if (lv_max)
        {
            button.gameObject.SetActive(false);
            max_button.SetActive(true);
        }

        // Runs after either branch so the icon matches the price text just written.
        TextLengthToIcon();
    }

    // 보물 레벨업
    public void _Treasure_LevelUp()
    {
        // Records whether the currency was deducted; the level change, effects, saves and list
        // refresh after the switch all depend on it.
        bool paid = false;

        switch (type)
        {
            case "Gem":
                // Compares and charges against the price_01 cached by the last _Update_List_data;
                // when Gem falls short, a notice popup opens instead.
                if (UserDataScript.instance.Gem >= price_01)
                {
                    UserDataScript.instance.Update_Min_Gem(price_01);

                    paid = true;
                }
                else
                {
                    UI_Notice.instance.Open_Notice_Popup("루비가 부족합니다");
                }

                break;
            case "Material":
                // Material rows charge GoldBone; a shortfall leaves paid false and opens no
                // notice.
                if (UserDataScript.instance.GoldBone >= price_01)
                {
                    UserDataScript.instance.Update_Min_Goldbone(price_01);

                    paid = true;
                }
                break;
        }

        // The level rises only when payment went through and the cached entry's level is still
        // below its cap.
        if (paid && info_data.treasure_max_lv > info_data.treasure_lv)
        {
            switch (type)
            {
                case "Gem":
                    // Increments the entry in TreasureDataJson's list at curIndex, so the next
                    // refresh and the save both see the new level.
                    TreasureDataJson.instance.gTreasureList[curIndex].treasure_lv++;
                    break;
                case "Material":
                    TreasureDataJson.instance.treasureList[curIndex].treasure_lv++;
                    break;
            }

            // The effect object is activated and its Animator rebound, so the button animation
            // restarts on every level-up.
            m_Btn_Effects.SetActive(true);
            m_Btn_Effects.GetComponent<Animator>().Rebind();

            MainSoundManager.instance._UI_Btn_Sound();
            // After the level change, the character status is updated first, then user data is
            // saved, then treasure data is saved.
            DaengDaengScript.instance.Update_Status();

            UserDataJson.instance.SaveUserJson();

            TreasureDataJson.instance.SaveJson();

            // Refreshes character list entries 0 through 3, four calls in all.
            for (int i = 0; i < 4; i++)
            {
                UI_CharList.instance.UpdateCharList(i);
            }

            // Passes type and curIndex so UI_TreasureList can redraw this entry with the new level
            // and price.
            UI_TreasureList.instance.Update_TreasureList(type, curIndex);
        }
    }

    /// <summary>
    /// Only Material rows are checked. When price_01 exceeds GoldBone, the Button component is
    /// disabled and sprite 0 shown; otherwise it is enabled with sprite 1. For example, a price of
    /// 500 with 499 GoldBone disables the button.
    /// </summary>
    public void Check_LevelUp_Able()
    {
        if (type == "Material")
        {
            if (price_01 > UserDataScript.instance.GoldBone)
            {
                button.GetComponent<Button>().enabled = false;
                button.GetComponent<Image>().sprite = UpgradeImages[0];
            }
            else if (price_01 <= UserDataScript.instance.GoldBone)
            {
                button.GetComponent<Button>().enabled = true;
                button.GetComponent<Image>().sprite = UpgradeImages[1];
            }
        }
    }

    

    /// <summary>
    /// Shifts the price icon left by a fixed offset per text length, so longer price strings push
    /// it further out.
    /// </summary>
    public void TextLengthToIcon()
    {
        int length = buttonPirce_01_Text.text.Length;

        // #.#X 타입 대응
        string str = buttonPirce_01_Text.text;
        bool hasDot = str.Contains(".");

        // With a dot, offsets start at -40 for four characters and move 9 units left per extra
        // character, so a five-character string such as "12.5K" puts the icon at -49; lengths
        // outside 4 to 6 leave it in place.
        if (hasDot)
        {
            switch (length)
            {
                case 4:
                    buttonPirce_01_Icon.transform.localPosition = new Vector2(-40f, 0f);
                    break;
                case 5:
                    buttonPirce_01_Icon.transform.localPosition = new Vector2(-49f, 0f);
                    break;
                case 6:
                    buttonPirce_01_Icon.transform.localPosition = new Vector2(-58f, 0f);
                    break;
            }
        }
        else
        {
            // Without a dot, offsets start at -30 for one character and move 5 units left per
            // character, so "250" puts the icon at -40; lengths outside 1 to 5 leave it where it
            // was.
            switch (length)
            {
                case 1:
                    buttonPirce_01_Icon.transform.localPosition = new Vector2(-30f, 0f);
                    break;
                case 2:
                    buttonPirce_01_Icon.transform.localPosition = new Vector2(-35f, 0f);
                    break;
                case 3:
                    buttonPirce_01_Icon.transform.localPosition = new Vector2(-40f, 0f);
                    break;
                case 4:
                    buttonPirce_01_Icon.transform.localPosition = new Vector2(-45f, 0f);
                    break;
                case 5:
                    buttonPirce_01_Icon.transform.localPosition = new Vector2(-50f, 0f);
                    break;
            }
        }
    }
}
