/*
 * One event package row. Init_Data picks the active buy button from the purchase counts, shows a
 * border line by grade and fills the text fields from ShopData. Update_Data repeats only the
 * button choice and the count label after the counts change. Clicks send the package index to
 * UI_ShopList.Buy_Check. Init_Data reads the price label's starting text as a prefix, so it is
 * meant to run once per row.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Shop_EventPackage : MonoBehaviour
{
    public ShopData Data_EventPackage;

    /// <summary>
    /// Needs two entries; exactly one is active: index 0 while shop_get_value is below
    /// shop_get_max_value (e.g. 2/3), index 1 once it reaches it (3/3).
    /// </summary>
    public GameObject[] BuyButton;

    public Image EventLine;
    /// <summary>
    /// Index 0 is used for grade 1 and index 1 for grade 2; any other grade hides the line.
    /// </summary>
    public Sprite[] EventLine_Spirtes;

    #region TestField

    [Header("TextField")]
    public Text EventPackage_Name;
    public Text EventPackage_Info;
    public Text EventPackage_Notice_Info;
    public Text EventPackage_Buy_Count;
    public Text EventPackage_Price;


    private string EventPackage_Price_Form;

    #endregion


    // Start is called before the first frame update
    void Start()
    {

    }

    public void Init_Data()
    {
        //버튼 스위치
        if (Data_EventPackage.shop_get_value < Data_EventPackage.shop_get_max_value)
        {
            BuyButton[0].SetActive(true);
            BuyButton[1].SetActive(false);
        }
        else
        {
            BuyButton[1].SetActive(true);
            BuyButton[0].SetActive(false);
        }

        //라인 초기설정
        if (Data_EventPackage.shop_grade == 1)
        {
            EventLine.sprite = EventLine_Spirtes[0];
            EventLine.gameObject.SetActive(true);
        }
        else if (Data_EventPackage.shop_grade == 2)
        {
            EventLine.sprite = EventLine_Spirtes[1];
            EventLine.gameObject.SetActive(true);
        }
        else
        {
            EventLine.gameObject.SetActive(false);
        }

        // Captures whatever the label holds now, so a second Init_Data call would take the already
        // filled price as its prefix and append the price again.
        EventPackage_Price_Form = EventPackage_Price.text;
        //데이터 초기화

        EventPackage_Name.text = Data_EventPackage.shop_name;
        EventPackage_Info.text = Data_EventPackage.shop_info;
        EventPackage_Notice_Info.text = Data_EventPackage.shop_add_info;
        EventPackage_Buy_Count.text = "구매가능 " + Data_EventPackage.shop_get_value.ToString() + "/" + Data_EventPackage.shop_get_max_value.ToString();
        // "{0:N0}" adds group separators and drops decimals per the current culture, e.g. 33000
        // becomes "33,000" after the prefix.
        EventPackage_Price.text = EventPackage_Price_Form + string.Format("{0:N0}", Data_EventPackage.shop_price);
    }

    #region ButtonSection

    public void _Buy_Event_Package()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        // No balance check happens here; the index goes straight to the confirm step.
        UI_ShopList.instance.Buy_Check(Data_EventPackage.index);
    }
    #endregion

    /// <summary>
    /// Refreshes after a purchase: the buttons and the count label.
    /// </summary>
    public void Update_Data()
    {

        if (Data_EventPackage.shop_get_value < Data_EventPackage.shop_get_max_value)
        {
            BuyButton[0].SetActive(true);
            BuyButton[1].SetActive(false);
        }
        else
        {
            BuyButton[1].SetActive(true);
            BuyButton[0].SetActive(false);
        }
        EventPackage_Buy_Count.text = "구매가능 " + Data_EventPackage.shop_get_value.ToString() + "/" + Data_EventPackage.shop_get_max_value.ToString();
    }

}
