/*
 * Creates each of seven tutorial popups from its prefab on first request and caches it by id.
 * Later requests show the cached instance. Opening a popup pauses the game through Time.timeScale,
 * and the popup restores it when it finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public  class UI_Tutorial : MonoBehaviour
{
    public static UI_Tutorial instance;
    public List<GameObject> prefab_tutorial;
    public List<GameObject> m_tutorial;
    // Start is called before the first frame update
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
    void Start()
    {
        m_tutorial = new List<GameObject>();

        // Seven null slots, one per tutorial id 0–6, so Open_Tutorial can index by id and test for
        // null.
        for(int i=0; i<7; i++)
        {
            m_tutorial.Add(null);
        }
    }

    public void Open_Tutorial(int id)
    {
        // Only a newly created popup gets its id and text set up. A cached one is shown as it was
        // left.
        if (m_tutorial[id]==null)
        {
            m_tutorial[id] = Instantiate(prefab_tutorial[id]);
            m_tutorial[id].transform.SetParent(transform);
            m_tutorial[id].transform.localScale = Vector3.one;
            m_tutorial[id].transform.localPosition = Vector3.zero;
            m_tutorial[id].transform.GetComponent<UI_Popup_Tutorial>().id = id;
            m_tutorial[id].transform.GetComponent<UI_Popup_Tutorial>().Initialize_Tutorial();
        }
        m_tutorial[id].SetActive(true);

        // This pauses scaled time, including tweens, until UI_Popup_Tutorial.EndTutorial sets it
        // back to 1.
        Time.timeScale = 0;
    }
}
