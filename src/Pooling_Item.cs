/*
 * Keeps fixed-size pools of pre-made objects for gold drops, tap gold, heal-bread skill effects,
 * four kinds of block rewards and ruby pickups, reached through one static instance. Start
 * instantiates each pool inactive under its own panel. Each getter then returns the first pooled
 * object that is not active in the hierarchy, or null when all are in use. Getters do not activate
 * what they return, so callers must activate an object to claim it and deactivate it to give it
 * back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Pooling_Item : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake. Any later copy destroys its whole GameObject, so one pool holder
    /// survives.
    /// </summary>
    public static Pooling_Item instance;

    [Header ("Drop_Gold")]
    public GameObject m_drop_gold;
    public Transform DropItemPanel;
    public List<GameObject> m_drop_gold_List;

    [Header("Tap_Gold")]
    public GameObject m_tap_gold;
    public Transform TapItemPanel;
    public List<GameObject> m_tap_gold_List;

    [Header("Get_Ruby")]
    public GameObject prefab_GetRuby;
    public Transform GetRuby_Panel;
    public List<GameObject> List_GetRuby;

    [Header("Skill_Healbread")]
    public GameObject m_skill_healbread;
    public Transform Panel_Skill_Healbread;
    public List<GameObject> List_Skill_Healbread;

    [Header("Block_Gold")]
    public GameObject m_block_gold;
    public Transform Panel_Block_Gold;
    public List<GameObject> List_Block_gold;

    [Header("Block_Soulstone")]
    public GameObject m_block_soulstone;
    public Transform Panel_Block_Soulstone;
    public List<GameObject> List_Block_Soulstone;

    [Header("Block_Ruby")]
    public GameObject m_block_ruby;
    public Transform Panel_Block_Ruby;
    public List<GameObject> List_Block_Ruby;

    [Header("Block_Goldbone")]
    public GameObject m_block_goldbone;
    public Transform Panel_Block_Goldbone;
    public List<GameObject> List_Block_Goldbone;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else if(instance != null)
        {
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Builds every pool once: drop gold 5, tap gold 20, heal-bread 5, each block kind 20, ruby
    /// pickups 5. Nothing adds items later, so these counts cap how many of each can be shown at
    /// once.
    /// </summary>
    void Start()
    {
        m_drop_gold_List = new List<GameObject>();

        for(int i =0;i<5;i++)
        {
            GameObject Item = Instantiate(m_drop_gold);
            // SetParent keeps the world position, so the local scale is set after it to override
            // whatever scale parenting produced.
            Item.transform.SetParent(DropItemPanel);
            Item.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            Item.SetActive(false);
            m_drop_gold_List.Add(Item);
        }

        m_tap_gold_List = new List<GameObject>();

        for(int i =0;i<20;i++)
        {
            GameObject Item = Instantiate(m_tap_gold);
            Item.transform.SetParent(TapItemPanel);
            Item.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            Item.SetActive(false);
            m_tap_gold_List.Add(Item);
        }

        List_Skill_Healbread = new List<GameObject>();

        for (int i = 0; i < 5; i++)
        {
            GameObject Item = Instantiate(m_skill_healbread);
            Item.transform.SetParent(Panel_Skill_Healbread);
            // Heal-bread is shrunk to a quarter on x and y while z stays at 1.
            Item.transform.localScale = new Vector3(0.25f, 0.25f, 1.0f);
            Item.SetActive(false);
            List_Skill_Healbread.Add(Item);
        }

        List_Block_gold = new List<GameObject>();

        for(int i =0; i<20; i++)
        {
            GameObject Item = Instantiate(m_block_gold);
            // Block items are not rescaled. They keep the local scale SetParent computes to
            // preserve their world scale.
            Item.transform.SetParent(Panel_Block_Gold);
            Item.SetActive(false);
            List_Block_gold.Add(Item);
        }

        List_Block_Soulstone = new List<GameObject>();

        for(int i =0;i<20;i++)
        {
            GameObject Item = Instantiate(m_block_soulstone);
            Item.transform.SetParent(Panel_Block_Soulstone);
            Item.SetActive(false);
            List_Block_Soulstone.Add(Item);
        }

        List_Block_Ruby = new List<GameObject>();

        for(int i =0;i<20;i++)
        {
            GameObject Item = Instantiate(m_block_ruby);
            Item.transform.SetParent(Panel_Block_Ruby);
            Item.SetActive(false);
            List_Block_Ruby.Add(Item);
        }

        List_Block_Goldbone = new List<GameObject>();

        for(int i =0;i<20;i++)
        {
            GameObject Item = Instantiate(m_block_goldbone);
            Item.transform.SetParent(Panel_Block_Goldbone);
            Item.SetActive(false);
            List_Block_Goldbone.Add(Item);
        }
      
        List_GetRuby = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            GameObject Item = Instantiate(prefab_GetRuby);
            Item.transform.SetParent(GetRuby_Panel);
            // Unlike the other pools, ruby pickups are also snapped to the panel origin at full
            // scale.
            Item.transform.localPosition = Vector3.zero;
            Item.transform.localScale = Vector3.one;
            Item.SetActive(false);
            List_GetRuby.Add(Item);
        }
    }

    /// <summary>
    /// Linear scan from index 0, so low-index items are handed out first. It costs up to one check
    /// per pooled item.
    /// </summary>
    public GameObject GetPooled_Item_DropGold() //드롭 골드 item List
    {
        for (int i = 0; i < m_drop_gold_List.Count; i++)
        {
            // activeInHierarchy is also false when the panel or an ancestor is inactive. An item
            // under a hidden panel therefore counts as free even if it was activated itself.
            if (!m_drop_gold_List[i].activeInHierarchy)
            {
                return m_drop_gold_List[i];
            }
        }

        // Null means all five are active. Callers must handle it, since the pool never grows.
        return null;
    }

    public GameObject GetPooled_Item_TapGold() //골드 Tap item List
    {
        for (int i = 0; i < m_tap_gold_List.Count; i++)
        {
            if (!m_tap_gold_List[i].activeInHierarchy)
            {
                return m_tap_gold_List[i];
            }

        }

        // Null once all twenty tap items are showing at the same time.
        return null;
    }

    public GameObject GetPooled_Skill_Healbread() //힐빵 item List
    {
        for (int i = 0; i < List_Skill_Healbread.Count; i++)
        {
            if (!List_Skill_Healbread[i].activeInHierarchy)
            {
                return List_Skill_Healbread[i];
            }
        }

        // Same first-inactive rule as the other getters; with five items, a sixth request returns
        // null.
        return null;
    }

    public GameObject GetPooled_Item_Block_Gold() //Gold List
    {
        for (int i = 0; i < List_Block_gold.Count; i++)
        {
            if (!List_Block_gold[i].activeInHierarchy)
            {
                return List_Block_gold[i];
            }
        }
        // Null when all twenty gold blocks are active.
        return null;
    }

    public GameObject GetPooled_Item_Block_Soulstone() // soulstone List
    {
        for (int i = 0; i < List_Block_Soulstone.Count; i++)
        {
            if (!List_Block_Soulstone[i].activeInHierarchy)
            {
                return List_Block_Soulstone[i];
            }
        }
        // Null when all twenty soulstone blocks are active.
        return null;
    }

    public GameObject GetPooled_Item_Block_Ruby() // Ruby List
    {
        for (int i = 0; i < List_Block_Ruby.Count; i++)
        {
            if (!List_Block_Ruby[i].activeInHierarchy)
            {
                return List_Block_Ruby[i];
            }
        }
        // Null when all twenty ruby blocks are active.
        return null;
    }

    public GameObject GetPooled_Item_Block_Goldbone() // Goldbone List
    {
        for (int i = 0; i < List_Block_Goldbone.Count; i++)
        {
            if (!List_Block_Goldbone[i].activeInHierarchy)
            {
                return List_Block_Goldbone[i];
            }
        }
        // Null when all twenty goldbone blocks are active.
        return null;
    }

    public GameObject GetPooled_Item_GetRuby() //Ruby Getitems
    {
        for (int i = 0; i < List_GetRuby.Count; i++)
        {
            if (!List_GetRuby[i].activeInHierarchy)
            {
                return List_GetRuby[i];
            }
        }

        // Null when all five ruby pickups are active.
        return null;
    }

}
