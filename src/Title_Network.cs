using UnityEngine;
using BackEnd;
using UnityEngine.UI;

public class Title_Network : MonoBehaviour
{
    public GameObject m_Popup_Network;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Retry button on the offline popup: reruns the network check, then hides this popup.
    /// </summary>
    public void Check_Network()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        TitleSceneScript.instance.Check_Network();
        // Hidden after the check, so if still offline the check's own SetActive(true) is undone by
        // this line.
        m_Popup_Network.SetActive(false);
    }
}
