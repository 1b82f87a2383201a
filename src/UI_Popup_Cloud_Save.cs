/*
 * Runs the cloud save popup. Cloud_Save sets isCloud, disables ExitManager and pauses time, then
 * starts CloudDataJson.SaveToCloud. Cloud_Save_Complete undoes all three and shows button 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Popup_Cloud_Save : MonoBehaviour
{
    public static UI_Popup_Cloud_Save instance;
    public GameObject m_Popup_Cloud_Save;

    public GameObject[] Cloud_Save_Button;
    public Text Cloud_Save_Text;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Initialize_CloudSave()
    {
        Cloud_Save_Button[0].SetActive(true);
        // Button 1 stays hidden until a save completes, so a popup reused from an earlier save
        // starts at the prompt again.
        Cloud_Save_Button[1].SetActive(false);
        Cloud_Save_Text.text = "<color=#ce2f13><인터넷 연결 필수></color>\n클라우드에 데이터를 저장합니다\n<color=#FFFF00>이전에 저장된 데이터는 삭제됩니다</color>";
    }

    public void Cloud_Save()
    {
        UI_Popup_Config.instance.isCloud = true;
        ExitManager.instance.isAble = false;
        Cloud_Save_Button[0].SetActive(false);
        Cloud_Save_Text.text = "<color=#ce2f13><인터넷 연결 필수></color>\n데이터를 저장 중 입니다\n<color=#ce2f13>종료시 데이터 손실 우려가 있습니다</color>";
        CloudDataJson.instance.SaveToCloud();
        Time.timeScale = 0;
    }

    public void Cloud_Save_Complete()
    {
        Time.timeScale = 1;
        UI_Popup_Config.instance.isCloud = false;
        ExitManager.instance.isAble = true;
        Cloud_Save_Button[1].SetActive(true);
        Cloud_Save_Text.text = "데이터 저장이 완료되었습니다";
    }

    public void Close_CloudSave()
    {
        // While a save runs, isCloud stays true and this close request is ignored; only
        // Cloud_Save_Complete clears it.
        if (UI_Popup_Config.instance.isCloud == false)
        {
            ExitManager.instance.ClosePopup();
        }
    }
}
