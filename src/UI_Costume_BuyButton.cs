/*
 * Buy button for one costume of one dog. Init_Price stores and shows the price. The soul stone and
 * ruby handlers check the matching balance, subtract the price and unlock the costume, and the
 * ruby handler shows a notice when the balance is short. BuyFunction picks the costume list for
 * m_dogId, finds each entry whose index equals m_cosId, and marks it owned at level 1. It then
 * updates the matching slot in the costume list UI, runs the list's selection again and saves the
 * costume data.
 */
using UnityEngine;
using UnityEngine.UI;
using CostumeStats;

public class UI_Costume_BuyButton : MonoBehaviour
{
    public int m_dogId;
    public int m_cosId;
    public double m_price;
    public Text t_price;

    public void Init_Price(double price){
        m_price = price;
        // F0 rounds the price to a whole number for display, so 1500.6 shows as 1501.
        t_price.text = m_price.ToString("F0");

    }
    public void _Buy_SoulStone()
    {
        // A short soul stone balance does nothing at all, with no sound and no notice, unlike the
        // ruby path.
        if(UserDataScript.instance.Soulstone >= m_price){
            MainSoundManager.instance._UI_Btn_Sound();
            UserDataScript.instance.Update_Min_Soulstone(m_price);
            BuyFunction();
        }
    }

    public void _Buy_Ruby()
    {
        if(UserDataScript.instance.Gem >= m_price){
            MainSoundManager.instance._UI_Btn_Sound();
            UserDataScript.instance.Update_Min_Gem(m_price);
            BuyFunction();
        }else{
            /// Game Currency Notice
            UI_Notice.instance.Open_Notice_Popup("루비가 부족합니다");
        }
    }

    /// <summary>
    /// A package purchase only opens the shop; nothing is spent here.
    /// </summary>
    public void _Buy_Package(){
        MainSoundManager.instance._UI_Btn_Sound();
        UI_ShopList.instance._Open_ShopList();
    }

    void BuyFunction()
    {
        // A dog id outside 0 to 3 matches no case, and then only the save below runs.
        switch(m_dogId){
            case 0:
                for(int i = 0; i < CostumeDataJson.instance.Costume_01_Daeng_List.Count; i++){
                    if(m_cosId == CostumeDataJson.instance.Costume_01_Daeng_List[i].index){
                        CostumeDataJson.instance.Costume_01_Daeng_List[i].costume_get = (int)DefineData.CostumeGetState.owned;
                        CostumeDataJson.instance.Costume_01_Daeng_List[i].costume_level = 1;
                        // The slot list is indexed with the same i as the data list, so both lists
                        // must hold the costumes in the same order.
                        UI_CostumeList.instance.m_List_Daeng_Costume[i].GetComponent<CostumeData>().BuyCostume();
                        // This runs inside the loop for every match, so entries that share m_cosId
                        // would each be unlocked and selected.
                        UI_CostumeList.instance.Select_Costume();
                    }
                }
                break;
            case 1:
                for(int j = 0; j < CostumeDataJson.instance.Costume_02_Beagle_List.Count; j++){
                    if(m_cosId == CostumeDataJson.instance.Costume_02_Beagle_List[j].index){
                        CostumeDataJson.instance.Costume_02_Beagle_List[j].costume_get = (int)DefineData.CostumeGetState.owned;
                        CostumeDataJson.instance.Costume_02_Beagle_List[j].costume_level = 1;
                        UI_CostumeList.instance.m_List_Beagle_Costume[j].GetComponent<CostumeData>().BuyCostume();
                        UI_CostumeList.instance.Select_Costume();
                    }
                }
                break;
            case 2:
                for(int k = 0; k < CostumeDataJson.instance.Costume_03_French_List.Count; k++){
                    if(m_cosId == CostumeDataJson.instance.Costume_03_French_List[k].index){
                        CostumeDataJson.instance.Costume_03_French_List[k].costume_get = (int)DefineData.CostumeGetState.owned;
                        CostumeDataJson.instance.Costume_03_French_List[k].costume_level = 1;
                        UI_CostumeList.instance.m_List_French_Costume[k].GetComponent<CostumeData>().BuyCostume();
                        UI_CostumeList.instance.Select_Costume();
                    }
                }
                break;
            case 3:
                for(int l = 0; l < CostumeDataJson.instance.Costume_04_Schnauzer_List.Count; l++){
                    if(m_cosId == CostumeDataJson.instance.Costume_04_Schnauzer_List[l].index){
                        CostumeDataJson.instance.Costume_04_Schnauzer_List[l].costume_get = (int)DefineData.CostumeGetState.owned;
                        CostumeDataJson.instance.Costume_04_Schnauzer_List[l].costume_level = 1;
                        UI_CostumeList.instance.m_List_Schnauzer_Costume[l].GetComponent<CostumeData>().BuyCostume();
                        UI_CostumeList.instance.Select_Costume();
                    }
                }
                break;
        }

        // The costume data is saved once after the switch, whichever case ran.
        CostumeDataJson.instance.SaveJson();
    }
}
