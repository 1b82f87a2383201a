/*
 * Opens one of seven guide detail popups by id, creating each from its own prefab on first use and
 * keeping it for later opens.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_Popup_GuideTap : MonoBehaviour
{
    public static UI_Popup_GuideTap instance;

    public List<GameObject> prefab_guidetap;
    public List<GameObject> m_guidetap;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Seven null slots, one per guide id, let Open_GuideTap index by id, so it relies on Start
        // having run first.
        m_guidetap = new List<GameObject>();
        for (int i = 0; i < 7; i++)
        {
            m_guidetap.Add(null);
        }
    }

    // Guide ID Message
    public void Open_GuideTap(int id)
    {
        // Initialize_Text runs only when the popup is first created, while Scroll_Set runs on
        // every open.
        if (m_guidetap[id] == null)
        {
            m_guidetap[id] = Instantiate(prefab_guidetap[id]);
            m_guidetap[id].transform.SetParent(this.transform);
            m_guidetap[id].transform.localScale = Vector3.one;
            m_guidetap[id].transform.localPosition = Vector3.zero;
            m_guidetap[id].transform.GetComponent<Popup_GuideData>().Initialize_Text(id);
        }
        m_guidetap[id].GetComponent<Popup_GuideData>().Scroll_Set();
        m_guidetap[id].SetActive(true);
        ExitManager.instance.InsertPopup(m_guidetap[id]);
    }
}
