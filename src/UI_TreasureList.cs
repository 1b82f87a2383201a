/*
 * Builds and runs the treasure panel, with one row per gem treasure and one per material treasure,
 * each row copied from a shared prefab. Update_TreasureList refreshes one row and rechecks the
 * level-up buttons. _Open_TreasureList slides the panel in and out with DOTween, sharing
 * GameManager.CurUI and the delay timer with the other bottom menus.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_TreasureList : MonoBehaviour
{
    public static UI_TreasureList instance;

    [Header("UI")]
    public GameObject m_UI_Treasure; // ui 오브젝트
    public Sprite[] m_UI_Icons;
    public Image m_UI_Icon;
    public GameObject m_UI_Text;

    [Header("Treasure List")]
    public GameObject treasureList;
    public Transform treasurePanel;
    /// <summary>
    /// These lists are indexed like TreasureDataJson.gTreasureList and treasureList, and
    /// Update_TreasureList looks rows up by that same index.
    /// </summary>
    public List<GameObject> treasureTaps_Gem;
    public List<GameObject> treasureTaps_RP;
    public Sprite[] m_Icon_Images;
    public Sprite[] m_Gem_Icons;
    public Sprite[] m_RP_Icons;
    bool bPress = false;
    int pType = 0;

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

    public void Initialize_TreasureList() // 리스트 초기화
    {
        // Each call makes new lists and new rows. Rows from an earlier call stay under
        // treasurePanel but are no longer in the lists.
        treasureTaps_Gem = new List<GameObject>();
        for (int i = 0; i < TreasureDataJson.instance.gTreasureList.Count; i++)
        {
            GameObject treasureTap = Instantiate(treasureList);
            treasureTap.name = "Treasure_Gem_" + (i + 1);
            treasureTap.transform.SetParent(treasurePanel);
            treasureTap.transform.localScale = Vector3.one;
            treasureTap.GetComponent<TreasureScrollData>().type = "Gem";
            treasureTap.GetComponent<TreasureScrollData>().curIndex = i;
            // m_Gem_Icons needs at least as many sprites as gTreasureList has entries, and every
            // gem row uses price icon 1.
            treasureTap.GetComponent<TreasureScrollData>().iconImg.sprite = m_Gem_Icons[i];
            treasureTap.GetComponent<TreasureScrollData>().buttonPirce_01_Icon.sprite = m_Icon_Images[1];
            treasureTap.GetComponent<TreasureScrollData>()._Update_List_data();
            treasureTaps_Gem.Add(treasureTap);
        }

        treasureTaps_RP = new List<GameObject>();
        for (int i = 0; i < TreasureDataJson.instance.treasureList.Count; i++)
        {
            GameObject treasureTap = Instantiate(treasureList);
            treasureTap.name = "Treasure_RP_" + (i + 1);
            treasureTap.transform.SetParent(treasurePanel);
            treasureTap.transform.localScale = Vector3.one;
            treasureTap.GetComponent<TreasureScrollData>().type = "Material";
            treasureTap.GetComponent<TreasureScrollData>().curIndex = i;
            treasureTap.GetComponent<TreasureScrollData>().iconImg.sprite = m_RP_Icons[i];
            // The entry's treasure_money value is used directly as an index into m_Icon_Images.
            treasureTap.GetComponent<TreasureScrollData>().buttonPirce_01_Icon.sprite = m_Icon_Images[TreasureDataJson.instance.treasureList[i].treasure_money];
            treasureTap.GetComponent<TreasureScrollData>()._Update_List_data();
            treasureTaps_RP.Add(treasureTap);
        }
        GameManager.instance.m_Menu_UI.Add(m_UI_Treasure);
        Check_LevelUp_Able(); // 업그레이드 할 수 있는지 체크
    }

    public void Update_TreasureList(string type, int index)
    {
        switch (type)
        {
            // These type strings match the ones set on rows in Initialize_TreasureList. Any other
            // type refreshes no row but still rechecks.
            case "Gem":
                treasureTaps_Gem[index].GetComponent<TreasureScrollData>()._Update_List_data();
                break;

            case "Material":
                treasureTaps_RP[index].GetComponent<TreasureScrollData>()._Update_List_data();
                break;
        }
        Check_LevelUp_Able(); // 업그레이드 할 수 있는지 체크
    }

    public void Check_LevelUp_Able() // 업그레이드 할 수 있으면 업그레이드 버튼 활성화 시켜줌
    {
        for (int i = 0; i < treasureTaps_RP.Count; i++)
        {
            treasureTaps_RP[i].GetComponent<TreasureScrollData>().Check_LevelUp_Able();
        }
    }

    // 보물 UI 열기
    public void _Open_TreasureList()
    {
        // Taps are ignored while GameManager's delay timer runs, and each accepted tap restarts it
        // through _UI_DelayTime.
        if (GameManager.instance.m_UI_DelayTime <= 0)
        {
            MainSoundManager.instance._UI_Btn_Sound(); // 버튼 클릭 UI 사운드
                                                       // 열려있는 UI가 없을 경우
            if (GameManager.instance.CurUI == null)
            {
                m_UI_Icon.sprite = m_UI_Icons[1];
                m_UI_Text.SetActive(false);
                // DOKill(false) stops a running tween without completing it, so a stale OnComplete
                // cannot close or claim the panel after this move.
                m_UI_Treasure.transform.DOKill(false);
                // CurUI is set only when this 0.2 second slide to y -130 ends, in _ActiveCurUI.
                m_UI_Treasure.transform.DOLocalMoveY(-130.0f, 0.2f, false).OnComplete(_ActiveCurUI).SetEase(Ease.Linear);
                m_UI_Treasure.SetActive(true);
                Check_LevelUp_Able(); // 업그레이드 가능여부 체크
            }
            // 열려있는 UI가 있을 경우
            else if (GameManager.instance.CurUI != null)
            {
                // 열려있는 UI와 지금 열려고 하는 UI가 같을 경우
                if (GameManager.instance.CurUI == m_UI_Treasure)
                {
                    m_UI_Icon.sprite = m_UI_Icons[0];
                    m_UI_Text.SetActive(true);
                    m_UI_Treasure.transform.DOKill(false);
                    // A zero-length tween to y -1500 moves the panel off screen at once, then its
                    // OnComplete deactivates it.
                    m_UI_Treasure.transform.DOLocalMoveY(-1500.0f, 0f, false).OnComplete(_Close_TreasureList).SetEase(Ease.Linear);
                    GameManager.instance.CurUI = null;
                }
                // 열려있는 UI와 지금 열려고 하는 UI가 다를 경우
                else
                {
                    m_UI_Icon.sprite = m_UI_Icons[1];
                    m_UI_Text.SetActive(false);

                    // The other open menu is moved off screen and closed through
                    // GameManager._Close_UI while this panel slides in.
                    GameManager.instance.CurUI.transform.DOKill(false);
                    GameManager.instance.CurUI.transform.DOLocalMoveY(-1500.0f, 0f, false).OnComplete(GameManager.instance._Close_UI);
                    m_UI_Treasure.transform.DOKill(false);
                    m_UI_Treasure.transform.DOLocalMoveY(-130.0f, 0.2f, false).OnComplete(_ActiveCurUI).SetEase(Ease.Linear);
                    m_UI_Treasure.SetActive(true);
                    Check_LevelUp_Able(); // 업그레이드 가능여부 체크
                }
            }
            GameManager.instance._UI_DelayTime(); // 버튼 딜레이 시간 주기
        }
    }

    // 하단 UI 닫기
    void _Close_TreasureList()
    {
        m_UI_Treasure.SetActive(false);
    }

    void _ActiveCurUI()
    {
        GameManager.instance.CurUI = m_UI_Treasure;
        // Only the last entry of Tuto_Data_07 is checked. While its tutorial_get is 0, tutorial 6
        // opens each time the panel finishes opening.
        if (TutorialDataJson.instance.Tuto_Data_07[TutorialDataJson.instance.Tuto_Data_07.Count - 1].tutorial_get == 0)
        {
            UI_Tutorial.instance.Open_Tutorial(6);
        }
    }
}
