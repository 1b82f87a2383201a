/*
 * Tracks which of three tap skills is selected. It moves a marker and icon to match, and passes
 * the choice to MainClickerSystem. Stage_ChangeColor recolors the on/off images of every skill
 * slot instantly, then fades in only the selected slot's image. The shared m_type links the two.
 */
using DG.Tweening;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Value;

public class UI_TapSkill : MonoBehaviour
{
    public static UI_TapSkill instance;

    [Header("Current TapSkill")]
    public GameObject m_curTap;
    public Image m_curIcon;
    public Sprite[] m_curIcon_sprite;

    [Header("TapSkill List")]
    public GameObject m_TapSkill;
    public List<GameObject> m_TapSkillList;
    public List<Image> m_TapSkillList_OnOff;

    bool m_isChange = false;
    float m_ChagneTime = 0.0f;
    /// <summary>
    /// Selected skill, 0–2. Stage_ChangeColor also uses it as an index into m_TapSkillList_OnOff.
    /// </summary>
    int m_type = 0;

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
        // Starts on skill 0, which also plays the button sound once at startup.
        ChagneSkill(0);
    }

    //skilllist set 
    public void SelectSkill(int type)
    {
        ChagneSkill(type);
        // The clicker system gets the new type first, and then its tap routine runs.
        MainClickerSystem.instance.m_Type = type;
        MainClickerSystem.instance._ClickerTap();
    }

    public void ChagneSkill(int type)
    {
        MainSoundManager.instance._UI_Btn_Sound();

        m_type = type;
        switch (m_type)
        {
            case 0: 
                // A duration of 0 makes the tween an instant jump. The marker x is 0, -140 or 140
                // for types 0, 1 and 2. Other types change m_type but move nothing.
                m_curTap.transform.DOLocalMove(new Vector2(0.0f, -300.0f), 0.0f);
                m_curIcon.sprite = m_curIcon_sprite[0];
                break;
            case 1:
                m_curTap.transform.DOLocalMove(new Vector2(-140.0f, -300.0f), 0.0f);
                m_curIcon.sprite = m_curIcon_sprite[1];
                break;
            case 2:
                m_curTap.transform.DOLocalMove(new Vector2(140.0f, -300.0f), 0.0f);
                m_curIcon.sprite = m_curIcon_sprite[2];
                break;
        }
    }

    public void Stage_ChangeColor(int stage)
    {
        Color32 SetColor;
        SetColor = new Color32();
        // Both cases use alpha 0, so every slot starts transparent. Any other stage keeps the
        // default Color32, which is transparent black.
        switch (stage)
        {
            case 0:
                SetColor = new Color32(255, 255, 255, 0);
                break;
            case 1:
                SetColor = new Color32(0, 0, 0, 0);
                break;
        }

        for (int i = 0; i < m_TapSkillList.Count; i++)
        {
            m_TapSkillList_OnOff[i].GetComponent<Image>().DOColor(SetColor, 0);
        }

        
        // Only the selected skill's image fades up to full opacity, over one second.
        m_TapSkillList_OnOff[m_type].GetComponent<Image>().DOFade(1,1);
        
    }
}
