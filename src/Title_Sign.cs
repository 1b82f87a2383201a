/*
 * Controls the terms popup. The confirm button works only while both toggles are on, and each
 * toggle change calls Agree to check again. Confirming registers the device token, stores Push = 0
 * and Agree = 1, starts login and hides the popup. Cancelling quits the app.
 */
using UnityEngine;
using UnityEngine.UI;
using BackEnd;

public class Title_Sign : MonoBehaviour
{
    public GameObject m_Popup_Agree;

    public GameObject[] Signs;
    public GameObject confirm;
    public Sprite[] confirm_sprite;

    // Start is called before the first frame update
    void Start()
    {
        Check_Agree();
    }

    void Check_Agree()
    {
        // Only the first two toggles are checked. Sprite 0 is the enabled look and sprite 1 the
        // disabled look.
        if (Signs[0].GetComponent<Toggle>().isOn && Signs[1].GetComponent<Toggle>().isOn)
        {
            confirm.GetComponent<Button>().enabled = true;
            confirm.GetComponent<Image>().sprite = confirm_sprite[0];
        }
        else
        {
            confirm.GetComponent<Button>().enabled = false;
            confirm.GetComponent<Image>().sprite = confirm_sprite[1];
        }
    }

    /// <summary>
    /// newValue is ignored. Check_Agree reads both toggles directly.
    /// </summary>
    public void Agree(bool newValue)
    {
        MainSoundManager.instance._UI_Btn_Sound();
        Check_Agree();
    }

    public void Agree_Confirm()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        Backend.Android.PutDeviceToken();
        PlayerPrefs.SetInt("Push", 0);
        // With Agree set to 1, later Version_Check runs skip this popup and go straight to the
        // server version check.
        PlayerPrefs.SetInt("Agree", 1);
        TitleSceneScript.instance.Start_Login();
        m_Popup_Agree.SetActive(false);
    }

    public void Agree_Cancle()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        Application.Quit();
    }
}
