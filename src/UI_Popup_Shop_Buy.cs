/*
 * Completes a shop purchase for the item set in id and price. It closes the popup, deducts the
 * price from gems or tickets depending on the id, and reports the purchase to UI_ShopList.
 */
using UnityEngine;

public class UI_Popup_Shop_Buy : MonoBehaviour
{
    public int id;
    public int price;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Popup Buy - Item
    public void Buy_Item()
    {
        ExitManager.instance.ClosePopup();
        // Ids outside the listed ones only close the popup, and nothing is deducted.
        switch (id)
        {
            // 유물
            case 140002:
            case 140003:
            case 140004:
            case 140005:
                UserDataScript.instance.Update_Min_Gem(price);
                UI_ShopList.instance.Buy_Complete_04_Item(id);
                break;

            // 프리미엄 상품
            case 150000:
            case 150001:
                UserDataScript.instance.Update_Min_Gem(price);
                UI_ShopList.instance.Buy_Complete_05_Premium(id);
                break;
            case 150002:
            case 150003:
            case 150004:
            case 150005:
                // These four premium ids are paid in tickets, not gems.
                UserDataScript.instance.Update_Min_Ticket(price);
                UI_ShopList.instance.Buy_Complete_05_Premium(id);
                break;

        }
    }

    // Popup Cancel
    public void Cancle()
    {
        ExitManager.instance.ClosePopup();
    }
}
