/*
 * Premium shop row priced in one of two currencies. Init_Data picks the value field and icon
 * layout by index, then the price icon by shop_buy_money, using the sprites held by UI_ShopList.
 * _Buy_Premium checks the matching balance, Gem for 2 and Ticket for 4, and either forwards the
 * index to Buy_Check or shows a shortage notice.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Shop_Premium : MonoBehaviour
{
    public ShopData Data_Premium;

    public Image Premium_Icon;
    public Image Premium_Price_Icon;

    #region TestField

    [Header("TextField")]
    public Text Premium_Value;

    public Text Premium_Price;

    #endregion

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Init_Data()
    {
        //데이터 초기화
        switch (Data_Premium.index)
        {
            case 150000:
            case 150001:
                Premium_Value.text = Data_Premium.shop_get_key.ToString();

                Premium_Icon.rectTransform.sizeDelta = new Vector2(108, 105);
                Premium_Icon.rectTransform.localPosition = new Vector2(-215, 70f);
                break;

            // Same output as the case above.
            case 150002:
                Premium_Value.text = Data_Premium.shop_get_key.ToString();

                Premium_Icon.rectTransform.sizeDelta = new Vector2(108, 105);
                Premium_Icon.rectTransform.localPosition = new Vector2(-215, 70f);
                break;

            case 150003:
            case 150004:
            case 150005:
                Premium_Value.text = Data_Premium.shop_get_ruby.ToString();

                Premium_Icon.rectTransform.sizeDelta = new Vector2(202.8f, 183.3f);
                Premium_Icon.rectTransform.localPosition = new Vector2(-220, 80f);
                break;
        }

        // Currency 2 only swaps the sprite and keeps its existing size. Currency 4 also resizes,
        // shifts and tilts it 35 degrees. Other values leave the icon untouched.
        switch (Data_Premium.shop_buy_money)
        {
            case 2:
                // m_Sprite_Premium_Price needs at least two entries: index 0 for currency 2, index
                // 1 for currency 4.
                Premium_Price_Icon.sprite = UI_ShopList.instance.m_Sprite_Premium_Price[0];
                break;

            case 4:
                Premium_Price_Icon.sprite = UI_ShopList.instance.m_Sprite_Premium_Price[1];
                Premium_Price_Icon.GetComponent<RectTransform>().sizeDelta = new Vector2(54, 33);
                Premium_Price_Icon.GetComponent<RectTransform>().localPosition = new Vector2(-30, 0);
                Premium_Price_Icon.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 35);

                break;
        }
        // Written without separators or a prefix, unlike the package rows.
        Premium_Price.text = Data_Premium.shop_price.ToString();
    }

    /// <summary>
    /// The balance is checked here and deducted once by the confirm popup, as for the item rows.
    /// Any currency type other than 2 or 4 does nothing besides the click sound.
    /// </summary>
    public void _Buy_Premium()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        switch (Data_Premium.shop_buy_money)
        {
            case 2:
                if (UserDataScript.instance.Gem >= Data_Premium.shop_price)
                {
                    UI_ShopList.instance.Buy_Check(Data_Premium.index);
                }
                else
                {
                    UI_Notice.instance.Open_Notice_Popup("루비가 부족합니다");
                }
                break;

            case 4:
                if (UserDataScript.instance.Ticket >= Data_Premium.shop_price)
                {
                    UI_ShopList.instance.Buy_Check(Data_Premium.index);
                }
                else
                {
                    UI_Notice.instance.Open_Notice_Popup("티켓이 부족합니다");
                }
                break;
        }
    }
}
