/*
 * Drives the cloud load popup through four states: prompt, loading, success and no data.
 * Cloud_Load sets isCloud, disables ExitManager and pauses time before asking GPGSManager to load.
 * Cloud_Load_Complete or Failed_CloudLoad then shows the result, with button 1 shown on success
 * and button 2 on failure.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_Popup_Cloud_Load : MonoBehaviour
{
    public static UI_Popup_Cloud_Load instance;
    public GameObject m_Popup_Cloud_Load;

    public GameObject[] Cloud_Load_Button;
    public Text Cloud_Load_Text;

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

    public void Initialize_CloudLoad()
    {
        Cloud_Load_Button[0].SetActive(true);
        // Buttons 1 and 2 are hidden on every opening, so a reused popup starts again at the
        // prompt.
        Cloud_Load_Button[1].SetActive(false);
        Cloud_Load_Button[2].SetActive(false);
        Cloud_Load_Text.text = "<color=#ce2f13><인터넷 연결 필수></color>\n클라우드에 저장된 데이터를 불러옵니다\n<color=#FFFF00>현재 기기의 데이터는 모두 삭제됩니다</color>";
    }

    public void Cloud_Load()
    {
        UI_Popup_Config.instance.isCloud = true;
        ExitManager.instance.isAble = false;
        Cloud_Load_Button[0].SetActive(false);
        Cloud_Load_Text.text = "<color=#ce2f13><인터넷 연결 필수></color>\n데이터를 불러오는 중입니다\n<color=#ce2f13>종료시 데이터 손실 우려가 있습니다</color>";
        GPGSManager.instance.AutoLoadData();
        Time.timeScale = 0;
    }

    public void Cloud_Load_Complete()
    {
        // isCloud is left true here, so Close_CloudLoad does nothing and the only way on is
        // Cloud_Load_Restart.
        Time.timeScale = 1;
        Cloud_Load_Button[1].SetActive(true);
        Cloud_Load_Text.text = "데이터를 성공적으로 불러왔습니다\n게임을 다시 시작합니다";
    }

    public void Cloud_Load_Restart()
    {
        Destroy(JsonManager.instance.JsonData);
        SceneManager.LoadScene(0);
    }

    public void Close_CloudLoad()
    {
        // Closing is ignored from Cloud_Load until Failed_CloudLoad clears isCloud.
        if (UI_Popup_Config.instance.isCloud == false)
        {
            ExitManager.instance.ClosePopup();
        }
    }

    public void Failed_CloudLoad()
    {
        // Nothing was loaded, so the game goes on: time, the close button and the back key are
        // given back (Cloud_Load set all three).
        Time.timeScale = 1;
        UI_Popup_Config.instance.isCloud = false;
        ExitManager.instance.isAble = true;
        Cloud_Load_Button[2].SetActive(true);
        Cloud_Load_Text.text = "저장된 데이터가 없습니다";
    }
}
