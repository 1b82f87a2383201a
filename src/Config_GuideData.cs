/*
 * Button handler: plays the UI click sound, then opens the guide tab for this id.
 */
using UnityEngine;
using UnityEngine.UI;

public class Config_GuideData : MonoBehaviour
{
    public int id;

    public Text title;

    void Start()
    {
    }

    public void Open_Popup_Guide()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        UI_Popup_GuideTap.instance.Open_GuideTap(id);
    }
}
