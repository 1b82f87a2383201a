using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one pool per effect kind (hits, moves, heals, taps, the four dog skills). Each pool is
/// filled in Start and grows by one copy whenever every object of its kind is in use, so a getter
/// never returns null. Objects are handed out inactive: the caller places them and calls
/// SetActive(true), and they return to the pool by deactivating themselves at the end of their
/// animation or tween (EffectFalse.ActiveFalse, TouchEffectScript, the skill scripts).
/// </summary>
public class Pooling_Effect : MonoBehaviour
{
    public static Pooling_Effect instance;

    [Header("Panel")]
    // 이펙트가 놓일 부모 (비어 있으면 풀 자신 아래)
    public Transform m_EffectPanel;
    // 스킬 이펙트가 놓일 부모 (비어 있으면 풀 자신 아래)
    public Transform m_SkillPanel;

    [Header("Effect_Touch")]
    public GameObject prefab_Effect_Touch;
    public List<GameObject> m_Effect_Touch_List = new List<GameObject>();

    [Header("Effect_Lighting")]
    public GameObject prefab_Effect_Lighting;
    public List<GameObject> m_Effect_Lighting_List = new List<GameObject>();

    [Header("Effect_Daeng_Attack")]
    public GameObject prefab_Effect_Daeng_Attack;
    public List<GameObject> m_Effect_Daeng_Attack_List = new List<GameObject>();

    [Header("Effect_Daeng_Critical")]
    public GameObject prefab_Effect_Daeng_Critical;
    public List<GameObject> m_Effect_Daeng_Critical_List = new List<GameObject>();

    [Header("Effect_Heal")]
    public GameObject prefab_Effect_Heal;
    public List<GameObject> m_Effect_Heal_List = new List<GameObject>();

    [Header("Effect_Heal_Max")]
    public GameObject prefab_Effect_Heal_Max;
    public List<GameObject> m_Effect_Heal_Max_List = new List<GameObject>();

    [Header("Effect_Char_Move")]
    public GameObject prefab_Effect_Char_Move;
    public List<GameObject> m_Effect_Char_Move_List = new List<GameObject>();

    [Header("Skill_Meteo")]
    public GameObject prefab_Skill_Meteo;
    public List<GameObject> m_Skill_Meteo_List = new List<GameObject>();

    [Header("Skill_Money")]
    public GameObject prefab_Skill_Money;
    public List<GameObject> m_Skill_Money_List = new List<GameObject>();

    [Header("Skill_Threat")]
    public GameObject prefab_Skill_Threat;
    public List<GameObject> m_Skill_Threat_List = new List<GameObject>();

    [Header("Skill_Bash")]
    public GameObject prefab_Skill_Bash;
    public List<GameObject> m_Skill_Bash_List = new List<GameObject>();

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

    void Start()
    {
        // The lists are created with the component and only added to here, so an object a caller
        // took (and grew) before Start stays in its list.
        Fill_Pool(prefab_Effect_Touch, m_Effect_Touch_List, 10, m_EffectPanel);
        Fill_Pool(prefab_Effect_Lighting, m_Effect_Lighting_List, 10, m_EffectPanel);
        Fill_Pool(prefab_Effect_Daeng_Attack, m_Effect_Daeng_Attack_List, 10, m_EffectPanel);
        Fill_Pool(prefab_Effect_Daeng_Critical, m_Effect_Daeng_Critical_List, 10, m_EffectPanel);
        // A heal tap shows one heal effect on each of the four dogs.
        Fill_Pool(prefab_Effect_Heal, m_Effect_Heal_List, 10, m_EffectPanel);
        Fill_Pool(prefab_Effect_Heal_Max, m_Effect_Heal_Max_List, 5, m_EffectPanel);
        // Every step puts one dust effect under each dog.
        Fill_Pool(prefab_Effect_Char_Move, m_Effect_Char_Move_List, 20, m_EffectPanel);

        Fill_Pool(prefab_Skill_Meteo, m_Skill_Meteo_List, 3, m_SkillPanel);
        Fill_Pool(prefab_Skill_Money, m_Skill_Money_List, 3, m_SkillPanel);
        Fill_Pool(prefab_Skill_Threat, m_Skill_Threat_List, 3, m_SkillPanel);
        Fill_Pool(prefab_Skill_Bash, m_Skill_Bash_List, 3, m_SkillPanel);
    }

    // 풀 채우기 : count개를 만들어 꺼 둔다
    public static void Fill_Pool(GameObject prefab, List<GameObject> list, int count, Transform panel)
    {
        // A scene that does not use this kind leaves its prefab empty.
        if (prefab == null)
        {
            return;
        }

        for (int i = 0; i < count; i++)
        {
            Create_Pooled(prefab, list, panel);
        }
    }

    static GameObject Create_Pooled(GameObject prefab, List<GameObject> list, Transform panel)
    {
        GameObject go = Instantiate(prefab);
        // worldPositionStays false keeps the prefab's local position, rotation and scale.
        go.transform.SetParent(panel, false);
        // Inactive means free; the caller claims it by activating it.
        go.SetActive(false);
        list.Add(go);
        return go;
    }

    /// <summary>
    /// Returns the lowest-index inactive object of the list. When all are in use, one more copy is
    /// made and returned, so the pool only ever grows. The object is returned inactive.
    /// </summary>
    public static GameObject GetPooled(GameObject prefab, List<GameObject> list, Transform panel)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Like the other pools, an object under an inactive parent also counts as free.
            if (list[i] != null && !list[i].activeInHierarchy)
            {
                return list[i];
            }
        }

        if (prefab == null)
        {
            Debug.LogError("Pooling : prefab is not set");
            return null;
        }

        // 모자라면 하나 더 만든다
        return Create_Pooled(prefab, list, panel);
    }

    public GameObject GetPooled_Effect_Touch() // 터치 이펙트
    {
        return GetPooled(prefab_Effect_Touch, m_Effect_Touch_List, m_EffectPanel);
    }

    public GameObject GetPooled_Effect_Lighting() // 탭 공격 번개
    {
        return GetPooled(prefab_Effect_Lighting, m_Effect_Lighting_List, m_EffectPanel);
    }

    public GameObject GetPooled_Effect_Daeng_Attack() // 일반 타격
    {
        return GetPooled(prefab_Effect_Daeng_Attack, m_Effect_Daeng_Attack_List, m_EffectPanel);
    }

    public GameObject GetPooled_Effect_Daeng_Critical() // 크리티컬 타격
    {
        return GetPooled(prefab_Effect_Daeng_Critical, m_Effect_Daeng_Critical_List, m_EffectPanel);
    }

    public GameObject GetPooled_Effect_Heal() // 힐
    {
        return GetPooled(prefab_Effect_Heal, m_Effect_Heal_List, m_EffectPanel);
    }

    public GameObject GetPooled_Effect_Heal_Max() // 최대 힐 (게이지 가득)
    {
        return GetPooled(prefab_Effect_Heal_Max, m_Effect_Heal_Max_List, m_EffectPanel);
    }

    public GameObject GetPooled_Effect_Char_Move() // 이동 먼지
    {
        return GetPooled(prefab_Effect_Char_Move, m_Effect_Char_Move_List, m_EffectPanel);
    }

    public GameObject GetPooled_Skill_Meteo() // 댕댕이 스킬 : 메테오
    {
        return GetPooled(prefab_Skill_Meteo, m_Skill_Meteo_List, m_SkillPanel);
    }

    public GameObject GetPooled_Skill_Money() // 비글 스킬 : 돈폭탄
    {
        return GetPooled(prefab_Skill_Money, m_Skill_Money_List, m_SkillPanel);
    }

    public GameObject GetPooled_Skill_Threat() // 프렌치 스킬 : 위협
    {
        return GetPooled(prefab_Skill_Threat, m_Skill_Threat_List, m_SkillPanel);
    }

    public GameObject GetPooled_Skill_Bash() // 슈나우저 스킬 : 배쉬
    {
        return GetPooled(prefab_Skill_Bash, m_Skill_Bash_List, m_SkillPanel);
    }
}
