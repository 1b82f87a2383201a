/*
 * Shop item row paid in Gem. Init_Data chooses the value text and icon layout by the item's index,
 * then writes the price. _Buy_Item compares Gem with the price and either forwards the index to
 * Buy_Check or opens a shortage notice.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Shop_Items : MonoBehaviour
{
    public ShopData Data_Item;

    public Image Item_Icon;

    #region TestField

    [Header("TextField")]
    public Text Item_Value;
    public Text Item_Price;

    #endregion

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Init_Data()
    {
        //데이터 초기화
        switch (Data_Item.index)
        {
            case 140002:
                Item_Value.text = Data_Item.shop_get_gold.ToString();

                Item_Icon.rectTransform.sizeDelta = new Vector2(130, 130);
                Item_Icon.rectTransform.localPosition = new Vector2(-215, 85f);
                break;

            case 140003:
                // Dividing by 60 gives the number shown before the 분 (minutes) suffix, e.g. 1800
                // shows as "30분".
                Item_Value.text = (Data_Item.shop_buff_speed / 60).ToString() + "분";

                Item_Icon.rectTransform.sizeDelta = new Vector2(141, 146);
                Item_Icon.rectTransform.localPosition = new Vector2(-215, 90f);
                break;

            case 140004:
                Item_Value.text = (Data_Item.shop_buff_attack / 60).ToString() + "분";

                Item_Icon.rectTransform.sizeDelta = new Vector2(141, 146);
                Item_Icon.rectTransform.localPosition = new Vector2(-215, 90f);
                break;

            case 140005:
                Item_Value.text = (Data_Item.shop_buff_gold / 60).ToString() + "분";

                Item_Icon.rectTransform.sizeDelta = new Vector2(141, 146);
                Item_Icon.rectTransform.localPosition = new Vector2(-215, 90f);
                break;
        }
        // Plain ToString, so no group separators, unlike the package rows.
        Item_Price.text = Data_Item.shop_price.ToString();
    }

    #region ButtonSection

    public void _Buy_Item()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        // Checked before the confirm step; when it is short, Buy_Check is never reached.
        if (UserDataScript.instance.Gem >= Data_Item.shop_price)
        {
            UI_ShopList.instance.Buy_Check(Data_Item.index);
        }
        else
        {
            UI_Notice.instance.Open_Notice_Popup("루비가 부족합니다");
        }
    }

    #endregion


}
