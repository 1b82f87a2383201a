/*
 * Builds the title scene in code: Managers first creates the objects meant to outlive the scene,
 * then Title makes the canvas and sets TitleSceneScript's fields to new objects. The logo starts
 * transparent, the title image at zero scale and the fade black, while the skip button, continue
 * prompt and version popup start hidden. The agree and network popups are kept as templates beside
 * their Panel_Agree and Panel_Network parents, and the backend object holds the same status label
 * as the title script.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class Scenes
{
    /// <summary>The managers the game keeps across scenes; each keeps itself in its Awake.</summary>
    static void Managers()
    {
        // Each manager is a root object with no parent; DontDestroyOnLoad keeps only root objects
        // across scene loads.
        Add<LoadingManager>("LoadingManager", null);
        // Only the sound manager gets Fill here; the others get no fields set.
        Fill(Add<MainSoundManager>("MainSoundManager", null));
        Add<GPGSManager>("GPGSManager", null);
        Add<StageDataJson>("StageDataJson", null);
        Add<TipTextJson>("TipTextJson", null);
        // All JSON data scripts share one JsonData object, so they are created and destroyed
        // together.
        Make("JsonData", null, typeof(JsonManager), typeof(UserDataJson), typeof(DogDataJson), typeof(TreasureDataJson),
            typeof(CharSkillDataJson), typeof(CostumeDataJson), typeof(QuestDataJson), typeof(RepeatQuestDataJson),
            typeof(ShopDataJson), typeof(StoryDataJson), typeof(PostDataJson), typeof(UserPostDataJson), typeof(DailyDataJson),
            typeof(SpecialDailyDataJson), typeof(GuideTextJson), typeof(TutorialDataJson), typeof(AdsTimeJson), typeof(GameTestData),
            typeof(CloudDataJson));
    }

    /// <summary>Build index 0: logo, intro, network and version checks, agreement, login, Continue.</summary>
    static void Title()
    {
        // Managers run before the canvas is made, so they exist before any title object.
        Managers();
        var canvas = Make("Canvas", null).transform;
        Gate(canvas);
        var title = Add<TitleSceneScript>("TitleSceneScript", canvas);
        // The main camera is placed at (0, 10, -10).
        title.m_camera = MainCamera(new Vector3(0, 10, -10));
        title.logo = Make("logo", canvas, typeof(Image));
        // Alpha 0 makes the logo start fully transparent.
        title.logo.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        title.m_Fade = Make("m_Fade", canvas, typeof(Image));
        title.m_Fade.GetComponent<Image>().color = Color.black;
        title.title = Add<Image>("title", canvas);
        // Zero scale hides the title image without deactivating it.
        title.title.transform.localScale = Vector3.zero;
        title.char_01 = Make("char_01", canvas, typeof(Image));
        title.char_02 = Make("char_02", canvas, typeof(Image));
        title.char_03 = Make("char_03", canvas, typeof(Image));
        title.char_04 = Make("char_04", canvas, typeof(Image));
        title.Skip_Title = Make("Skip_Title", canvas, typeof(Button));
        title.Skip_Title.SetActive(false);
        title.copyright = Label("copyright", canvas, "Copyright ©", false).gameObject;
        title.version = Label("version", canvas, "", false).gameObject;
        title.statusText = Label("statusText", canvas, "", false);
        Continue(title, canvas);
        title.BackEnd = Make("BackEnd", canvas, typeof(TheBackend_Initialize));
        // The backend script and the title script hold the same Text, so status lines from either
        // show in one place.
        title.BackEnd.GetComponent<TheBackend_Initialize>().statusText = title.statusText;
        title.m_UI_Popup_VersionCheck = Make("m_UI_Popup_VersionCheck", canvas, typeof(Image));
        Label("VersionText", title.m_UI_Popup_VersionCheck.transform, "새로운 버전이 있습니다. 업데이트 후 이용해 주세요.");
        // The version popup is built with its message and then hidden.
        title.m_UI_Popup_VersionCheck.SetActive(false);
        title.Panel_Agree = Make("Panel_Agree", canvas).transform;
        title.prefab_Agree = AgreePopup();
        title.Panel_Network = Make("Panel_Network", canvas).transform;
        title.prefab_Network = NetworkPopup();
    }

    /// <summary>The touch prompt and its button, hidden until the login report shows them.</summary>
    static void Continue(TitleSceneScript title, Transform parent)
    {
        // The prompt carries an ImageAlpha next to its Image, and its button is a separate object
        // that starts hidden.
        title.m_Continue = Make("m_Continue", parent, typeof(Image), typeof(ImageAlpha));
        Label("ContinueText", title.m_Continue.transform, "화면을 터치해 주세요");
        title.m_Continue.SetActive(false);
        title.m_Continue_Btn = Make("m_Continue_Btn", parent, typeof(Button));
        title.m_Continue_Btn.SetActive(false);
    }

    static GameObject AgreePopup()
    {
        var root = Prefab("Popup_Agree", typeof(Title_Sign));
        var sign = root.GetComponent<Title_Sign>();
        sign.m_Popup_Agree = root;
        Label("AgreeText", root.transform, "서비스 이용약관과 개인정보 수집 및 이용에 동의해 주세요.");
        // Two toggles, each calling sign.Agree whenever its value changes.
        sign.Signs = Many("Sign", 2, root.transform, typeof(Toggle));
        foreach (var s in sign.Signs)
        {
            s.GetComponent<Toggle>().onValueChanged.AddListener(sign.Agree);
        }
        sign.confirm = Make("confirm", root.transform, typeof(Button), typeof(Image));
        sign.confirm_sprite = Assets<Sprite>("confirm_sprite", 2);
        return root;
    }

    static GameObject NetworkPopup()
    {
        var root = Prefab("Popup_Network", typeof(Title_Network));
        root.GetComponent<Title_Network>().m_Popup_Network = root;
        Label("NetworkText", root.transform, "인터넷 연결을 확인해 주세요.");
        return root;
    }
}
