using UnityEngine;

/// <summary>
/// Costume collection popup whose only action is closing through ExitManager.
/// </summary>
public class UI_Popup_CostumeCollect : MonoBehaviour
{
    public GameObject m_Popup_Collect;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Costume Collect Popup Close
    public void Close_Collect()
    {
        ExitManager.instance.ClosePopup();
    }
}
