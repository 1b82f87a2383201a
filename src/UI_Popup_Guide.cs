/*
 * Fills the guide list panel with seven entries built from one prefab, each given a fixed title
 * and an id from 0 to 6, and hides the popup on close.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_Popup_Guide : MonoBehaviour
{
    public GameObject m_Popup_Guide;
    public GameObject prefab_guide;
    public Transform guide_panel;

    public List<GameObject> List_Guide;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Initialize_GuideList()
    {
        // Each call adds seven new entries under guide_panel; nothing here removes earlier ones.
        for (int i = 0; i < 7; i++)
        {
            GameObject gd = Instantiate(prefab_guide);
            gd.transform.SetParent(guide_panel);
            gd.transform.localScale = Vector3.one;
            // Scale and position are reset after SetParent so the copy sits at the panel's origin
            // at unit scale.
            gd.transform.localPosition = Vector3.zero;
            switch (i)
            {
                case 0:
                    gd.GetComponent<Config_GuideData>().title.text = "가이드 1 - 탭 스킬";
                    break;
                case 1:
                    gd.GetComponent<Config_GuideData>().title.text = "가이드 2 - 캐릭터 레벨 업";
                    break;
                case 2:
                    gd.GetComponent<Config_GuideData>().title.text = "가이드 3 - 코스튬";
                    break;
                case 3:
                    gd.GetComponent<Config_GuideData>().title.text = "가이드 4 - 환생";
                    break;
                case 4:
                    gd.GetComponent<Config_GuideData>().title.text = "가이드 5 - 캐릭터 초월 & 스킬";
                    break;
                case 5:
                    gd.GetComponent<Config_GuideData>().title.text = "가이드 6 - 도전의 탑 & 도둑 고양이";
                    break;
                case 6:
                    gd.GetComponent<Config_GuideData>().title.text = "가이드 7 - 보물";
                    break;
            }
            // The id equals the loop index, so it matches the title chosen above for whatever
            // reads it from Config_GuideData.
            gd.GetComponent<Config_GuideData>().id = i;
            gd.SetActive(true);
        }
    }

    // Popup Close
    public void Close_Guide()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        // Hides the popup only by deactivating it, with no call to ExitManager.
        m_Popup_Guide.SetActive(false);
    }
}
