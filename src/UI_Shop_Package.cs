/*
 * One package row. Init_Data picks the active buy button from the purchase counts, shows a
 * highlight for grade 1 and fills the text fields. Update_Data refreshes only the buttons and the
 * count after a purchase changes them. Clicks forward the package index to UI_ShopList.Buy_Check
 * without a balance check.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Shop_Package : MonoBehaviour
{
    public ShopData Data_Package;

    /// <summary>
    /// Two entries: index 0 while shop_get_value is below shop_get_max_value, index 1 otherwise.
    /// </summary>
    public GameObject[] BuyButton;

    /// <summary>
    /// Active only for grade 1; every other grade hides it.
    /// </summary>
    public GameObject Package_Hot;

    #region TestField

    [Header("TextField")]
    public Text Package_Name;
    public Text Package_Info;
    public Text Package_Notice_Info;
    public Text Package_Buy_Count;
    public Text Package_Price;


    private string Package_Price_Form;

    #endregion

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Init_Data()
    {
        //버튼 스위치
        if (Data_Package.shop_get_value < Data_Package.shop_get_max_value)
        {
            BuyButton[0].SetActive(true);
            BuyButton[1].SetActive(false);
        }
        else
        {
            BuyButton[1].SetActive(true);
            BuyButton[0].SetActive(false);
        }

        //핫이벤트
        if (Data_Package.shop_grade == 1)
        {
            Package_Hot.SetActive(true);
        }
        else
        {
            Package_Hot.SetActive(false);
        }


        // The label's starting text becomes the prefix, so calling Init_Data twice would append
        // the price to an already filled label.
        Package_Price_Form = Package_Price.text;
        //데이터 초기화
        Package_Name.text = Data_Package.shop_name;
        Package_Info.text = Data_Package.shop_info;
        Package_Notice_Info.text = Data_Package.shop_add_info;
        Package_Buy_Count.text = "구매가능 " + Data_Package.shop_get_value.ToString() + "/" + Data_Package.shop_get_max_value.ToString();
        // "{0:N0}" groups thousands with no decimals, e.g. 5500 shows as the prefix followed by
        // "5,500".
        Package_Price.text = Package_Price_Form + string.Format("{0:N0}", Data_Package.shop_price);
    }

    /// <summary>
    /// Refreshes after a purchase: the buttons and the count label.
    /// </summary>
    public void Update_Data()
    {
        // Same rule as Init_Data, so the buttons swap once the purchase count reaches the maximum.
        if (Data_Package.shop_get_value < Data_Package.shop_get_max_value)
        {
            BuyButton[0].SetActive(true);
            BuyButton[1].SetActive(false);
        }
        else
        {
            BuyButton[1].SetActive(true);
            BuyButton[0].SetActive(false);
        }
        Package_Buy_Count.text = "구매가능 " + Data_Package.shop_get_value.ToString() + "/" + Data_Package.shop_get_max_value.ToString();
    }

    public void _Buy_Package()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        // The index alone identifies the package to the confirm step.
        UI_ShopList.instance.Buy_Check(Data_Package.index);
    }
}
