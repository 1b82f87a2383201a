/*
 * Drives the title screen as a chain of callbacks. The logo fades in and then out, TitleStart
 * starts music and the bgMoving intro, and Finish_TitleAnim runs when the intro ends or is
 * skipped. Check_Network then shows an offline popup or goes on to Version_Check. On a first run,
 * Version_Check shows the agreement popup. Otherwise it compares the app version with the server's
 * latest version before Start_Login hands off to GPGSManager. LoginFinished requests stage chart
 * data, TitleComplete reveals the continue prompt, and _Go_Main moves to the loading scene.
 */
using BackEnd;
using DG.Tweening;
using Firebase.Analytics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/*  Title Script
 *  게임을 시작하면, 인트로 이미지가 움직이고 Title Image Start Click 글씨가 나옵니다.
 */

public class TitleSceneScript : MonoBehaviour
{
    public static TitleSceneScript instance;

    public GameObject m_Fade;
    public GameObject Skip_Title;

    [Header("Intro Image")]
    public GameObject m_camera;
    public GameObject char_01;
    public GameObject char_02;
    public GameObject char_03;
    public GameObject char_04;
    public Image title;

    public GameObject m_Continue;
    public GameObject m_Continue_Btn;

    public GameObject BackEnd;
    public Text statusText;
    public GameObject m_UI_Popup_VersionCheck;

    /// <summary>
    /// Set to true only by the skip path. Start sets it back to false.
    /// </summary>
    public bool forceFinish;

    public GameObject logo;

    [Header("Game Agree")]
    public GameObject prefab_Agree;
    public GameObject m_Popup_Agree;
    public Transform Panel_Agree;

    [Header("Network")]
    public GameObject prefab_Network;
    public GameObject m_Popup_Network;
    public Transform Panel_Network;

    [Header("Copyright & Version")]
    public GameObject version;
    public GameObject copyright;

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

    void Start()
    {
        
        forceFinish = false;
        LogoTime();
    }

    void LogoTime()
    {
        // OnComplete chains the steps: a 1.5 s fade in, then LogoComplete's 1.5 s fade out, then
        // TitleStart. The title appears about 3 s after Start.
        logo.GetComponent<Image>().DOFade(1f, 1.5f).OnComplete(LogoComplete);
    }

    void LogoComplete()
    {
        logo.GetComponent<Image>().DOFade(0f, 1.5f).OnComplete(TitleStart);
    }
    void TitleStart()
    {
        MainSoundManager.instance.SoundInit();
        MainSoundManager.instance.BGM_Title();

        m_Fade.GetComponent<Image>().DOFade(0f, 0.5f);

        // The coroutine is started by its name, so the string must match the method name.
        // Forced_Anim_Finish can stop it with StopAllCoroutines.
        StartCoroutine("bgMoving");

        // The characters start at zero scale so that bgMoving can pop each one up to full size.
        char_01.transform.localScale = Vector2.zero;
        char_02.transform.localScale = Vector2.zero;
        char_03.transform.localScale = Vector2.zero;
        char_04.transform.localScale = Vector2.zero;
    }


    IEnumerator bgMoving()
    {
        Skip_Title.SetActive(true);
        m_camera.transform.DOMoveY(0f, 3f).SetEase(Ease.Linear);
        // This 3 s wait matches the camera tween's duration, so the characters appear once the pan
        // ends.
        yield return new WaitForSeconds(3f);

        copyright.SetActive(true);
        char_01.transform.DOScale(1f, 0.5f).SetEase(Ease.InOutElastic);
        // Each pop tween lasts 0.5 s, but the next one starts after 0.35 s, so they overlap. The
        // whole intro takes 3 + 4 × 0.35 + 1 = 5.4 s before Finish_TitleAnim runs.
        yield return new WaitForSeconds(0.35f);

        char_02.transform.DOScale(1f, 0.5f).SetEase(Ease.InOutElastic);
        yield return new WaitForSeconds(0.35f);

        char_03.transform.DOScale(1f, 0.5f).SetEase(Ease.InOutElastic);
        yield return new WaitForSeconds(0.35f);

        char_04.transform.DOScale(1f, 0.5f).SetEase(Ease.InOutElastic);
        yield return new WaitForSeconds(0.35f);

        title.transform.DOScale(1f, 0.5f).SetEase(Ease.InOutElastic);
        yield return new WaitForSeconds(1f);
        Finish_TitleAnim();
    }

    public void Forced_Anim_Finish()
    {
        forceFinish = true;
        // Stopping the coroutine keeps bgMoving from calling Finish_TitleAnim a second time.
        // DOKill stops each running tween before the final values are set, so no tween writes over
        // them.
        StopAllCoroutines();
        m_camera.transform.DOKill();
        m_camera.transform.position = new Vector3(0f, 0f, -10f);
        char_01.transform.DOKill();
        char_01.transform.localScale = Vector2.one;
        char_02.transform.DOKill();
        char_02.transform.localScale = Vector2.one;
        char_03.transform.DOKill();
        char_03.transform.localScale = Vector2.one;
        char_04.transform.DOKill();
        char_04.transform.localScale = Vector2.one;
        title.transform.DOKill();
        title.transform.localScale = Vector2.one;
        Finish_TitleAnim();
    }

    void Finish_TitleAnim()
    {
        copyright.SetActive(true);
        // The continue prompt stays hidden at zero scale until TitleComplete grows it.
        m_Continue.transform.localScale = Vector3.zero;

        Skip_Title.SetActive(false);
        Check_Network();
    }

    public void Check_Network()
    {
        statusText.gameObject.SetActive(true);
        statusText.text = "인터넷 연결을 확인 중 입니다";
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // The popup is created once and reused. Its retry button hides it and calls
            // Check_Network again.
            if (m_Popup_Network == null)
            {
                m_Popup_Network = Instantiate<GameObject>(prefab_Network);
                // After SetParent, scale and local position are reset so the popup sits centered
                // in the panel.
                m_Popup_Network.transform.SetParent(Panel_Network);
                m_Popup_Network.transform.localScale = Vector3.one;
                m_Popup_Network.transform.localPosition = Vector3.zero;
            }
            m_Popup_Network.SetActive(true);
        }
        else
        {
            Version_Check();
        }
    }

    public void _Go_Main()
    {
        LoadingSceneAnim.instance.LoadingGate_Close();
        LoadingManager.instance.NextScene = (int)Enum_Library.Scene_Check.SCENE_05_MAINBATTLE;
        StartCoroutine("LoadingSceneMove");
    }

    IEnumerator LoadingSceneMove()
    {
        // The PlayerPrefs flag makes this analytics event log only the first time, as long as the
        // saved prefs remain.
        if (PlayerPrefs.GetInt("F_Loding", 0) == 0)
        {
            FirebaseAnalytics.LogEvent("Custom_Login_Event", "Loading", "Success");
            PlayerPrefs.SetInt("F_Loding", 1);
        }

        // The scene load waits 0.8 s after LoadingGate_Close has been started.
        yield return new WaitForSeconds(0.8f);
        SceneManager.LoadScene("Scene_99_Loading");
    }
    
    void Version_Check()
    {
        statusText.text = "버전 체크 중 입니다";

        string version = Application.version;
        Debug.Log("Current Version : " + version);

        this.version.GetComponent<Text>().text = "Ver " + version;
        this.version.SetActive(true);

        // A value of 0 means the terms are not yet accepted. Accepting sets Agree to 1 and calls
        // Start_Login directly, so the server version check is skipped on that run.
        if (PlayerPrefs.GetInt("Agree", 0) == 0)
        {
            if (m_Popup_Agree == null)
            {
                m_Popup_Agree = Instantiate<GameObject>(prefab_Agree);
                m_Popup_Agree.transform.SetParent(Panel_Agree);
                m_Popup_Agree.transform.localScale = Vector3.one;
                m_Popup_Agree.transform.localPosition = Vector3.zero;
            }
            m_Popup_Agree.SetActive(true);
        }
        else
        {
            // The call returns its result directly. On failure the error message stays on screen
            // and the flow stops here, with no retry.
            BackendReturnObject bro = Backend.Utils.GetLatestVersion();
            if (bro.IsSuccess() == false)
            {
                statusText.text = "버전 정보를 불러오지 못했습니다\n잠시 후 다시 시도해 주세요";
                return;
            }

            LitJson.JsonData json = bro.GetReturnValuetoJSON();

            string bro_version = json["version"].ToString();

            // This is an exact string comparison, so any difference, older or newer, opens the
            // update popup instead of logging in.
            if (version == bro_version)
            {
                Start_Login();
            }
            else
            {
                m_UI_Popup_VersionCheck.SetActive(true);
            }
        }
    }

    IEnumerator Login_Function()
    {
        // The status text changes only after this 0.5 s pause.
        yield return new WaitForSeconds(0.5f);
        statusText.text = "로그인 중입니다";
        if (PlayerPrefs.GetInt("F_Login_Start", 0) == 0)
        {
            FirebaseAnalytics.LogEvent("Custom_Login_Event", "Login_Start", "Success");
            PlayerPrefs.SetInt("F_Login_Start", 1);
        }

        GPGSManager.instance.Login();
    }

    public void Start_Login() { StartCoroutine("Login_Function"); }

    public void LoginFinished()
    {
        StageDataJson.instance.Get_Chart_StageData();
    }

    public void TitleComplete()
    {
        statusText.gameObject.SetActive(false);
        // m_Continue was set to zero scale in Finish_TitleAnim. Here it grows to 1.5 over 0.5 s.
        m_Continue.transform.DOScale(1.5f, 0.5f);
        m_Continue.SetActive(true);
        m_Continue.GetComponent<ImageAlpha>().FadeAlpha();
        m_Continue_Btn.SetActive(true);
    }

    public void Go_AppUpdate()
    {
        // Opens the app's store listing in an external app or browser.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.BralaNia.SibaSaga");
    }
}
