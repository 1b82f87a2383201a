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
    /// Retry button on the offline popup: hides this popup, then reruns the network check.
    /// </summary>
    public void Check_Network()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        m_Popup_Network.SetActive(false);
        TitleSceneScript.instance.Check_Network();
    }
}
