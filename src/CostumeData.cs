/*
 * Drives one costume slot in the costume list. Initialize_Costume picks the frame sprite from the
 * costume's grade and sets the lock icon, grey tint and selected mark from the costume's ownership
 * and equip flags. Tapping the slot marks it selected and hands the costume index to the costume
 * list. BuyCostume switches the slot to the owned look and switches the list from its buy tab to
 * its upgrade tab.
 */
using UnityEngine;
using UnityEngine.UI;
using CostumeStats;
using Value;

public class CostumeData : MonoBehaviour
{
    public Costume Data_Costume;
    public GameObject select_Icon;
    public GameObject lock_Icon;
    public Image m_icon;
    public Image m_iconMask;
    public Image m_iconFrame;
    public Sprite[] sprite_Frame;

    public void Initialize_Costume()
    {
        // Only the unique and epic grades set a frame; any other grade keeps the sprite already
        // assigned.
        switch(Data_Costume.costume_grade){
            case (int)DefineData.CostumeGrade.unique:
                m_iconFrame.sprite = sprite_Frame[0];
                break;
            case (int)DefineData.CostumeGrade.epic:
                m_iconFrame.sprite = sprite_Frame[1];
                break;
        }

        switch(Data_Costume.costume_get){
            case (int)DefineData.CostumeGetState.unOwned:
                lock_Icon.SetActive(true);
                // A grey tint of (100,100,100) marks an unowned costume, and owned costumes get
                // full white.
                m_icon.color = new Color32(100,100,100,255);
                break;
            case (int)DefineData.CostumeGetState.owned:
                lock_Icon.SetActive(false);
                m_icon.color = new Color32(255,255,255,255);
                if(Data_Costume.costume_equip == 1){
                    select_Icon.SetActive(true);
                }else{
                    select_Icon.SetActive(false);
                }
                break;
        }
    }

    public void _Select_Costume()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        select_Icon.SetActive(true);
        UI_CostumeList.instance.m_Select_Index = Data_Costume.index;
        UI_CostumeList.instance.Select_Costume();
    }

    public void BuyCostume()
    {
        lock_Icon.SetActive(false);
        m_icon.color = new Color32(255,255,255,255);
        UI_CostumeList.instance.Upgrade_Btn_Tap.SetActive(true);
        UI_CostumeList.instance.Buy_Btn_Tap.SetActive(false);
        UI_CostumeList.instance.Check_Count();
    }
}
