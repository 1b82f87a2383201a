using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Notice popup whose only action is closing through ExitManager.
/// </summary>
public class UI_Popup_Notice : MonoBehaviour
{
    public Text notice;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Popup Close
    public void Close_Notice()
    {
        ExitManager.instance.ClosePopup();
    }
}
