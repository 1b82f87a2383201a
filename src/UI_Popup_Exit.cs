using UnityEngine;

/// <summary>
/// Exit confirmation popup: it either quits the app or closes itself.
/// </summary>
public class UI_Popup_Exit : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }


    // Application Quit
    public void GameExit()
    {
        // The click sound is started just before quitting, so it may be cut off.
        MainSoundManager.instance._UI_Btn_Sound();
        Application.Quit();
    }

    // Popup Close
    public void Close_Exit()
    {
        ExitManager.instance.ClosePopup();
    }
}
