using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The popup stack of a scene and the back key. Popups push themselves with InsertPopup when they
/// open, and their close buttons call ClosePopup, which hides and pops the newest one. The back key
/// closes the newest open popup, or opens the exit popup when none is open.
/// </summary>
public class ExitManager : MonoBehaviour
{
    public static ExitManager instance;

    // false 이면 뒤로 가기 키를 막는다 (클라우드 저장/불러오기 중)
    public bool isAble = true;

    [Header("Exit Popup")]
    public GameObject prefab_Exit;
    public Transform m_Panel_Exit;
    // 처음 열 때 한 번만 만든다
    public GameObject m_Popup_Exit;

    // 열린 팝업 순서 (마지막이 가장 최근)
    public List<GameObject> m_PopupList = new List<GameObject>();

    void Awake()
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

    void Update()
    {
        if (isAble && Input.GetKeyDown(KeyCode.Escape))
        {
            BackKey();
        }
    }

    /// <summary>
    /// Pushes a popup as the newest. A popup already in the stack is moved to the top rather than
    /// added twice, so reopening one (a second notice, say) needs one close, not two.
    /// </summary>
    public void InsertPopup(GameObject popup)
    {
        if (popup == null)
        {
            return;
        }

        m_PopupList.Remove(popup);
        m_PopupList.Add(popup);
    }

    /// <summary>
    /// Hides and pops the newest popup. Entries that were already hidden some other way (a close
    /// button that calls SetActive(false) itself) are dropped first, so they cannot swallow the
    /// close meant for the popup under them.
    /// </summary>
    public void ClosePopup()
    {
        Remove_ClosedPopup();

        if (m_PopupList.Count == 0)
        {
            return;
        }

        GameObject popup = m_PopupList[m_PopupList.Count - 1];
        m_PopupList.RemoveAt(m_PopupList.Count - 1);
        popup.SetActive(false);
    }

    // 뒤로 가기 키
    void BackKey()
    {
        Remove_ClosedPopup();

        if (m_PopupList.Count == 0)
        {
            Open_Exit();
            return;
        }

        GameObject popup = m_PopupList[m_PopupList.Count - 1];

        // The dungeon pause popup stops time; its own close restores timeScale and then calls
        // ClosePopup, so the back key goes through it.
        if (Dungeon_Escape.instance != null && popup == Dungeon_Escape.instance.m_Escape)
        {
            Dungeon_Escape.instance._Close_Escape();
            return;
        }

        ClosePopup();
    }

    // 닫힌 팝업 (꺼졌거나 파괴된 것) 을 위에서부터 버린다
    void Remove_ClosedPopup()
    {
        while (m_PopupList.Count > 0)
        {
            GameObject popup = m_PopupList[m_PopupList.Count - 1];
            if (popup != null && popup.activeSelf)
            {
                break;
            }
            m_PopupList.RemoveAt(m_PopupList.Count - 1);
        }
    }

    /// <summary>
    /// Shows the exit popup (made once from prefab_Exit under m_Panel_Exit) and pushes it, so its
    /// close button (UI_Popup_Exit.Close_Exit → ClosePopup) and the back key both close it.
    /// </summary>
    void Open_Exit()
    {
        if (m_Popup_Exit == null)
        {
            m_Popup_Exit = Instantiate(prefab_Exit);
            m_Popup_Exit.transform.SetParent(m_Panel_Exit);
            m_Popup_Exit.transform.localScale = Vector3.one;
            m_Popup_Exit.transform.localPosition = Vector3.zero;
        }

        m_Popup_Exit.SetActive(true);
        InsertPopup(m_Popup_Exit);
    }
}
