using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one pool per floating-number kind: hit, critical, skill, tap attack, heal and gold. Each
/// pool is filled in Start and grows by one copy whenever every object of its kind is in use, so a
/// getter never returns null. Objects are handed out inactive: the caller calls SetActive(true) and
/// then the font's Init (MainDamageFont needs to be active to start its coroutine), and the font
/// hides itself when its animation ends (MainDamageFont.FontOn, TapGoldFont.ActiveFalse).
/// </summary>
public class Pooling_DamageFont : MonoBehaviour
{
    public static Pooling_DamageFont instance;

    [Header("Panel")]
    // 데미지/힐 숫자의 부모 : 월드 좌표를 쓰는 캔버스 (비어 있으면 풀 자신 아래)
    public Transform m_DamageFontPanel;
    // 골드 숫자의 부모 : UI 로컬 좌표를 쓰는 캔버스 (비어 있으면 풀 자신 아래)
    public Transform m_GoldFontPanel;

    [Header("DamageFont")]
    public GameObject prefab_DamageFont;
    // GameManager hides every entry of this list on death and rebirth.
    public List<GameObject> m_damagefontList = new List<GameObject>();

    [Header("DamageFont_Critical")]
    public GameObject prefab_DamageFont_Critical;
    public List<GameObject> m_criticalfontList = new List<GameObject>();

    [Header("Skill_DamageFont")]
    public GameObject prefab_Skill_DamageFont;
    public List<GameObject> m_skillfontList = new List<GameObject>();

    [Header("DamageFont_TapAtk")]
    public GameObject prefab_DamageFont_TapAtk;
    public List<GameObject> m_tapatkfontList = new List<GameObject>();

    [Header("HealFont")]
    public GameObject prefab_HealFont;
    // GameManager hides every entry of this list on death and rebirth.
    public List<GameObject> m_HealfontList = new List<GameObject>();

    [Header("GoldFont")]
    public GameObject prefab_GoldFont;
    public List<GameObject> m_goldfontList = new List<GameObject>();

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
        // Four dogs hit about once a second and a number stays up for 1 s.
        Pooling_Effect.Fill_Pool(prefab_DamageFont, m_damagefontList, 20, m_DamageFontPanel);
        Pooling_Effect.Fill_Pool(prefab_DamageFont_Critical, m_criticalfontList, 10, m_DamageFontPanel);
        Pooling_Effect.Fill_Pool(prefab_Skill_DamageFont, m_skillfontList, 10, m_DamageFontPanel);
        // Taps can come every 0.05 s.
        Pooling_Effect.Fill_Pool(prefab_DamageFont_TapAtk, m_tapatkfontList, 20, m_DamageFontPanel);
        Pooling_Effect.Fill_Pool(prefab_HealFont, m_HealfontList, 10, m_DamageFontPanel);
        Pooling_Effect.Fill_Pool(prefab_GoldFont, m_goldfontList, 10, m_GoldFontPanel);
    }

    public GameObject GetPooled_DamageFont() // 일반 데미지
    {
        return Pooling_Effect.GetPooled(prefab_DamageFont, m_damagefontList, m_DamageFontPanel);
    }

    public GameObject GetPooled_DamageFont_Critical() // 크리티컬 데미지
    {
        return Pooling_Effect.GetPooled(prefab_DamageFont_Critical, m_criticalfontList, m_DamageFontPanel);
    }

    // The misspelt name is the one every caller uses.
    public GameObject GetPooled_Skill_DamgeFont() // 스킬 데미지
    {
        return Pooling_Effect.GetPooled(prefab_Skill_DamageFont, m_skillfontList, m_DamageFontPanel);
    }

    public GameObject GetPooled_DamageFont_TapAtk() // 탭 공격 데미지
    {
        return Pooling_Effect.GetPooled(prefab_DamageFont_TapAtk, m_tapatkfontList, m_DamageFontPanel);
    }

    public GameObject GetPooled_HealFont() // 힐
    {
        return Pooling_Effect.GetPooled(prefab_HealFont, m_HealfontList, m_DamageFontPanel);
    }

    public GameObject GetPooled_GoldFont() // 골드, 소울스톤, 루비 획득
    {
        return Pooling_Effect.GetPooled(prefab_GoldFont, m_goldfontList, m_GoldFontPanel);
    }
}
