/*
 * Main settings screen. When opened, it fills in the player ID, the app version and the reward
 * state, then routes each settings button to its action. Subpopups (my info, coupon, story book,
 * guide, cloud save, cloud load, credit) are each made from a prefab on first use, parented here
 * and reused. Each opening pushes the popup onto ExitManager, which does the closing. Sound and
 * push toggles keep their state in PlayerPrefs, with 0 for on and 1 for off. isCloud is shared
 * with the cloud popups to block closing during a transfer.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Popup_Config : MonoBehaviour
{
    public static UI_Popup_Config instance;
    public GameObject m_UI_Config;

    [Header("Config_Data")]
    public Text user_id;
    public Text game_version;
    /// <summary>
    /// Index 0 is shown while user_get_facebook is 0, and index 1 once it is 1.
    /// </summary>
    public Text[] config_facebook;

    [Header("MyInfo")]
    public GameObject prefab_MyInfo;
    public GameObject m_MyInfo;

    [Header("Coupon")]
    public GameObject prefab_config_Coupon;
    public GameObject m_config_Coupon;

    [Header("Story")]
    public GameObject prefab_config_Story;
    public GameObject m_config_Story;

    [Header("Sound")]
    public Image Sound_Icon;
    /// <summary>
    /// Index 0 is the on icon and index 1 the off icon; Push_Sprite uses the same order.
    /// </summary>
    public Sprite[] Sound_Sprite;
    public Text Sound_Text;

    [Header("Guide")]
    public GameObject prefab_config_guide;
    public GameObject m_config_guide;

    [Header("Cloud Data Save")]
    public GameObject prefab_config_cloud_save;
    public GameObject m_config_cloud_save;

    [Header("Cloud Data Load")]
    public GameObject prefab_config_cloud_load;
    public GameObject m_config_cloud_load;

    [Header("Push Message")]
    public Image Push_Icon;
    public Sprite[] Push_Sprite;
    public Text Push_Text;

    [Header("Credit")]
    public GameObject prefab_config_credit;
    public GameObject m_config_credit;

    /// <summary>
    /// The cloud save and load popups set this while a transfer runs, and their close handlers
    /// ignore requests while it is true.
    /// </summary>
    public bool isCloud = false;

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

    public void Open_Main_Config()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        // The nickname and id are read at opening, so the line shows whatever GPGSManager holds at
        // that moment.
        user_id.text = "ID : " + GPGSManager.instance.gpgs_nickname + "(" + GPGSManager.instance.gpgs_id + ")";
        user_id.fontSize = 20;

        game_version.text = "Version : " + UnityEngine.Application.version;

        // Any flag value other than 0 or 1 leaves both labels as they were.
        if(UserDataJson.instance.userData.user_get_facebook == 0)
        {
            config_facebook[0].gameObject.SetActive(true);
            config_facebook[1].gameObject.SetActive(false);
        }
        else if (UserDataJson.instance.userData.user_get_facebook == 1)
        {
            config_facebook[0].gameObject.SetActive(false);
            config_facebook[1].gameObject.SetActive(true);
        }

        // Refreshed on every opening so the sound label matches the stored value.
        Initialized_Sound();
        ExitManager.instance.InsertPopup(m_UI_Config);
        m_UI_Config.SetActive(true);
    }

    public void Close_Config()
    {       
        // Nothing is hidden directly; closing goes through ExitManager, which got m_UI_Config from
        // Open_Main_Config. No button sound plays here, unlike the other handlers.
        ExitManager.instance.ClosePopup();
    }

    public void Config_MyInfo()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        if (m_MyInfo == null)
        {
            m_MyInfo = Instantiate(prefab_MyInfo);
            m_MyInfo.transform.SetParent(transform);
            m_MyInfo.transform.localScale = Vector3.one;
            m_MyInfo.transform.localPosition = Vector3.zero;
        }

        // Initialize_MyInfo runs on every opening, whereas the story book and guide are
        // initialised only when first created.
        m_MyInfo.GetComponent<UI_Config_MyInfo>().Initialize_MyInfo();
        m_MyInfo.SetActive(true);
        ExitManager.instance.InsertPopup(m_MyInfo);
    }

    public void Config_Facebook()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        // The reward is given only while the flag is 0. For example, the first tap sets it to 1
        // and adds 500 gems, and later taps add none.
        if (UserDataJson.instance.userData.user_get_facebook == 0)
        {
            config_facebook[0].gameObject.SetActive(false);
            config_facebook[1].gameObject.SetActive(true);
            UserDataJson.instance.userData.user_get_facebook = 1;
            UserDataScript.instance.Update_Add_Gem(500);
        }
        // The page opens whether or not a reward was given.
        Application.OpenURL("http://www.facebook.com/bralania");
    }

    public void Config_Review()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.BralaNia.SibaSaga");
    }

    public void Config_Ranking()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        // Each score is reported with an empty callback, so a failed report goes unnoticed. The
        // leaderboard UI opens right away without waiting for the reports.
        UnityEngine.Social.ReportScore(UserDataJson.instance.userData.user_best_stage, "LEADERBOARD_ID_TOP_FLOOR", (bool success) => { });
        UnityEngine.Social.ReportScore(UserDataJson.instance.userData.user_lv_challenge_tower, "LEADERBOARD_ID_TORCH_TOWER", (bool success) => { });
        UnityEngine.Social.ReportScore(UserDataJson.instance.userData.user_max_cat_dungeon, "LEADERBOARD_ID_CAT_DUNGEON", (bool success) => { });
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    public void Config_Coupon()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        if (m_config_Coupon == null)
        {
            m_config_Coupon = Instantiate(prefab_config_Coupon);
            m_config_Coupon.transform.SetParent(transform);
            m_config_Coupon.transform.localScale = Vector3.one;
            m_config_Coupon.transform.localPosition = Vector3.zero;
        }

        m_config_Coupon.SetActive(true);
        ExitManager.instance.InsertPopup(m_config_Coupon);
    }

    public void Config_Story()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        
        if (m_config_Story == null)
        {
            m_config_Story = Instantiate(prefab_config_Story);
            m_config_Story.transform.SetParent(transform);
            m_config_Story.transform.localScale = Vector3.one;
            m_config_Story.transform.localPosition = Vector3.zero;
            // Initialised only on creation; later openings show the story book as it was left.
            m_config_Story.GetComponent<UI_Popup_StoryBook>().Initialize_StoryBook();
        }
        m_config_Story.SetActive(true);
        ExitManager.instance.InsertPopup(m_config_Story);
    }

    // 사운드 설정
    public void Initialized_Sound()
    {
        // A missing key reads as 0, so sound counts as on until changed. Values other than 0 or 1
        // leave the icon and text unchanged.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            Sound_Text.text = "사운드 ON";
            Sound_Icon.sprite = Sound_Sprite[0];
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Sound_Text.text = "사운드 OFF";
            Sound_Icon.sprite = Sound_Sprite[1];
        }
    }

    public void Config_Sound()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        // Flips the stored value between 0 and 1 and sets label and icon to the new state. For
        // example, 0 becomes 1 with the OFF text and icon 1. SoundInit is called only after the
        // new value is written.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            Sound_Text.text = "사운드 OFF";
            Sound_Icon.sprite = Sound_Sprite[1];
            PlayerPrefs.SetInt("Sound", 1);
        } 
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            Sound_Text.text = "사운드 ON";
            Sound_Icon.sprite = Sound_Sprite[0];
            PlayerPrefs.SetInt("Sound", 0);
        }
        MainSoundManager.instance.SoundInit();
    }

    public void _Open_Guide()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        if (m_config_guide == null)
        {
            m_config_guide = Instantiate(prefab_config_guide);
            m_config_guide.transform.SetParent(transform);
            m_config_guide.transform.localScale = Vector3.one;
            m_config_guide.transform.localPosition = Vector3.zero;
            // The guide list is built once, when the popup is first created.
            m_config_guide.GetComponent<UI_Popup_Guide>().Initialize_GuideList();
        }

        m_config_guide.SetActive(true);
        ExitManager.instance.InsertPopup(m_config_guide);
    }

    public void Config_Save()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        if (m_config_cloud_save == null)
        {
            m_config_cloud_save = Instantiate(prefab_config_cloud_save);
            m_config_cloud_save.transform.SetParent(transform);
            m_config_cloud_save.transform.localScale = Vector3.one;
            m_config_cloud_save.transform.localPosition = Vector3.zero;
        }

        // Each opening resets the popup to its prompt, even when it is reused.
        m_config_cloud_save.GetComponent<UI_Popup_Cloud_Save>().Initialize_CloudSave();
        m_config_cloud_save.SetActive(true);
        ExitManager.instance.InsertPopup(m_config_cloud_save);
    }

    public void Config_Load()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        if (m_config_cloud_load == null)
        {
            m_config_cloud_load = Instantiate(prefab_config_cloud_load);
            m_config_cloud_load.transform.SetParent(transform);
            m_config_cloud_load.transform.localScale = Vector3.one;
            m_config_cloud_load.transform.localPosition = Vector3.zero;
        }

        // Reset to the prompt, with only the start button visible, on every opening.
        m_config_cloud_load.GetComponent<UI_Popup_Cloud_Load>().Initialize_CloudLoad();
        m_config_cloud_load.SetActive(true);
        ExitManager.instance.InsertPopup(m_config_cloud_load);
    }

    public void _Acheivement() //gpgs 업적 확인
    {
        // Does nothing, not even the button sound, unless the local user is authenticated.
        if (UnityEngine.Social.localUser.authenticated)
        {
            MainSoundManager.instance._UI_Btn_Sound();

            UnityEngine.Social.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// Applies the stored push setting to the label, the icon and the device token. A missing key
    /// counts as 0, so the token is registered until the player turns push off.
    /// </summary>
    public void Initialize_Push()
    {
        // 푸시 ON
        if (PlayerPrefs.GetInt("Push") == 0)
        {
            Push_Text.text = "알림ON";
            Push_Icon.sprite = Push_Sprite[0];
            BackEnd.Backend.Android.PutDeviceToken();
        }
        // 푸시 OFF
        else if(PlayerPrefs.GetInt("Push") == 1)
        {
            Push_Text.text = "알림OFF";
            Push_Icon.sprite = Push_Sprite[1];
            BackEnd.Backend.Android.DeleteDeviceToken();
        }
    }

    public void _Check_Push()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        // Flips the stored value and the device token together: 0 deletes the token and stores 1,
        // and 1 registers it and stores 0.
        if (PlayerPrefs.GetInt("Push") == 0)
        {
            Push_Text.text = "알림OFF";
            Push_Icon.sprite = Push_Sprite[1];
            BackEnd.Backend.Android.DeleteDeviceToken();
            PlayerPrefs.SetInt("Push", 1);
        }
        else if (PlayerPrefs.GetInt("Push") == 1)
        {
            Push_Text.text = "알림ON";
            Push_Icon.sprite = Push_Sprite[0];
            BackEnd.Backend.Android.PutDeviceToken();
            PlayerPrefs.SetInt("Push", 0);
        }
    }

    public void Config_Credit()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        // Like the coupon popup, it is made once and shown with no setup on each opening.
        if(m_config_credit == null)
        {
            m_config_credit = Instantiate(prefab_config_credit);
            m_config_credit.transform.SetParent(transform);
            m_config_credit.transform.localScale = Vector3.one;
            m_config_credit.transform.localPosition = Vector3.zero;
        }

        m_config_credit.SetActive(true);
        ExitManager.instance.InsertPopup(m_config_credit);
    }
}
