/*
 * Shows a notice popup with the given text. The popup is made from the prefab on first use and
 * reused later, and each opening pushes it onto ExitManager so it can be closed from there.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Notice : MonoBehaviour
{
    public static UI_Notice instance;

    public GameObject prefab_Popup_Notice; // 프리팹 공지사항 팝업
    public GameObject m_UI_Notice;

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
    private void Start()
    {
        
    }

    public void Open_Notice_Popup(string content)
    {
        // 공지사항 팝업 존재하지 않는 경우 생성
        if(m_UI_Notice == null)
        {
            m_UI_Notice = Instantiate(prefab_Popup_Notice);
            m_UI_Notice.transform.SetParent(transform);
            m_UI_Notice.transform.localScale = Vector3.one;
            m_UI_Notice.transform.localPosition = Vector3.one;
        }
        // The text is replaced on every call, so a reused popup shows only the latest content.
        m_UI_Notice.GetComponent<UI_Popup_Notice>().notice.text = content;
        m_UI_Notice.SetActive(true);
        ExitManager.instance.InsertPopup(m_UI_Notice);
    }
}
