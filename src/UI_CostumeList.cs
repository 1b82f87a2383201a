/*
 * Builds and runs the costume screen for four dog characters. At start-up it spawns one icon per
 * costume for each dog, and any costume flagged as equipped is applied to both a preview sprite
 * and the in-game dog. A single code in m_Select_Index decides which dog tab and costume are
 * shown: Check_Costume, _Select_Dog and Select_Costume decode it, fill the texts and switch
 * between the buy and upgrade buttons. ScreenDogs_Change then equips and saves an owned costume,
 * or dims the preview and prepares the buy button. Upgrades spend gems and refresh stats, and the
 * owned count drives a bonus label and achievements.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using CostumeStats;

/// <summary>
/// A scene singleton whose public fields are read without null checks. Several arrays are indexed
/// in parallel with the CostumeDataJson lists by the same position, so their lengths and order have
/// to match. State is shared with GameManager (CurUI, the menu list, the UI delay),
/// DaengDaengScript (the four dogs) and CostumeDataJson (the persistent costume records), and is
/// changed in all of them.
/// </summary>
public class UI_CostumeList : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the first instance to wake. Every other script in this file's call chain,
    /// and any outside caller, reaches the panel through this static field.
    /// </summary>
    public static UI_CostumeList instance;

    /// <summary>
    /// Root object of the whole costume panel. It is the object that gets tweened in and out,
    /// activated and deactivated, registered in GameManager's menu list and compared against
    /// GameManager.CurUI to tell whether this panel is the one open.
    /// </summary>
    [Header("UI")]
    public GameObject m_UI_Costume;

    /// <summary>
    /// Menu button art. Entry 0 is shown while the panel is closed and entry 1 while it is open, so
    /// the array needs at least two sprites. m_UI_Icon displays the chosen one, and m_UI_Text is
    /// hidden while the panel is open.
    /// </summary>
    public Sprite[] m_UI_Icons;
    public Image m_UI_Icon;
    public GameObject m_UI_Text;

    /// <summary>
    /// One preview object per dog slot, 0 to 3. Each needs an Animator and a SpriteRenderer,
    /// because the code swaps controllers, sets the Attack bool and tints the sprite on these
    /// objects.
    /// </summary>
    [Header("CostumePanel")]
    public List<GameObject> ScreenDogs;

    /// <summary>
    /// A marker and an effect that jump horizontally under the selected dog tab. Select_Effect also
    /// needs an Animator, because it is rebound to restart its animation whenever a tab or owned
    /// costume is picked.
    /// </summary>
    public GameObject SelectImg;
    public GameObject Select_Effect;

    /// <summary>
    /// Prefab cloned once per costume. It must carry a CostumeData component exposing m_icon,
    /// Data_Costume, select_Icon and Initialize_Costume, which every clone is accessed through.
    /// </summary>
    [Header("CostumeList")]
    public GameObject costumeIcon;

    /// <summary>
    /// Per-dog icon containers, indexed 0 to 3 like the dogs. CostumePanel_Select is a parallel
    /// list of tab highlights. _Select_Dog loops over CostumePanel_Select.Count but indexes both
    /// lists, so CostumePanel must have at least as many entries.
    /// </summary>
    public List<GameObject> CostumePanel;
    public List<GameObject> CostumePanel_Select;
    public Sprite[] m_Sprite_CostumeIcon;

    /// <summary>
    /// The length of this array sets how many Daeng icons are built. Each position is also read
    /// from m_Anim_Normal and CostumeDataJson.Costume_01_Daeng_List, so those two need at least as
    /// many entries.
    /// </summary>
    [Header("CostumeList_Daeng")]
    public Sprite[] m_Icon_Normal;

    /// <summary>
    /// Animator controllers indexed by the same list position that ScreenDogs_Change receives as
    /// costumeIndex. Position 5 of the data list is shown with m_Anim_Normal[5].
    /// </summary>
    public RuntimeAnimatorController[] m_Anim_Normal;
    /// <summary>
    /// Spawned Daeng icons in build order, so a list position here equals the position in
    /// Costume_01_Daeng_List. ScreenDogs_Change relies on this when it toggles select_Icon by
    /// costumeIndex.
    /// </summary>
    public List<GameObject> m_List_Daeng_Costume;

    /// <summary>
    /// Beagle counterpart of the Daeng arrays. Its length drives how many icons are built for dog
    /// slot 1 and how far Costume_02_Beagle_List and m_Anim_Beagle are indexed.
    /// </summary>
    [Header("CostumeList_Beagle")]
    public Sprite[] m_Icon_Beagle;

    /// <summary>
    /// Beagle animator controllers, looked up by list position when the preview and dog slot 1
    /// change costume.
    /// </summary>
    public RuntimeAnimatorController[] m_Anim_Beagle;
    public List<GameObject> m_List_Beagle_Costume;

    /// <summary>
    /// French counterpart for dog slot 2. It is paired by position with Costume_03_French_List,
    /// m_Anim_French and m_List_French_Costume.
    /// </summary>
    [Header("CostumeList_French")]
    public Sprite[] m_Icon_French;

    public RuntimeAnimatorController[] m_Anim_French;
    public List<GameObject> m_List_French_Costume;

    /// <summary>
    /// Schnauzer counterpart for dog slot 3. It is paired by position with
    /// Costume_04_Schnauzer_List, m_Anim_Schnauzer and m_List_Schnauzer_Costume.
    /// </summary>
    [Header("CostumeList_Schnauzer")]
    public Sprite[] m_Icon_Schnauzer;

    public RuntimeAnimatorController[] m_Anim_Schnauzer;
    public List<GameObject> m_List_Schnauzer_Costume;

    /// <summary>
    /// The costume code of the current selection. Its range chooses the dog, and Select_Costume
    /// maps the exact value to a list position. For example, 21004 becomes position 4 of the Beagle
    /// list, and 42001 becomes position 10 of the Schnauzer list. It is overwritten from
    /// DaengStatus.m_Costume_Index whenever a dog tab is chosen.
    /// </summary>
    [Header("CostumeData")]
    public int m_Select_Index;

    /// <summary>
    /// Description fields filled by Select_Costume and Update_CostumeList. Check_Costume clears the
    /// name and info fields before rebuilding them. The skill field is set to null for unique-grade
    /// costumes.
    /// </summary>
    public Text m_Costume_NameField;
    public Text m_Costume_InfoField;
    public Text m_Costume_SkillField;
    public Text m_Costume_Count_Text;

    /// <summary>
    /// Check_Count recomputes both values from scratch on every call. They are only meaningful
    /// right after it runs.
    /// </summary>
    public int m_Costume_MaxCount;
    public int m_Costume_Count;

    /// <summary>
    /// Upgrade_Btn_Tap and Buy_Btn_Tap are mutually exclusive: owned costumes show the upgrade tab
    /// and unowned ones show the buy tab. Upgrade_Btn carries Button and UI_Costume_UpgradeButton
    /// components, which hold the price that _Upgrade_Costume charges.
    /// </summary>
    [Header("Buy & Upgrade")]
    public GameObject Upgrade_Btn_Tap;

    public GameObject Upgrade_Btn;
    public GameObject Buy_Btn_Tap;
    /// <summary>
    /// Buy_Btn[0] must carry UI_Costume_BuyButton, because it receives the dog id, costume code and
    /// price. Buy_Btn[1] is only shown or hidden: it appears alongside Buy_Btn[0] for epic-grade
    /// costumes.
    /// </summary>
    public GameObject[] Buy_Btn;

    /// <summary>
    /// The collection popup is created lazily from prefab_Collect on the first open and kept in
    /// m_Popup_Collect. Later opens reuse it, and it is parented under Panel_Collect.
    /// </summary>
    [Header("Costume Collect")]
    public GameObject prefab_Collect;

    public GameObject m_Popup_Collect;
    public Transform Panel_Collect;

    /// <summary>
    /// Keeps one instance. The first object to wake claims the static field, and later ones destroy
    /// their own GameObject.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            // Destroys the whole GameObject, not just this component, so anything else attached to
            // a duplicate is removed too.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Must run before the panel is used and after CostumeDataJson and DaengDaengScript have their
    /// data. It spawns the icons for each dog, restores each dog's equipped costume from the saved
    /// flags, hides every panel except the first, and registers the panel with GameManager.
    /// </summary>
    public void Initialize_CostumeList()
    {
        // Fresh lists are created on each call. Their order after the loop defines the
        // position-to-icon mapping that ScreenDogs_Change uses.
        m_List_Daeng_Costume = new List<GameObject>();
        m_List_Beagle_Costume = new List<GameObject>();
        m_List_French_Costume = new List<GameObject>();
        m_List_Schnauzer_Costume = new List<GameObject>();

        // Panel index i selects the dog. Panels 0 to 3 get icons from the matching sprite,
        // animator and data arrays. Any panel past 3 gets no icons and is only hidden.
        for (int i = 0; i < CostumePanel.Count; i++)
        {
            if (i == 0)
            {
                for (int a = 0; a < m_Icon_Normal.Length; a++)
                {
                    // SetParent keeps world position by default, which can change local scale
                    // under a scaled canvas. The scale is therefore reset to one right after
                    // parenting.
                    GameObject go = Instantiate(costumeIcon);
                    go.transform.SetParent(CostumePanel[i].transform);
                    go.transform.localScale = Vector3.one;

                    // The sprite and data record are assigned before Initialize_Costume, which
                    // runs next on the component and is given these values to work from.
                    go.GetComponent<CostumeData>().m_icon.sprite = m_Icon_Normal[a];
                    go.GetComponent<CostumeData>().Data_Costume = CostumeDataJson.instance.Costume_01_Daeng_List[a];

                    go.GetComponent<CostumeData>().Initialize_Costume();
                    // A costume_equip value of 1 marks the saved equipped costume. If several
                    // Daeng entries carried 1, each would overwrite the previous one, and the last
                    // in list order would stay applied.
                    if(go.GetComponent<CostumeData>().Data_Costume.costume_equip == 1)
                    {
						// Rebind resets the preview Animator before the controller is swapped, so
						// the controller is assigned to a freshly reset animator.
						ScreenDogs[0].GetComponent<Animator>().Rebind();
						ScreenDogs[0].GetComponent<Animator>().runtimeAnimatorController = m_Anim_Normal[a];
                        // The dog's DaengStatus stores the costume code from the data record.
                        // _Select_Dog later reads it back into m_Select_Index, so this is what
                        // selects the right costume when the panel opens.
                        DaengDaengScript.instance.m_Dogs[0].GetComponent<DaengStatus>().m_Costume_Index = go.GetComponent<CostumeData>().Data_Costume.index;
                        // The in-game dog takes the same controller the preview just received,
                        // which keeps the two showing the same costume.
                        DaengDaengScript.instance.m_Dogs[0].GetComponent<Animator>().runtimeAnimatorController = ScreenDogs[0].GetComponent<Animator>().runtimeAnimatorController;
					}
					
					// Icons are appended in data order, so the list position equals the costume's
					// position in Costume_01_Daeng_List.
					m_List_Daeng_Costume.Add(go);
                }
            }

            else if (i == 1)
            {
                // Same build for dog slot 1, using the Beagle sprites, data list and controllers.
                // The equipped Beagle costume is applied to ScreenDogs[1] and m_Dogs[1].
                for (int a = 0; a < m_Icon_Beagle.Length; a++)
                {
                    GameObject go = Instantiate(costumeIcon);
                    go.transform.SetParent(CostumePanel[i].transform);
                    go.transform.localScale = Vector3.one;

                    go.GetComponent<CostumeData>().m_icon.sprite = m_Icon_Beagle[a];
                    go.GetComponent<CostumeData>().Data_Costume = CostumeDataJson.instance.Costume_02_Beagle_List[a];

                    go.GetComponent<CostumeData>().Initialize_Costume();
					if (go.GetComponent<CostumeData>().Data_Costume.costume_equip == 1)
					{
						ScreenDogs[1].GetComponent<Animator>().Rebind();
						ScreenDogs[1].GetComponent<Animator>().runtimeAnimatorController = m_Anim_Beagle[a];
						DaengDaengScript.instance.m_Dogs[1].GetComponent<DaengStatus>().m_Costume_Index = go.GetComponent<CostumeData>().Data_Costume.index;
						DaengDaengScript.instance.m_Dogs[1].GetComponent<Animator>().runtimeAnimatorController = ScreenDogs[1].GetComponent<Animator>().runtimeAnimatorController;
					}
					// Appended in order, so the position matches Costume_02_Beagle_List.
					m_List_Beagle_Costume.Add(go);
                }
            }

            else if (i == 2)
            {
                // Same build for dog slot 2 with the French arrays. The equipped entry drives
                // ScreenDogs[2] and m_Dogs[2].
                for (int a = 0; a < m_Icon_French.Length; a++)
                {
                    GameObject go = Instantiate(costumeIcon);
                    go.transform.SetParent(CostumePanel[i].transform);
                    go.transform.localScale = Vector3.one;

                    go.GetComponent<CostumeData>().m_icon.sprite = m_Icon_French[a];
                    go.GetComponent<CostumeData>().Data_Costume = CostumeDataJson.instance.Costume_03_French_List[a];

                    go.GetComponent<CostumeData>().Initialize_Costume();
					if (go.GetComponent<CostumeData>().Data_Costume.costume_equip == 1)
					{
						ScreenDogs[2].GetComponent<Animator>().Rebind();
						ScreenDogs[2].GetComponent<Animator>().runtimeAnimatorController = m_Anim_French[a];

                        DaengDaengScript.instance.m_Dogs[2].GetComponent<DaengStatus>().m_Costume_Index = go.GetComponent<CostumeData>().Data_Costume.index;
                        DaengDaengScript.instance.m_Dogs[2].GetComponent<Animator>().runtimeAnimatorController = ScreenDogs[2].GetComponent<Animator>().runtimeAnimatorController;
					}
					m_List_French_Costume.Add(go);
                }
            }

            else if (i == 3)
            {
                // Same build for dog slot 3 with the Schnauzer arrays. The equipped entry drives
                // ScreenDogs[3] and m_Dogs[3].
                for (int a = 0; a < m_Icon_Schnauzer.Length; a++)
                {
                    GameObject go = Instantiate(costumeIcon);
                    go.transform.SetParent(CostumePanel[i].transform);
                    go.transform.localScale = Vector3.one;

                    go.GetComponent<CostumeData>().m_icon.sprite = m_Icon_Schnauzer[a];
                    go.GetComponent<CostumeData>().Data_Costume = CostumeDataJson.instance.Costume_04_Schnauzer_List[a];

                    go.GetComponent<CostumeData>().Initialize_Costume();
					if (go.GetComponent<CostumeData>().Data_Costume.costume_equip == 1)
					{
						ScreenDogs[3].GetComponent<Animator>().Rebind();
						ScreenDogs[3].GetComponent<Animator>().runtimeAnimatorController = m_Anim_Schnauzer[a];

                        DaengDaengScript.instance.m_Dogs[3].GetComponent<DaengStatus>().m_Costume_Index = go.GetComponent<CostumeData>().Data_Costume.index;
                        DaengDaengScript.instance.m_Dogs[3].GetComponent<Animator>().runtimeAnimatorController = ScreenDogs[3].GetComponent<Animator>().runtimeAnimatorController;
					}
					m_List_Schnauzer_Costume.Add(go);
                }
            }


            // Only panel 0 stays active after setup, so the first dog's icons are what shows until
            // _Select_Dog switches tabs.
            if(i != 0)
            {
                CostumePanel[i].SetActive(false);
            }
        }
        // Adds the panel root to GameManager's menu list so GameManager code can reach it with its
        // other menus.
        GameManager.instance.m_Menu_UI.Add(m_UI_Costume);
    }

    /// <summary>
    /// Toggle handler for the costume menu button. It does nothing while GameManager's UI delay is
    /// positive. Otherwise it opens the panel when no UI is open, closes it when it is the open UI,
    /// or replaces whichever other UI is open with it.
    /// </summary>
    public void _Open_CostumeList()
    {
        if(GameManager.instance.m_UI_DelayTime <= 0)
        {
            MainSoundManager.instance._UI_Btn_Sound();
            // No UI is open, so the panel slides in. CurUI is only set when the tween finishes,
            // through _ActiveCurUI.
            if (GameManager.instance.CurUI == null)
            {
                m_UI_Icon.sprite = m_UI_Icons[1];
                m_UI_Text.SetActive(false);

                // DOKill stops any tween still running on the panel so the new move does not
                // compete with an unfinished one.
                m_UI_Costume.transform.DOKill();
                // Moves the panel to local y -100 over 0.2 seconds at a linear ease. Completion
                // calls _ActiveCurUI, which claims CurUI and may start the tutorial.
                m_UI_Costume.transform.DOLocalMoveY(-100f, 0.2f).OnComplete(_ActiveCurUI).SetEase(Ease.Linear);
                m_UI_Costume.SetActive(true);

                // Refreshes the tab, description, buttons and collection count every time the
                // panel opens.
                Check_Costume();
            }

            else if (GameManager.instance.CurUI != null)
            {
                // The panel itself is open. It is sent to y -1500 with zero duration, deactivated
                // on completion by _Close_CostumeList, and CurUI is cleared straight away rather
                // than waiting for the tween.
                if (GameManager.instance.CurUI == m_UI_Costume)
                {
                    m_UI_Icon.sprite = m_UI_Icons[0];
                    m_UI_Text.SetActive(true);

                    m_UI_Costume.transform.DOKill();
                    m_UI_Costume.transform.DOLocalMoveY(-1500f, 0.0f).OnComplete(_Close_CostumeList).SetEase(Ease.Linear);
                    GameManager.instance.CurUI = null;
                }

                else
                {
                    // A different UI is open. It is snapped to y -1500 and closed through
                    // GameManager._Close_UI on completion, while this panel slides in as in the
                    // first case.
                    m_UI_Icon.sprite = m_UI_Icons[1];
                    m_UI_Text.SetActive(false);

                    GameManager.instance.CurUI.transform.DOKill();
                    GameManager.instance.CurUI.transform.DOLocalMoveY(-1500f, 0.0f).OnComplete(GameManager.instance._Close_UI);

                    m_UI_Costume.transform.DOKill();
                    m_UI_Costume.transform.DOLocalMoveY(-100f, 0.2f).OnComplete(_ActiveCurUI).SetEase(Ease.Linear);
                    m_UI_Costume.SetActive(true);

                    Check_Costume();
                }
            }
            // Restarts GameManager's UI delay after any accepted press, which blocks further
            // presses until that delay runs out.
            GameManager.instance._UI_DelayTime();
        }
    }

    /// <summary>
    /// Tween completion callback for closing: hides the panel root after it has been moved off
    /// screen.
    /// </summary>
    void _Close_CostumeList()
    {
        m_UI_Costume.SetActive(false);
    }

    /// <summary>
    /// Tween completion callback for opening. CurUI is set here, after the slide, rather than when
    /// the button was pressed.
    /// </summary>
    void _ActiveCurUI()
    {
        GameManager.instance.CurUI = m_UI_Costume;

        // Opens tutorial 2 when the last entry of Tuto_Data_03 still has tutorial_get at 0. The
        // list must not be empty, because its last index is read directly.
        if (TutorialDataJson.instance.Tuto_Data_03[TutorialDataJson.instance.Tuto_Data_03.Count - 1].tutorial_get == 0)
        {
            UI_Tutorial.instance.Open_Tutorial(2);
        }
    }

    /// <summary>
    /// Rebuilds the visible state from m_Select_Index. It picks the dog tab from the code's range,
    /// where _Select_Dog replaces m_Select_Index with that dog's equipped code, then redraws the
    /// costume description and recounts owned costumes.
    /// </summary>
    void Check_Costume()
    {
        m_Costume_NameField.text = null;
        m_Costume_InfoField.text = null;
        // Range trace: 11003 is below 20000, so tab 0 is chosen. 31002 falls between 30000 and
        // 40000, so tab 2 is chosen.
        if (m_Select_Index < 20000)
        {
            _Select_Dog(0);
        }

        else if (m_Select_Index > 20000 && m_Select_Index < 30000)
        {
            _Select_Dog(1);
        }

        else if (m_Select_Index > 30000 && m_Select_Index < 40000)
        {
            _Select_Dog(2);
        }

        else if (m_Select_Index > 40000)
        {
            _Select_Dog(3);
        }

        // _Select_Dog has already ended with Select_Costume. This call redraws the description
        // once more for the code now in m_Select_Index.
        Select_Costume();
        Check_Count();
    }

    /// <summary>
    /// Counts owned costumes across the four data lists and uses the total of all list lengths as
    /// the maximum. It writes the collection label, then refreshes character stats and all four
    /// character-list entries so the collection bonus takes effect.
    /// </summary>
    public void Check_Count()
    {
        m_Costume_Count = 0;
        // The maximum is the sum of the four list counts. Four lists of 13 entries each give 52.
        m_Costume_MaxCount = (CostumeDataJson.instance.Costume_01_Daeng_List.Count + CostumeDataJson.instance.Costume_02_Beagle_List.Count +
            CostumeDataJson.instance.Costume_03_French_List.Count + CostumeDataJson.instance.Costume_04_Schnauzer_List.Count);
        // An entry counts only when costume_get equals the owned state. Each dog's list is scanned
        // the same way, and the four loops add into one running total.
        for (int i = 0; i < CostumeDataJson.instance.Costume_01_Daeng_List.Count; i++)
        {
            if(CostumeDataJson.instance.Costume_01_Daeng_List[i].costume_get == (int)DefineData.CostumeGetState.owned)
            {
                m_Costume_Count++;
            }
        }
        for (int i = 0; i < CostumeDataJson.instance.Costume_02_Beagle_List.Count; i++)
        {
            if (CostumeDataJson.instance.Costume_02_Beagle_List[i].costume_get == (int)DefineData.CostumeGetState.owned)
            {
                m_Costume_Count++;
            }
        }
        for (int i = 0; i < CostumeDataJson.instance.Costume_03_French_List.Count; i++)
        {
            if (CostumeDataJson.instance.Costume_03_French_List[i].costume_get == (int)DefineData.CostumeGetState.owned)
            {
                m_Costume_Count++;
            }
        }
        for (int i = 0; i < CostumeDataJson.instance.Costume_04_Schnauzer_List.Count; i++)
        {
            if (CostumeDataJson.instance.Costume_04_Schnauzer_List[i].costume_get == (int)DefineData.CostumeGetState.owned)
            {
                m_Costume_Count++;
            }
        }

        // The label combines the fixed text with the owned/maximum counts and the collection stat.
        // That stat comes from Calculation_Costume_Collection_Status and is formatted through
        // _Convert_Value_To_Percent with the same first argument 1 used for most skill texts.
        m_Costume_Count_Text.text = "수집 효과 (" + m_Costume_Count + "/" + m_Costume_MaxCount + ") - 공격력 / 체력 " + Value.ValueCalculation._Convert_Value_To_Percent(1, Value.ValueCalculation.Calculation_Costume_Collection_Status()) + " 증가";

        // Stats are recalculated here so the collection bonus reaches the dogs. UpdateCharList
        // then runs for slots 0 to 3 to redraw the character list.
        DaengDaengScript.instance.Update_Status();
        for (int i = 0; i < 4; i++)
        {
            UI_CharList.instance.UpdateCharList(i);
        }

        // Exact equality checks, so progress is reported only when the count is exactly 12 or
        // exactly 48, and again on every later Check_Count call while it stays there. The value
        // 100.0 reports full completion, and the callbacks ignore the result.
        if(m_Costume_Count == 12)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_COLLECT_12", 100.0, (bool success) =>
            {
                return;
            });
        }

        else if(m_Costume_Count == 48)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_COLLECT_48", 100.0, (bool success) =>
            {
                return;
            });
        }
    }

    /// <summary>
    /// Switches to dog tab index (0 to 3). It hides every panel and highlight and shows the chosen
    /// pair, loads that dog's equipped costume code into m_Select_Index, moves the marker and
    /// effect under the tab, restarts the effect, and redraws the description.
    /// </summary>
    public void _Select_Dog(int index)
    {
        MainSoundManager.instance._UI_Btn_Sound();
        // Clears all panels before enabling one, so exactly the chosen panel and highlight stay
        // visible afterwards.
        for (int i = 0; i < CostumePanel_Select.Count; i++)
        {
            CostumePanel[i].SetActive(false);
            CostumePanel_Select[i].SetActive(false);
        }
        CostumePanel[index].SetActive(true);
        CostumePanel_Select[index].SetActive(true);
        switch (index)
        {
            case 0:
                // The equipped code stored on the in-game dog becomes the selection, so opening a
                // tab always shows that dog's current costume first.
                m_Select_Index = DaengDaengScript.instance.m_Dogs[0].GetComponent<DaengStatus>().m_Costume_Index;
                // Zero-duration moves, so the marker jumps to the tab's x position without visible
                // animation. The tab positions are -250, -75, 100 and 265.
                SelectImg.transform.DOLocalMoveX(-250, 0);
                Select_Effect.transform.DOLocalMoveX(-250, 0);
                break;
            case 1:
                m_Select_Index = DaengDaengScript.instance.m_Dogs[1].GetComponent<DaengStatus>().m_Costume_Index;
                SelectImg.transform.DOLocalMoveX(-75, 0);
                Select_Effect.transform.DOLocalMoveX(-75, 0);
                break;
            case 2:
                m_Select_Index = DaengDaengScript.instance.m_Dogs[2].GetComponent<DaengStatus>().m_Costume_Index;
                SelectImg.transform.DOLocalMoveX(100, 0);
                Select_Effect.transform.DOLocalMoveX(100, 0);
                break;
            case 3:
                m_Select_Index = DaengDaengScript.instance.m_Dogs[3].GetComponent<DaengStatus>().m_Costume_Index;
                SelectImg.transform.DOLocalMoveX(265, 0);
                Select_Effect.transform.DOLocalMoveX(265, 0);
                break;
        }

        // The effect is activated and rebound so its animation restarts from the beginning on each
        // tab change.
        Select_Effect.SetActive(true);
        Select_Effect.GetComponent<Animator>().Rebind();
        Select_Costume();
    }

    /// <summary>
    /// Decodes m_Select_Index into a list position (index) and dog slot (attribute). It fills the
    /// description from that data entry by grade and shows buy or upgrade controls depending on
    /// ownership, then applies the result to the preview through ScreenDogs_Change. A code that
    /// matches no case keeps the defaults, position 0 of the Daeng list.
    /// </summary>
    public void Select_Costume()
    {
        int index = 0;
        int attribute = 0;
        switch (m_Select_Index)
        {
            case 11000:
            case 11001:
            case 11002:
            case 11003:
            case 11004:
            case 11005:
            case 11006:
            case 11007:
            case 11008:

                // Codes 11000 to 11008 map linearly to positions 0 to 8. For example, 11006 -
                // 11000 gives position 6.
                index = m_Select_Index - 11000;
                attribute = 0;
                break;
            // The 12000 series maps to positions 9 to 12 after the nine linear ones, so 12002
            // becomes position 11.
            case 12000:
                index = 9;
                attribute = 0;
                break;
            case 12001:
                index = 10;
                attribute = 0;
                break;
            case 12002:
                index = 11;
                attribute = 0;
                break;
            case 12003:
                index = 12;
                attribute = 0;
                break;


            case 21000:
            case 21001:
            case 21002:
            case 21003:
            case 21004:
            case 21005:
            case 21006:
            case 21007:
            case 21008:
                
                // Beagle codes follow the same layout: 21000 to 21008 map to positions 0 to 8, and
                // 22000 to 22003 map to 9 to 12.
                index = m_Select_Index - 21000;
                attribute = 1;
                break;
            case 22000:
                index = 9;
                attribute = 1;
                break;
            case 22001:
                index = 10;
                attribute = 1;
                break;
            case 22002:
                index = 11;
                attribute = 1;
                break;
            case 22003:
                index = 12;
                attribute = 1;
                break;


            case 31000:
            case 31001:
            case 31002:
            case 31003:
            case 31004:
            case 31005:
            case 31006:
            case 31007:
            case 31008:
                
                // French codes: 31005 - 31000 gives position 5, and 32000 to 32003 map to 9 to 12.
                index = m_Select_Index - 31000;
                attribute = 2;
                break;
            case 32000:
                index = 9;
                attribute = 2;
                break;
            case 32001:
                index = 10;
                attribute = 2;
                break;
            case 32002:
                index = 11;
                attribute = 2;
                break;
            case 32003:
                index = 12;
                attribute = 2;
                break;


            case 41000:
            case 41001:
            case 41002:
            case 41003:
            case 41004:
            case 41005:
            case 41006:
            case 41007:
            case 41008:
                
                // Schnauzer codes: 41000 to 41008 map to 0 to 8, and 42000 to 42003 map to 9 to
                // 12.
                index = m_Select_Index - 41000;
                attribute = 3;
                break;
            case 42000:
                index = 9;
                attribute = 3;
                break;
            case 42001:
                index = 10;
                attribute = 3;
                break;
            case 42002:
                index = 11;
                attribute = 3;
                break;
            case 42003:
                index = 12;
                attribute = 3;
                break;
        }

        // Only the attribute picks which data list and which stat formulas are used. Each case
        // then follows the same steps: description, then the ownership branch.
        switch (attribute)
        {
            case 0:
                // Unique-grade costumes show name and info without a level, and the skill field is
                // set to null.
                if(CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_grade == (int)DefineData.CostumeGrade.unique)
                {
                    m_Costume_NameField.text = CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_name;
                    m_Costume_InfoField.text = CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_info;
                    m_Costume_SkillField.text = null;
                }

                else if (CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_grade == (int)DefineData.CostumeGrade.epic)
                {
                    int level = CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_level;
                    double statValue = 0;
                    switch (index)
                    {
                        case 9:
                            statValue = Value.ValueCalculation.Calculation_Costume_Daeng_01_Box_All_Character_Increase_Atk(level);
                            break;
                        case 10:
                            statValue = Value.ValueCalculation.Calculation_Costume_Daeng_02_Ranger_Challenge_Increase_Atk(level);
                            break;
                        case 11:
                            statValue = Value.ValueCalculation.Calculation_Costume_Daeng_03_HahoeMask_Challenge_Increase_MoveSpeed(level);
                            break;
                        case 12:
                            statValue = Value.ValueCalculation.Calculation_Costume_Daeng_04_Xmas_Increase_MimicRate(level);
                            break;
                    }

                    // The name gets " Lv " and the stored level appended, so a level-3 entry reads
                    // as its name followed by " Lv 3".
                    m_Costume_NameField.text = CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_name + " Lv " + CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_level;
                    m_Costume_InfoField.text = CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_info;
                    // costume_stat is used as a composite format string whose {0} receives the
                    // converted stat. Daeng position 12 is formatted with first argument 2 instead
                    // of the 1 used for every other skill in this file.
                    if(index != 12)
                    {
                        m_Costume_SkillField.text = string.Format(CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_stat, Value.ValueCalculation._Convert_Value_To_Percent(1, statValue));
                    }

                    else if (index == 12)
                    {
                        m_Costume_SkillField.text = string.Format(CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_stat, Value.ValueCalculation._Convert_Value_To_Percent(2, statValue));
                    }
                }




                // Unowned costumes show the buy tab. Both grades show Buy_Btn[0], and only epic
                // also shows Buy_Btn[1]. A grade that is neither leaves the buy buttons as they
                // were.
                if (CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_get == (int)DefineData.CostumeGetState.unOwned)
                {
                    Buy_Btn_Tap.SetActive(true);
                    Upgrade_Btn_Tap.SetActive(false);

                    switch(CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_grade)
                    {
                        case (int)DefineData.CostumeGrade.unique:
                            Buy_Btn[0].SetActive(true);
                            Buy_Btn[1].SetActive(false);
                            break;

                        case (int)DefineData.CostumeGrade.epic:
                            Buy_Btn[0].SetActive(true);
                            Buy_Btn[1].SetActive(true);
                            break;
                    }
                }

                else
                {
                    // Owned costumes show the upgrade tab. Unique grade disables the Button
                    // component and shows the non-upgrade label with the fixed max-level text in
                    // place of the upgrade graphic.
                    Upgrade_Btn_Tap.SetActive(true);
                    Buy_Btn_Tap.SetActive(false);

                    switch (CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_grade)
                    {
                        case (int)DefineData.CostumeGrade.unique:
                            Upgrade_Btn.GetComponent<Button>().enabled = false;
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.SetActive(true);
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.GetComponent<Text>().text = "최대\n레벨";
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(false);
                            break;

                        case (int)DefineData.CostumeGrade.epic:
                            // Epic costumes at level 10 or above are clamped to 10 in the shared
                            // data record and shown as maxed. Below 10, the button is re-enabled
                            // and the upgrade graphic restored. The clamp is not saved here: it
                            // persists when a later path such as ScreenDogs_Change or
                            // _Upgrade_Costume calls SaveJson.
                            if (CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_level >= 10)
                            {
                                CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_level = 10;
                                Upgrade_Btn.GetComponent<Button>().enabled = false;
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.SetActive(true);
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.GetComponent<Text>().text = "최대\n레벨";
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(false);
                            }

                            else
                            {
                                Upgrade_Btn.GetComponent<Button>().enabled = true;
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.gameObject.SetActive(false);
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(true);
                            }
                            // The gain shown on the button is the formula at level+1 minus the
                            // formula at level. If f(3) were 0.06 and f(4) 0.08, the button would
                            // show "+" and the converted 0.02. The price is the price formula
                            // evaluated at the current level. Both are computed even when the
                            // level is maxed.
                            int level = CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_level;
                            double upPrice = 0;
                            double upValue = 0;
                            switch (index)
                            {
                                case 9:
                                    upValue = Value.ValueCalculation.Calculation_Costume_Daeng_01_Box_All_Character_Increase_Atk(level + 1) - Value.ValueCalculation.Calculation_Costume_Daeng_01_Box_All_Character_Increase_Atk(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_Daeng_01_Box_All_Character_Increase_Atk_Price(level);
                                    break;
                                case 10:
                                    upValue = Value.ValueCalculation.Calculation_Costume_Daeng_02_Ranger_Challenge_Increase_Atk(level + 1) - Value.ValueCalculation.Calculation_Costume_Daeng_02_Ranger_Challenge_Increase_Atk(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_Daeng_02_Ranger_Challenge_Increase_Atk_Price(level);
                                    break;
                                case 11:
                                    upValue = Value.ValueCalculation.Calculation_Costume_Daeng_03_HahoeMask_Challenge_Increase_MoveSpeed(level + 1) - Value.ValueCalculation.Calculation_Costume_Daeng_03_HahoeMask_Challenge_Increase_MoveSpeed(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_Daeng_03_HahoeMask_Challenge_Increase_MoveSpeed_Price(level);
                                    break;
                                case 12:
                                    upValue = Value.ValueCalculation.Calculation_Costume_Daeng_04_Xmas_Increase_MimicRate(level + 1) - Value.ValueCalculation.Calculation_Costume_Daeng_04_Xmas_Increase_MimicRate(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(2, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_Daeng_04_Xmas_Increase_MimicRate_Price(level);
                                    break;
                            }
                            // m_Price on the upgrade button component is the amount
                            // _Upgrade_Costume checks and deducts, so it must be set here before
                            // the player can press upgrade. TextLengthToIcon runs after the price
                            // text changes.
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().m_Price = upPrice;
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Price.text = upPrice.ToString();
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().TextLengthToIcon();
                            break;
                    }
                }
                break;
            // Beagle version of the same steps. The name is built from the local level value, and
            // every Beagle skill uses percent format 1.
            case 1:
                if (CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_grade == (int)DefineData.CostumeGrade.unique)
                {
                    m_Costume_NameField.text = CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_name;
                    m_Costume_InfoField.text = CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_info;
                    m_Costume_SkillField.text = null;
                }

                else if (CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_grade == (int)DefineData.CostumeGrade.epic)
                {
                    int level = CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_level;
                    double statValue = 0;
                    switch (index)
                    {
                        case 9:
                            statValue = Value.ValueCalculation.Calculation_Costume_Beagle_01_Box_Increase_Gold(level);
                            break;
                        case 10:
                            statValue = Value.ValueCalculation.Calculation_Costume_Beagle_02_Ranger_Challenge_Increase_HP(level);
                            break;
                        case 11:
                            statValue = Value.ValueCalculation.Calculation_Costume_Beagle_03_Inmyeonjo_Increase_GoldBone(level);
                            break;
                        case 12:
                            statValue = Value.ValueCalculation.Calculation_Costume_Beagle_04_Xmas_Increase_MimicGold(level);
                            break;
                    }
                    m_Costume_NameField.text = CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_name + " Lv " + level;
                    m_Costume_InfoField.text = CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_info;
                    m_Costume_SkillField.text = string.Format(CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_stat, Value.ValueCalculation._Convert_Value_To_Percent(1, statValue));
                }




                // Beagle ownership branch. It sets the same buy and upgrade buttons as the Daeng
                // branch.
                if (CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_get == (int)DefineData.CostumeGetState.unOwned)
                {
                    Buy_Btn_Tap.SetActive(true);
                    Upgrade_Btn_Tap.SetActive(false);

                    switch(CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_grade)
                    {
                        case (int)DefineData.CostumeGrade.unique:
                            Buy_Btn[0].SetActive(true);
                            Buy_Btn[1].SetActive(false);
                            break;

                        case (int)DefineData.CostumeGrade.epic:
                            Buy_Btn[0].SetActive(true);
                            Buy_Btn[1].SetActive(true);
                            break;
                    }
                }

                else
                {
                    Upgrade_Btn_Tap.SetActive(true);
                    Buy_Btn_Tap.SetActive(false);

                    switch (CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_grade)
                    {
                        case (int)DefineData.CostumeGrade.unique:
                            Upgrade_Btn.GetComponent<Button>().enabled = false;
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.SetActive(true);
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.GetComponent<Text>().text = "최대\n레벨";
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(false);
                            break;

                        case (int)DefineData.CostumeGrade.epic:
                            if (CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_level >= 10)
                            {
                                CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_level = 10;
                                Upgrade_Btn.GetComponent<Button>().enabled = false;
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.SetActive(true);
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.GetComponent<Text>().text = "최대\n레벨";
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(false);
                            }

                            else
                            {
                                Upgrade_Btn.GetComponent<Button>().enabled = true;
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.gameObject.SetActive(false);
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(true);
                            }
                            // Beagle upgrade gain and price, computed as level+1 minus level with
                            // the Beagle formulas for positions 9 to 12.
                            int level = CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_level;
                            double upPrice = 0;
                            double upValue = 0;
                            switch (index)
                            {
                                case 9:
                                    upValue = Value.ValueCalculation.Calculation_Costume_Beagle_01_Box_Increase_Gold(level + 1) - Value.ValueCalculation.Calculation_Costume_Beagle_01_Box_Increase_Gold(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_Beagle_01_Box_Increase_Gold_Price(level);
                                    break;
                                case 10:
                                    upValue = Value.ValueCalculation.Calculation_Costume_Beagle_02_Ranger_Challenge_Increase_HP(level + 1) - Value.ValueCalculation.Calculation_Costume_Beagle_02_Ranger_Challenge_Increase_HP(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_Beagle_02_Ranger_Challenge_Increase_HP_Price(level);
                                    break;
                                case 11:
                                    upValue = Value.ValueCalculation.Calculation_Costume_Beagle_03_Inmyeonjo_Increase_GoldBone(level + 1) - Value.ValueCalculation.Calculation_Costume_Beagle_03_Inmyeonjo_Increase_GoldBone(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_Beagle_03_Inmyeonjo_Increase_GoldBone_Price(level);
                                    break;
                                case 12:
                                    upValue = Value.ValueCalculation.Calculation_Costume_Beagle_04_Xmas_Increase_MimicGold(level + 1) - Value.ValueCalculation.Calculation_Costume_Beagle_04_Xmas_Increase_MimicGold(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_Beagle_04_Xmas_Increase_MimicGold_Price(level);
                                    break;
                            }
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().m_Price = upPrice;
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Price.text = upPrice.ToString();
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().TextLengthToIcon();
                            break;
                    }
                }
                break;
            // French version. The stat formulas for positions 9 to 12 differ, but the text and
            // button handling are the same as for Beagle.
            case 2:
                if (CostumeDataJson.instance.Costume_03_French_List[index].costume_grade == (int)DefineData.CostumeGrade.unique)
                {
                    m_Costume_NameField.text = CostumeDataJson.instance.Costume_03_French_List[index].costume_name;
                    m_Costume_InfoField.text = CostumeDataJson.instance.Costume_03_French_List[index].costume_info;
                    m_Costume_SkillField.text = null;
                }

                else if (CostumeDataJson.instance.Costume_03_French_List[index].costume_grade == (int)DefineData.CostumeGrade.epic)
                {
                    int level = CostumeDataJson.instance.Costume_03_French_List[index].costume_level;
                    double statValue = 0;
                    switch (index)
                    {
                        case 9:
                            statValue = Value.ValueCalculation.Calculation_Costume_French_01_Box_All_Character_Increase_Critical_Damage(level);
                            break;
                        case 10:
                            statValue = Value.ValueCalculation.Calculation_Costume_French_02_Ranger_Challenge_Decrease_Monster_HP(level);
                            break;
                        case 11:
                            statValue = Value.ValueCalculation.Calculation_Costume_French_03_Tiger_Decrease_LevelUp_Gold(level);
                            break;
                        case 12:
                            statValue = Value.ValueCalculation.Calculation_Costume_French_04_Xmas_Decrease_Monster_Atk(level);
                            break;
                    }
                    m_Costume_NameField.text = CostumeDataJson.instance.Costume_03_French_List[index].costume_name + " Lv " + level;
                    m_Costume_InfoField.text = CostumeDataJson.instance.Costume_03_French_List[index].costume_info;
                    m_Costume_SkillField.text = string.Format(CostumeDataJson.instance.Costume_03_French_List[index].costume_stat, Value.ValueCalculation._Convert_Value_To_Percent(1, statValue));
                }




                // French ownership branch. It sets the same buy and upgrade buttons, with the same
                // level-10 clamp.
                if (CostumeDataJson.instance.Costume_03_French_List[index].costume_get == (int)DefineData.CostumeGetState.unOwned)
                {
                    Buy_Btn_Tap.SetActive(true);
                    Upgrade_Btn_Tap.SetActive(false);

                    switch (CostumeDataJson.instance.Costume_03_French_List[index].costume_grade)
                    {
                        case (int)DefineData.CostumeGrade.unique:
                            Buy_Btn[0].SetActive(true);
                            Buy_Btn[1].SetActive(false);
                            break;

                        case (int)DefineData.CostumeGrade.epic:
                            Buy_Btn[0].SetActive(true);
                            Buy_Btn[1].SetActive(true);
                            break;
                    }
                }

                else
                {
                    Upgrade_Btn_Tap.SetActive(true);
                    Buy_Btn_Tap.SetActive(false);

                    switch (CostumeDataJson.instance.Costume_03_French_List[index].costume_grade)
                    {
                        case (int)DefineData.CostumeGrade.unique:
                            Upgrade_Btn.GetComponent<Button>().enabled = false;
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.SetActive(true);
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.GetComponent<Text>().text = "최대\n레벨";
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(false);
                            break;

                        case (int)DefineData.CostumeGrade.epic:
                            if (CostumeDataJson.instance.Costume_03_French_List[index].costume_level >= 10)
                            {
                                CostumeDataJson.instance.Costume_03_French_List[index].costume_level = 10;
                                Upgrade_Btn.GetComponent<Button>().enabled = false;
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.SetActive(true);
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.GetComponent<Text>().text = "최대\n레벨";
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(false);
                            }

                            else
                            {
                                Upgrade_Btn.GetComponent<Button>().enabled = true;
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.gameObject.SetActive(false);
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(true);
                            }
                            int level = CostumeDataJson.instance.Costume_03_French_List[index].costume_level;
                            double upPrice = 0;
                            double upValue = 0;
                            switch (index)
                            {
                                case 9:
                                    upValue = Value.ValueCalculation.Calculation_Costume_French_01_Box_All_Character_Increase_Critical_Damage(level + 1) - Value.ValueCalculation.Calculation_Costume_French_01_Box_All_Character_Increase_Critical_Damage(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_French_01_Box_All_Character_Increase_Critical_Damage_Price(level);
                                    break;
                                case 10:
                                    upValue = Value.ValueCalculation.Calculation_Costume_French_02_Ranger_Challenge_Decrease_Monster_HP(level + 1) - Value.ValueCalculation.Calculation_Costume_French_02_Ranger_Challenge_Decrease_Monster_HP(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_French_02_Ranger_Challenge_Decrease_Monster_HP_Price(level);
                                    break;
                                case 11:
                                    upValue = Value.ValueCalculation.Calculation_Costume_French_03_Tiger_Decrease_LevelUp_Gold(level + 1) - Value.ValueCalculation.Calculation_Costume_French_03_Tiger_Decrease_LevelUp_Gold(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_French_03_Tiger_Decrease_LevelUp_Gold_Price(level);
                                    break;
                                case 12:
                                    upValue = Value.ValueCalculation.Calculation_Costume_French_04_Xmas_Decrease_Monster_Atk(level + 1) - Value.ValueCalculation.Calculation_Costume_French_04_Xmas_Decrease_Monster_Atk(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_French_04_Xmas_Decrease_Monster_Atk_Price(level);
                                    break;
                            }
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().m_Price = upPrice;
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Price.text = upPrice.ToString();
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().TextLengthToIcon();
                            break;
                    }
                }
                break;
            // Schnauzer version, using the Schnauzer formulas for positions 9 to 12 and percent
            // format 1 throughout.
            case 3:
                if (CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_grade == (int)DefineData.CostumeGrade.unique)
                {
                    m_Costume_NameField.text = CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_name;
                    m_Costume_InfoField.text = CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_info;
                    m_Costume_SkillField.text = null;
                }

                else if (CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_grade == (int)DefineData.CostumeGrade.epic)
                {
                    int level = CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_level;
                    double statValue = 0;
                    switch (index)
                    {
                        case 9:
                            statValue = Value.ValueCalculation.Calculation_Costume_Schnauzer_01_Box_All_Character_Increase_HP(level);
                            break;
                        case 10:
                            statValue = Value.ValueCalculation.Calculation_Costume_Schnauzer_02_Ranger_Challenge_Decrease_Monster_Atk(level);
                            break;
                        case 11:
                            statValue = Value.ValueCalculation.Calculation_Costume_Schnauzer_03_Reaper_Increase_Atk_Speed(level);
                            break;
                        case 12:
                            statValue = Value.ValueCalculation.Calculation_Costume_Schnauzer_04_Xmas_Decrease_Monster_Hp(level);
                            break;
                    }
                    m_Costume_NameField.text = CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_name + " Lv " + level;
                    m_Costume_InfoField.text = CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_info;
                    m_Costume_SkillField.text = string.Format(CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_stat, Value.ValueCalculation._Convert_Value_To_Percent(1, statValue));
                }




                // Schnauzer ownership branch. It sets the same buy and upgrade buttons, with the
                // same level-10 clamp.
                if (CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_get == (int)DefineData.CostumeGetState.unOwned)
                {
                    Buy_Btn_Tap.SetActive(true);
                    Upgrade_Btn_Tap.SetActive(false);

                    switch (CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_grade)
                    {
                        case (int)DefineData.CostumeGrade.unique:
                            Buy_Btn[0].SetActive(true);
                            Buy_Btn[1].SetActive(false);
                            break;

                        case (int)DefineData.CostumeGrade.epic:
                            Buy_Btn[0].SetActive(true);
                            Buy_Btn[1].SetActive(true);
                            break;
                    }
                }

                else
                {
                    Upgrade_Btn_Tap.SetActive(true);
                    Buy_Btn_Tap.SetActive(false);

                    switch (CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_grade)
                    {
                        case (int)DefineData.CostumeGrade.unique:
                            Upgrade_Btn.GetComponent<Button>().enabled = false;
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.SetActive(true);
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.GetComponent<Text>().text = "최대\n레벨";
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(false);
                            break;

                        case (int)DefineData.CostumeGrade.epic:
                            if (CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_level >= 10)
                            {
                                CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_level = 10;
                                Upgrade_Btn.GetComponent<Button>().enabled = false;
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.SetActive(true);
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.GetComponent<Text>().text = "최대\n레벨";
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(false);
                            }

                            else
                            {
                                Upgrade_Btn.GetComponent<Button>().enabled = true;
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.gameObject.SetActive(false);
                                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(true);
                            }
                            int level = CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_level;
                            double upPrice = 0;
                            double upValue = 0;
                            switch (index)
                            {
                                case 9:
                                    upValue = Value.ValueCalculation.Calculation_Costume_Schnauzer_01_Box_All_Character_Increase_HP(level + 1) - Value.ValueCalculation.Calculation_Costume_Schnauzer_01_Box_All_Character_Increase_HP(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_Schnauzer_01_Box_All_Character_Increase_HP_Price(level);
                                    break;
                                case 10:
                                    upValue = Value.ValueCalculation.Calculation_Costume_Schnauzer_02_Ranger_Challenge_Decrease_Monster_Atk(level + 1) - Value.ValueCalculation.Calculation_Costume_Schnauzer_02_Ranger_Challenge_Decrease_Monster_Atk(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_Schnauzer_02_Ranger_Challenge_Decrease_Monster_Atk_Price(level);
                                    break;
                                case 11:
                                    upValue = Value.ValueCalculation.Calculation_Costume_Schnauzer_03_Reaper_Increase_Atk_Speed(level + 1) - Value.ValueCalculation.Calculation_Costume_Schnauzer_03_Reaper_Increase_Atk_Speed(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_Schnauzer_03_Reaper_Increase_Atk_Speed_Price(level);
                                    break;
                                case 12:
                                    upValue = Value.ValueCalculation.Calculation_Costume_Schnauzer_04_Xmas_Decrease_Monster_Hp(level + 1) - Value.ValueCalculation.Calculation_Costume_Schnauzer_04_Xmas_Decrease_Monster_Hp(level);
                                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Value.text = "+" + Value.ValueCalculation._Convert_Value_To_Percent(1, upValue);
                                    upPrice = Value.ValueCalculation.Calculation_Costume_Schnauzer_04_Xmas_Decrease_Monster_Hp_Price(level);
                                    break;
                            }
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().m_Price = upPrice;
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Price.text = upPrice.ToString();
                            Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().TextLengthToIcon();
                            break;
                    }
                }
                break;
        }

        // Arguments go as list position first, then dog slot. ScreenDogs_Change equips owned
        // costumes immediately, so simply viewing an owned costume makes it the equipped one.
        ScreenDogs_Change(index, attribute);
    }

    /// <summary>
    /// Applies the chosen costume to the preview. If it is owned, the costume is equipped on the
    /// in-game dog, the equip flags are rewritten and saved. If not, the preview shows it dimmed
    /// and Buy_Btn[0] is primed to purchase it. costumeIndex must be a valid position in both the
    /// data list and the icon and animator arrays.
    /// </summary>
    void ScreenDogs_Change(int costumeIndex, int dog)
    {
        switch (dog)
        {
            case 0:
                if (CostumeDataJson.instance.Costume_01_Daeng_List[costumeIndex].costume_get == (int)DefineData.CostumeGetState.owned)
                {
                    // The select effect is restarted only for owned costumes. The unowned branch
                    // leaves it as _Select_Dog set it.
                    Select_Effect.SetActive(true);
                    Select_Effect.GetComponent<Animator>().Rebind();

                    // Rebind first, then the controller swap, so the preview plays the costume
                    // from a reset state.
                    ScreenDogs[0].GetComponent<Animator>().Rebind();
                    ScreenDogs[0].GetComponent<Animator>().runtimeAnimatorController = m_Anim_Normal[costumeIndex];
                    // Setting the Attack bool makes the preview play its attack state with the new
                    // controller.
                    ScreenDogs[0].GetComponent<Animator>().SetBool("Attack", true);
                    // Full white tint restores normal colours after a dimmed unowned preview.
                    ScreenDogs[0].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                    // The selection code goes onto the dog's DaengStatus. This is what _Select_Dog
                    // reads back the next time this tab is opened.
                    DaengDaengScript.instance.m_Dogs[0].GetComponent<DaengStatus>().m_Costume_Index = m_Select_Index;
                    DaengDaengScript.instance.m_Dogs[0].GetComponent<Animator>().runtimeAnimatorController = ScreenDogs[0].GetComponent<Animator>().runtimeAnimatorController;

                    // Every icon's select marker is turned off first, so only the equipped
                    // costume's icon keeps one.
                    for (int i = 0; i < m_List_Daeng_Costume.Count; i++)
                    {
                        m_List_Daeng_Costume[i].GetComponent<CostumeData>().select_Icon.SetActive(false);
                    }
                    m_List_Daeng_Costume[costumeIndex].GetComponent<CostumeData>().select_Icon.SetActive(true);
                    // All equip flags in this dog's list are cleared before one is set, so after
                    // this step exactly one entry in the list holds 1. Initialize_CostumeList
                    // depends on this at the next start.
                    for (int i = 0; i < CostumeDataJson.instance.Costume_01_Daeng_List.Count; i++)
                    {
                        CostumeDataJson.instance.Costume_01_Daeng_List[i].costume_equip = 0;
                    }
                    CostumeDataJson.instance.Costume_01_Daeng_List[costumeIndex].costume_equip = 1;
                    // Writes the new equip flags to storage right away, along with whatever else
                    // CostumeDataJson holds.
                    CostumeDataJson.instance.SaveJson();
                }

                else
                {
                    // Unowned costumes are still shown on the preview but not on the in-game dog,
                    // whose controller and DaengStatus stay unchanged.
                    ScreenDogs[0].GetComponent<Animator>().Rebind();
                    ScreenDogs[0].GetComponent<Animator>().runtimeAnimatorController = m_Anim_Normal[costumeIndex];
                    // RGB 100 of 255 darkens the preview so it reads as not yet owned.
                    ScreenDogs[0].GetComponent<SpriteRenderer>().color = new Color32(100, 100, 100, 255);

                    // Buy_Btn[0] is told the dog slot, the costume's code from the data record
                    // (for example 11005), and the price taken from costume_price_02 through
                    // Init_Price. Buy_Btn[1] is not configured here.
                    Buy_Btn[0].GetComponent<UI_Costume_BuyButton>().m_dogId = 0;
                    Buy_Btn[0].GetComponent<UI_Costume_BuyButton>().m_cosId = CostumeDataJson.instance.Costume_01_Daeng_List[costumeIndex].index;
                    Buy_Btn[0].GetComponent<UI_Costume_BuyButton>().Init_Price(CostumeDataJson.instance.Costume_01_Daeng_List[costumeIndex].costume_price_02);
                    // Only this icon's marker is hidden. The marker on the currently equipped icon
                    // stays on.
                    m_List_Daeng_Costume[costumeIndex].GetComponent<CostumeData>().select_Icon.SetActive(false);
                }
                break;

            case 1:
                // Dog slot 1 branch. It does the same for Beagle costumes with ScreenDogs[1],
                // m_Dogs[1] and Costume_02_Beagle_List.
                if (CostumeDataJson.instance.Costume_02_Beagle_List[costumeIndex].costume_get == (int)DefineData.CostumeGetState.owned)
                {
                    Select_Effect.SetActive(true);
                    Select_Effect.GetComponent<Animator>().Rebind();

                    ScreenDogs[1].GetComponent<Animator>().Rebind();
                    ScreenDogs[1].GetComponent<Animator>().runtimeAnimatorController = m_Anim_Beagle[costumeIndex];
                    ScreenDogs[1].GetComponent<Animator>().SetBool("Attack", true);
                    ScreenDogs[1].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                    DaengDaengScript.instance.m_Dogs[1].GetComponent<DaengStatus>().m_Costume_Index = m_Select_Index;
                    DaengDaengScript.instance.m_Dogs[1].GetComponent<Animator>().runtimeAnimatorController = ScreenDogs[1].GetComponent<Animator>().runtimeAnimatorController;

                    for (int i = 0; i < m_List_Beagle_Costume.Count; i++)
                    {
                        m_List_Beagle_Costume[i].GetComponent<CostumeData>().select_Icon.SetActive(false);
                    }
                    m_List_Beagle_Costume[costumeIndex].GetComponent<CostumeData>().select_Icon.SetActive(true);
                    for (int i = 0; i < CostumeDataJson.instance.Costume_02_Beagle_List.Count; i++)
                    {
                        CostumeDataJson.instance.Costume_02_Beagle_List[i].costume_equip = 0;
                    }
                    CostumeDataJson.instance.Costume_02_Beagle_List[costumeIndex].costume_equip = 1;
                    CostumeDataJson.instance.SaveJson();
                }

                else
                {
                    ScreenDogs[1].GetComponent<Animator>().Rebind();
                    ScreenDogs[1].GetComponent<Animator>().runtimeAnimatorController = m_Anim_Beagle[costumeIndex];
                    ScreenDogs[1].GetComponent<SpriteRenderer>().color = new Color32(100, 100, 100, 255);

                    // Tells the buy button the purchase is for dog slot 1.
                    Buy_Btn[0].GetComponent<UI_Costume_BuyButton>().m_dogId = 1;
                    Buy_Btn[0].GetComponent<UI_Costume_BuyButton>().m_cosId = CostumeDataJson.instance.Costume_02_Beagle_List[costumeIndex].index;
                    Buy_Btn[0].GetComponent<UI_Costume_BuyButton>().Init_Price(CostumeDataJson.instance.Costume_02_Beagle_List[costumeIndex].costume_price_02);
                    m_List_Beagle_Costume[costumeIndex].GetComponent<CostumeData>().select_Icon.SetActive(false);
                }
                break;

            case 2:
                // Dog slot 2 branch for French costumes, using ScreenDogs[2], m_Dogs[2] and
                // Costume_03_French_List.
                if (CostumeDataJson.instance.Costume_03_French_List[costumeIndex].costume_get == (int)DefineData.CostumeGetState.owned)
                {
                    Select_Effect.SetActive(true);
                    Select_Effect.GetComponent<Animator>().Rebind();

                    ScreenDogs[2].GetComponent<Animator>().Rebind();
                    ScreenDogs[2].GetComponent<Animator>().runtimeAnimatorController = m_Anim_French[costumeIndex];
                    ScreenDogs[2].GetComponent<Animator>().SetBool("Attack", true);
                    ScreenDogs[2].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                    DaengDaengScript.instance.m_Dogs[2].GetComponent<DaengStatus>().m_Costume_Index = m_Select_Index;
                    DaengDaengScript.instance.m_Dogs[2].GetComponent<Animator>().runtimeAnimatorController = ScreenDogs[2].GetComponent<Animator>().runtimeAnimatorController;

                    for (int i = 0; i < m_List_French_Costume.Count; i++)
                    {
                        m_List_French_Costume[i].GetComponent<CostumeData>().select_Icon.SetActive(false);
                    }
                    m_List_French_Costume[costumeIndex].GetComponent<CostumeData>().select_Icon.SetActive(true);
                    for (int i = 0; i < CostumeDataJson.instance.Costume_03_French_List.Count; i++)
                    {
                        CostumeDataJson.instance.Costume_03_French_List[i].costume_equip = 0;
                    }
                    CostumeDataJson.instance.Costume_03_French_List[costumeIndex].costume_equip = 1;
                    CostumeDataJson.instance.SaveJson();
                }

                else
                {
                    ScreenDogs[2].GetComponent<Animator>().Rebind();
                    ScreenDogs[2].GetComponent<Animator>().runtimeAnimatorController = m_Anim_French[costumeIndex];
                    ScreenDogs[2].GetComponent<SpriteRenderer>().color = new Color32(100, 100, 100, 255);

                    // Tells the buy button the purchase is for dog slot 2.
                    Buy_Btn[0].GetComponent<UI_Costume_BuyButton>().m_dogId = 2;
                    Buy_Btn[0].GetComponent<UI_Costume_BuyButton>().m_cosId = CostumeDataJson.instance.Costume_03_French_List[costumeIndex].index;
                    Buy_Btn[0].GetComponent<UI_Costume_BuyButton>().Init_Price(CostumeDataJson.instance.Costume_03_French_List[costumeIndex].costume_price_02);
                    m_List_French_Costume[costumeIndex].GetComponent<CostumeData>().select_Icon.SetActive(false);
                }
                break;

            case 3:
                // Dog slot 3 branch for Schnauzer costumes, using ScreenDogs[3], m_Dogs[3] and
                // Costume_04_Schnauzer_List.
                if (CostumeDataJson.instance.Costume_04_Schnauzer_List[costumeIndex].costume_get == (int)DefineData.CostumeGetState.owned)
                {
                    Select_Effect.SetActive(true);
                    Select_Effect.GetComponent<Animator>().Rebind();

                    ScreenDogs[3].GetComponent<Animator>().Rebind();
                    ScreenDogs[3].GetComponent<Animator>().runtimeAnimatorController = m_Anim_Schnauzer[costumeIndex];
                    ScreenDogs[3].GetComponent<Animator>().SetBool("Attack", true);
                    ScreenDogs[3].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                    DaengDaengScript.instance.m_Dogs[3].GetComponent<DaengStatus>().m_Costume_Index = m_Select_Index;
                    DaengDaengScript.instance.m_Dogs[3].GetComponent<Animator>().runtimeAnimatorController = ScreenDogs[3].GetComponent<Animator>().runtimeAnimatorController;

                    for (int i = 0; i < m_List_Schnauzer_Costume.Count; i++)
                    {
                        m_List_Schnauzer_Costume[i].GetComponent<CostumeData>().select_Icon.SetActive(false);
                    }
                    m_List_Schnauzer_Costume[costumeIndex].GetComponent<CostumeData>().select_Icon.SetActive(true);
                    for (int i = 0; i < CostumeDataJson.instance.Costume_04_Schnauzer_List.Count; i++)
                    {
                        CostumeDataJson.instance.Costume_04_Schnauzer_List[i].costume_equip = 0;
                    }
                    CostumeDataJson.instance.Costume_04_Schnauzer_List[costumeIndex].costume_equip = 1;
                    CostumeDataJson.instance.SaveJson();
                }

                else
                {
                    ScreenDogs[3].GetComponent<Animator>().Rebind();
                    ScreenDogs[3].GetComponent<Animator>().runtimeAnimatorController = m_Anim_Schnauzer[costumeIndex];
                    ScreenDogs[3].GetComponent<SpriteRenderer>().color = new Color32(100, 100, 100, 255);

                    // Tells the buy button the purchase is for dog slot 3.
                    Buy_Btn[0].GetComponent<UI_Costume_BuyButton>().m_dogId = 3;
                    Buy_Btn[0].GetComponent<UI_Costume_BuyButton>().m_cosId = CostumeDataJson.instance.Costume_04_Schnauzer_List[costumeIndex].index;
                    Buy_Btn[0].GetComponent<UI_Costume_BuyButton>().Init_Price(CostumeDataJson.instance.Costume_04_Schnauzer_List[costumeIndex].costume_price_02);
                    m_List_Schnauzer_Costume[costumeIndex].GetComponent<CostumeData>().select_Icon.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Pushes the current selection onto the matching in-game dog. The dog is chosen by the code's
    /// range, and the preview's controller is copied before the preview is restarted in its attack
    /// state. Unlike ScreenDogs_Change, it does not change costume_equip flags or call SaveJson.
    /// </summary>
    public void _Equip_Costume()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        // Range trace: 21003 satisfies the 20000 to below-30000 test, so dog slot 1 receives the
        // code and the controller.
        if (m_Select_Index < 20000)
        {
            DaengDaengScript.instance.m_Dogs[0].GetComponent<DaengStatus>().m_Costume_Index = m_Select_Index;
            // Copies whatever controller ScreenDogs[0] currently has, so this relies on the
            // preview already showing the selected costume.
            DaengDaengScript.instance.m_Dogs[0].GetComponent<Animator>().runtimeAnimatorController = ScreenDogs[0].GetComponent<Animator>().runtimeAnimatorController;
            ScreenDogs[0].GetComponent<Animator>().Rebind();
            ScreenDogs[0].GetComponent<Animator>().SetBool("Attack", true);
        }

        else if (m_Select_Index >= 20000 && m_Select_Index < 30000)
        {
            DaengDaengScript.instance.m_Dogs[1].GetComponent<DaengStatus>().m_Costume_Index = m_Select_Index;
            DaengDaengScript.instance.m_Dogs[1].GetComponent<Animator>().runtimeAnimatorController = ScreenDogs[1].GetComponent<Animator>().runtimeAnimatorController;
            ScreenDogs[1].GetComponent<Animator>().Rebind();
            ScreenDogs[1].GetComponent<Animator>().SetBool("Attack", true);
        }

        else if (m_Select_Index > 30000 && m_Select_Index < 40000)
        {
            DaengDaengScript.instance.m_Dogs[2].GetComponent<DaengStatus>().m_Costume_Index = m_Select_Index;
            DaengDaengScript.instance.m_Dogs[2].GetComponent<Animator>().runtimeAnimatorController = ScreenDogs[2].GetComponent<Animator>().runtimeAnimatorController;
            ScreenDogs[2].GetComponent<Animator>().Rebind();
            ScreenDogs[2].GetComponent<Animator>().SetBool("Attack", true);
        }

        else if (m_Select_Index > 40000)
        {
            DaengDaengScript.instance.m_Dogs[3].GetComponent<DaengStatus>().m_Costume_Index = m_Select_Index;
            DaengDaengScript.instance.m_Dogs[3].GetComponent<Animator>().runtimeAnimatorController = ScreenDogs[3].GetComponent<Animator>().runtimeAnimatorController;
            ScreenDogs[3].GetComponent<Animator>().Rebind();
            ScreenDogs[3].GetComponent<Animator>().SetBool("Attack", true);
        }
    }

    /// <summary>
    /// Spends gems to raise the selected epic costume's level by one. The price comes from m_Price,
    /// which Select_Costume or Update_CostumeList wrote onto the upgrade button. After the raise,
    /// the description and price are redrawn, the data saved and stats refreshed. If the gems fall
    /// short, a notice popup with the fixed message is shown instead.
    /// </summary>
    public void _Upgrade_Costume()
    {
        // The check is greater-or-equal, so holding exactly the price is enough: with 500 gems and
        // a price of 500, the upgrade goes through.
        if(UserDataScript.instance.Gem >= Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().m_Price)
        {
            UserDataScript.instance.Update_Min_Gem(Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().m_Price);

            // Only the 12000-, 22000-, 32000- and 42000-series codes, positions 9 to 12, have a
            // level to raise. For example, 32001 raises Costume_03_French_List[10].
            switch (m_Select_Index)
            {
                case 12000:
                    CostumeDataJson.instance.Costume_01_Daeng_List[9].costume_level += 1;
                    break;
                case 12001:
                    CostumeDataJson.instance.Costume_01_Daeng_List[10].costume_level += 1;
                    break;
                case 12002:
                    CostumeDataJson.instance.Costume_01_Daeng_List[11].costume_level += 1;
                    break;
                case 12003:
                    CostumeDataJson.instance.Costume_01_Daeng_List[12].costume_level += 1;
                    break;
                case 22000:
                    CostumeDataJson.instance.Costume_02_Beagle_List[9].costume_level += 1;
                    break;
                case 22001:
                    CostumeDataJson.instance.Costume_02_Beagle_List[10].costume_level += 1;
                    break;
                case 22002:
                    CostumeDataJson.instance.Costume_02_Beagle_List[11].costume_level += 1;
                    break;
                case 22003:
                    CostumeDataJson.instance.Costume_02_Beagle_List[12].costume_level += 1;
                    break;
                case 32000:
                    CostumeDataJson.instance.Costume_03_French_List[9].costume_level += 1;
                    break;
                case 32001:
                    CostumeDataJson.instance.Costume_03_French_List[10].costume_level += 1;
                    break;
                case 32002:
                    CostumeDataJson.instance.Costume_03_French_List[11].costume_level += 1;
                    break;
                case 32003:
                    CostumeDataJson.instance.Costume_03_French_List[12].costume_level += 1;
                    break;
                case 42000:
                    CostumeDataJson.instance.Costume_04_Schnauzer_List[9].costume_level += 1;
                    break;
                case 42001:
                    CostumeDataJson.instance.Costume_04_Schnauzer_List[10].costume_level += 1;
                    break;
                case 42002:
                    CostumeDataJson.instance.Costume_04_Schnauzer_List[11].costume_level += 1;
                    break;
                case 42003:
                    CostumeDataJson.instance.Costume_04_Schnauzer_List[12].costume_level += 1;
                    break;
            }
            // The list is redrawn before saving, because Update_CostumeList clamps levels above 10
            // back to 10. The saved value is therefore the clamped one.
            Update_CostumeList();
            CostumeDataJson.instance.SaveJson();

            // Stats are recomputed after the level change so the new costume effect applies to the
            // dogs. All four character-list entries are redrawn.
            DaengDaengScript.instance.Update_Status();
            for (int i = 0; i < 4; i++)
            {
                UI_CharList.instance.UpdateCharList(i);
            }
        }

        else
        {
            UI_Notice.instance.Open_Notice_Popup("루비가 부족합니다");
        }
    }

    /// <summary>
    /// Redraws name, skill text and next price after an upgrade for positions 9 to 12 of the
    /// selected dog. It disables the upgrade button once the level reaches 10. Codes outside the
    /// four upgrade series fall to the defaults, position 0 of the Daeng list.
    /// </summary>
    void Update_CostumeList()
    {
        int index = 0;
        int attribute = 0;
        switch (m_Select_Index)
        {
            // Same series mapping as Select_Costume, without the linear 0 to 8 codes, since only
            // these positions reach this method from _Upgrade_Costume.
            case 12000:
                index = 9;
                attribute = 0;
                break;
            case 12001:
                index = 10;
                attribute = 0;
                break;
            case 12002:
                index = 11;
                attribute = 0;
                break;
            case 12003:
                index = 12;
                attribute = 0;
                break;

            case 22000:
                index = 9;
                attribute = 1;
                break;
            case 22001:
                index = 10;
                attribute = 1;
                break;
            case 22002:
                index = 11;
                attribute = 1;
                break;
            case 22003:
                index = 12;
                attribute = 1;
                break;

            case 32000:
                index = 9;
                attribute = 2;
                break;
            case 32001:
                index = 10;
                attribute = 2;
                break;
            case 32002:
                index = 11;
                attribute = 2;
                break;
            case 32003:
                index = 12;
                attribute = 2;
                break;

            case 42000:
                index = 9;
                attribute = 3;
                break;
            case 42001:
                index = 10;
                attribute = 3;
                break;
            case 42002:
                index = 11;
                attribute = 3;
                break;
            case 42003:
                index = 12;
                attribute = 3;
                break;
        }

        // lv, statValue and nextPrice are filled by whichever dog case runs. They stay 0 if the
        // position has no formula.
        int lv = 0; 
        double statValue = 0;
        double nextPrice = 0;

        switch (attribute)
        {
            case 0:
                // Upgrading from 9 to 10 meets the >= 10 test, so the button is disabled and shows
                // the max-level text. The stat and price lines below still run at level 10.
                if (CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_level >= 10)
                {
                    CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_level = 10;
                    Upgrade_Btn.GetComponent<Button>().enabled = false;
                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.SetActive(true);
                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.GetComponent<Text>().text = "최대\n레벨";
                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(false);
                }
                // The level is read after the clamp, so the text and price use at most 10.
                lv = CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_level;
                switch (index)
                {
                    case 9:
                        statValue = Value.ValueCalculation.Calculation_Costume_Daeng_01_Box_All_Character_Increase_Atk(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_Daeng_01_Box_All_Character_Increase_Atk_Price(lv);
                        break;
                    case 10:
                        statValue = Value.ValueCalculation.Calculation_Costume_Daeng_02_Ranger_Challenge_Increase_Atk(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_Daeng_02_Ranger_Challenge_Increase_Atk_Price(lv);
                        break;
                    case 11:
                        statValue = Value.ValueCalculation.Calculation_Costume_Daeng_03_HahoeMask_Challenge_Increase_MoveSpeed(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_Daeng_03_HahoeMask_Challenge_Increase_MoveSpeed_Price(lv);
                        break;
                    case 12:
                        statValue = Value.ValueCalculation.Calculation_Costume_Daeng_04_Xmas_Increase_MimicRate(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_Daeng_04_Xmas_Increase_MimicRate_Price(lv);
                        break;
                }

                m_Costume_NameField.text = CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_name + " Lv " + CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_level;
                m_Costume_InfoField.text = CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_info;
                // As in Select_Costume, Daeng position 12 uses percent format 2, and all other
                // positions use 1.
                if(index != 12)
                {
                    m_Costume_SkillField.text = string.Format(CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_stat, Value.ValueCalculation._Convert_Value_To_Percent(1, statValue));
                }

                else if (index == 12)
                {
                    m_Costume_SkillField.text = string.Format(CostumeDataJson.instance.Costume_01_Daeng_List[index].costume_stat, Value.ValueCalculation._Convert_Value_To_Percent(2, statValue));
                }

                // Stores the cost of the next upgrade on the button so the next _Upgrade_Costume
                // call charges it.
                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().m_Price = nextPrice;
                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Price.text = nextPrice.ToString();
                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().TextLengthToIcon();
                break;

            case 1:
                // Beagle case: same clamp, then stat, price and text from the Beagle formulas.
                if (CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_level >= 10)
                {
                    CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_level = 10;
                    Upgrade_Btn.GetComponent<Button>().enabled = false;
                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.SetActive(true);
                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.GetComponent<Text>().text = "최대\n레벨";
                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(false);
                }
                lv = CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_level;
                switch (index)
                {
                    case 9:
                        statValue = Value.ValueCalculation.Calculation_Costume_Beagle_01_Box_Increase_Gold(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_Beagle_01_Box_Increase_Gold_Price(lv);
                        break;
                    case 10:
                        statValue = Value.ValueCalculation.Calculation_Costume_Beagle_02_Ranger_Challenge_Increase_HP(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_Beagle_02_Ranger_Challenge_Increase_HP_Price(lv);
                        break;
                    case 11:
                        statValue = Value.ValueCalculation.Calculation_Costume_Beagle_03_Inmyeonjo_Increase_GoldBone(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_Beagle_03_Inmyeonjo_Increase_GoldBone_Price(lv);
                        break;
                    case 12:
                        statValue = Value.ValueCalculation.Calculation_Costume_Beagle_04_Xmas_Increase_MimicGold(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_Beagle_04_Xmas_Increase_MimicGold_Price(lv);
                        break;
                }

                m_Costume_NameField.text = CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_name + " Lv " + CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_level;
                m_Costume_InfoField.text = CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_info;
                m_Costume_SkillField.text = string.Format(CostumeDataJson.instance.Costume_02_Beagle_List[index].costume_stat, Value.ValueCalculation._Convert_Value_To_Percent(1, statValue));

                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().m_Price = nextPrice;
                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Price.text = nextPrice.ToString();
                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().TextLengthToIcon();
                break;

            case 2:
                // French case: same clamp, then stat, price and text from the French formulas.
                if (CostumeDataJson.instance.Costume_03_French_List[index].costume_level >= 10)
                {
                    CostumeDataJson.instance.Costume_03_French_List[index].costume_level = 10;
                    Upgrade_Btn.GetComponent<Button>().enabled = false;
                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.SetActive(true);
                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.GetComponent<Text>().text = "최대\n레벨";
                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(false);
                }
                lv = CostumeDataJson.instance.Costume_03_French_List[index].costume_level;
                switch (index)
                {
                    case 9:
                        statValue = Value.ValueCalculation.Calculation_Costume_French_01_Box_All_Character_Increase_Critical_Damage(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_French_01_Box_All_Character_Increase_Critical_Damage_Price(lv);
                        break;
                    case 10:
                        statValue = Value.ValueCalculation.Calculation_Costume_French_02_Ranger_Challenge_Decrease_Monster_HP(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_French_02_Ranger_Challenge_Decrease_Monster_HP_Price(lv);
                        break;
                    case 11:
                        statValue = Value.ValueCalculation.Calculation_Costume_French_03_Tiger_Decrease_LevelUp_Gold(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_French_03_Tiger_Decrease_LevelUp_Gold_Price(lv);
                        break;
                    case 12:
                        statValue = Value.ValueCalculation.Calculation_Costume_French_04_Xmas_Decrease_Monster_Atk(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_French_04_Xmas_Decrease_Monster_Atk_Price(lv);
                        break;
                }

                m_Costume_NameField.text = CostumeDataJson.instance.Costume_03_French_List[index].costume_name + " Lv " + CostumeDataJson.instance.Costume_03_French_List[index].costume_level;
                m_Costume_InfoField.text = CostumeDataJson.instance.Costume_03_French_List[index].costume_info;
                m_Costume_SkillField.text = string.Format(CostumeDataJson.instance.Costume_03_French_List[index].costume_stat, Value.ValueCalculation._Convert_Value_To_Percent(1, statValue));

                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().m_Price = nextPrice;
                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Price.text = nextPrice.ToString();
                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().TextLengthToIcon();
                break;

            case 3:
                // Schnauzer case: same clamp, then stat, price and text from the Schnauzer
                // formulas.
                if (CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_level >= 10)
                {
                    CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_level = 10;
                    Upgrade_Btn.GetComponent<Button>().enabled = false;
                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.SetActive(true);
                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().NonUpgrade_Btn.GetComponent<Text>().text = "최대\n레벨";
                    Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Btn.SetActive(false);
                }
                lv = CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_level;
                switch (index)
                {
                    case 9:
                        statValue = Value.ValueCalculation.Calculation_Costume_Schnauzer_01_Box_All_Character_Increase_HP(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_Schnauzer_01_Box_All_Character_Increase_HP_Price(lv);
                        break;
                    case 10:
                        statValue = Value.ValueCalculation.Calculation_Costume_Schnauzer_02_Ranger_Challenge_Decrease_Monster_Atk(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_Schnauzer_02_Ranger_Challenge_Decrease_Monster_Atk_Price(lv);
                        break;
                    case 11:
                        statValue = Value.ValueCalculation.Calculation_Costume_Schnauzer_03_Reaper_Increase_Atk_Speed(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_Schnauzer_03_Reaper_Increase_Atk_Speed_Price(lv);
                        break;
                    case 12:
                        statValue = Value.ValueCalculation.Calculation_Costume_Schnauzer_04_Xmas_Decrease_Monster_Hp(lv);
                        nextPrice = Value.ValueCalculation.Calculation_Costume_Schnauzer_04_Xmas_Decrease_Monster_Hp_Price(lv);
                        break;
                }

                m_Costume_NameField.text = CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_name + " Lv " + CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_level;
                m_Costume_InfoField.text = CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_info;
                m_Costume_SkillField.text = string.Format(CostumeDataJson.instance.Costume_04_Schnauzer_List[index].costume_stat, Value.ValueCalculation._Convert_Value_To_Percent(1, statValue));

                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().m_Price = nextPrice;
                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().Upgrade_Price.text = nextPrice.ToString();
                Upgrade_Btn.GetComponent<UI_Costume_UpgradeButton>().TextLengthToIcon();
                break;
        }
        // Refreshes stats and the four character-list entries. _Upgrade_Costume repeats this after
        // SaveJson.
        DaengDaengScript.instance.Update_Status();
        for (int i = 0; i < 4; i++)
        {
            UI_CharList.instance.UpdateCharList(i);
        }
    }


    /// <summary>
    /// Shows the collection popup. It is instantiated from prefab_Collect only when m_Popup_Collect
    /// is null, parented under Panel_Collect with unit scale and zero local position, then
    /// activated and handed to ExitManager.InsertPopup on every call.
    /// </summary>
    public void Open_Costume_Collect()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        if (m_Popup_Collect == null)
        {
            m_Popup_Collect = Instantiate(prefab_Collect);
            m_Popup_Collect.transform.SetParent(Panel_Collect);
            // After SetParent, scale and position are reset so the popup sits at the panel's
            // origin at its authored size, whatever the parent's transform.
            m_Popup_Collect.transform.localScale = Vector3.one;
            m_Popup_Collect.transform.localPosition = Vector3.zero;
        }

        m_Popup_Collect.SetActive(true);
        // Registers the popup with ExitManager each time it is opened, including reopenings of the
        // same cached instance.
        ExitManager.instance.InsertPopup(m_Popup_Collect);
    }
}
