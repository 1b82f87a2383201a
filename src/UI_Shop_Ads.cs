/*
 * Shop row for an ad reward. It shows the ruby amount and the remaining cooldown as time text, and
 * it forwards a purchase to UI_ShopList only after the cooldown has run out.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Shop_Ads : MonoBehaviour
{
    public ShopData Data_Ads;

    public Image Ads_Icon;

    #region TestField

    [Header("TextField")]
    public Text Ads_Value;
    public Text Ads_Price;

    #endregion

    #region Time

    /// <summary>
    /// Set from outside; Update_TimeText truncates it to int for display.
    /// </summary>
    public float Ads_Cooltime;

    #endregion

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Init_Data()
    {
        //데이터 초기화
        Ads_Icon.GetComponent<RectTransform>().localPosition = new Vector2(-220, 95f);
        Ads_Value.text = Data_Ads.shop_get_ruby.ToString();


    }

    public void Update_TimeText()
    {
        Ads_Price.text = Value.ValueChange.ConvertKeyTimeString((int)Ads_Cooltime);
    }

    #region ButtonSection

    public void _Buy_Ads()
    {
        // While the cooldown is above zero a click does nothing, not even the button sound.
        if (Ads_Cooltime <= 0)
        {
            MainSoundManager.instance._UI_Btn_Sound();
            UI_ShopList.instance.Buy_Check(Data_Ads.index);
        }
    }

    #endregion


}
