using UnityEngine;

/// <summary>
/// Credits popup whose only action is closing through ExitManager.
/// </summary>
public class UI_Popup_Credit : MonoBehaviour
{
    public GameObject m_Popup_Credit;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Credit Popup Close
    public void Close_Credit()
    {
        ExitManager.instance.ClosePopup();
    }
}
