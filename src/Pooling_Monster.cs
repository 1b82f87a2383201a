/*
 * Pools monster objects: Start builds 20 inactive copies of m_Monster under m_MonsterPanel, and
 * GetPooled_Monster hands back the first inactive one.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pooling_Monster : MonoBehaviour
{
    public static Pooling_Monster instance;

    public GameObject m_Monster;
    public List<GameObject> m_MonsterList;
    public Transform m_MonsterPanel;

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
    private void Start()
    {
        m_MonsterList = new List<GameObject>();

        for (int i = 0; i < 20; i++)
        {
            GameObject go = Instantiate(m_Monster);
            go.transform.SetParent(m_MonsterPanel.transform);
            go.SetActive(false);
            m_MonsterList.Add(go);
        }
    }

    public GameObject GetPooled_Monster()
    {
        for (int i = 0; i < m_MonsterList.Count; i++)
        {
            if (m_MonsterList[i].activeInHierarchy == false)
            {
                // The object is returned still inactive, so until the caller activates it, the
                // same object comes back on the next call.
                return m_MonsterList[i];
            }
        }
        // With all 20 active, the caller gets null, because the pool does not grow.
        return null;
    }
}
