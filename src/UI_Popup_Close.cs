using UnityEngine;

/// <summary>
/// Generic close button handler; plays the click sound and hides whatever popup the button passes
/// in.
/// </summary>
public class UI_Popup_Close : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // 현재 팝업창 닫기
    public void Close_Popup(GameObject popup)
    {
        MainSoundManager.instance._UI_Btn_Sound();
        popup.SetActive(false);
    }
}
