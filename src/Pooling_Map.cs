/*
 * Keeps a pool of 100 stage blocks under one panel. Start builds them inactive, and a getter
 * returns the first inactive block, or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pooling_Map : MonoBehaviour
{
 
    /// <summary>
    /// The first Awake keeps this instance. Duplicates destroy their own GameObject.
    /// </summary>
    public static Pooling_Map instance;

    public Transform m_StagePanel;
    public GameObject m_Block;
    public List<GameObject> m_Block_Lists;

    void Awake()
    {
        if(instance == null)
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

        m_Block_Lists = new List<GameObject>();

        for(int i =0; i <100; i++)
        {
            GameObject Item = Instantiate(m_Block);
            Item.transform.SetParent(m_StagePanel);
            Item.SetActive(false);
            m_Block_Lists.Add(Item);
        }
      
    }

    public GameObject GetPooled_Stage_Block()
    {
        for (int i = 0; i < m_Block_Lists.Count; i++)
        {
            if (!m_Block_Lists[i].activeInHierarchy)
            {
                return m_Block_Lists[i];
            }
        }

        // Null once all 100 blocks are active, since the pool does not expand.
        return null;
    }
}
