/*
 * Shows a blinking low-HP warning and repeats a warning sound while it is visible. Both overlay
 * images fade in and out forever, the first every 0.4 seconds and the second every 0.8. Each
 * frame, Update advances a timer and plays the sound once the timer passes delay_Time. HP_Warning
 * then picks an overlay from the HP bar fill. Below 0.2 it shows the first overlay with a 0.8
 * second repeat, from 0.2 up to 0.5 the second with 1.6 seconds, and from 0.5 up neither.
 */
using UnityEngine;
using DG.Tweening;

public class Daeng_Warning : MonoBehaviour
{
    public float m_Fade_Speed;
    public float delay_Time;
    private float sound_Time;

    public GameObject[] m_waring;

    private void Start()
    {
        m_waring[0].GetComponent<UnityEngine.UI.Image>().DOFade(0, 0.4f).SetLoops(-1, LoopType.Yoyo);
        m_waring[1].GetComponent<UnityEngine.UI.Image>().DOFade(0, 0.8f).SetLoops(-1, LoopType.Yoyo);
    }

    private void Update()
    {
        if (m_waring[0].activeInHierarchy || m_waring[1].activeInHierarchy)
        {
            sound_Time += Time.deltaTime;
            if (sound_Time > delay_Time)
            {
                Warning_Sound();
                sound_Time = 0;
            }            
        }

        HP_Warning();
    }

    public void HP_Warning()
    {
        if (DaengHpBar.instance.fillAmount < 0.2f)
        {
            delay_Time = 0.8f;
            m_waring[0].SetActive(true);
            m_waring[1].SetActive(false);
        }
        else if (DaengHpBar.instance.fillAmount < 0.5f && DaengHpBar.instance.fillAmount >= 0.2f)
        {
            delay_Time = 1.6f;
            m_waring[0].SetActive(false);
            m_waring[1].SetActive(true);
        }
        else if (DaengHpBar.instance.fillAmount >= 0.5f)
        {
            m_waring[0].SetActive(false);
            m_waring[1].SetActive(false);
        }
    }

    public void Warning_Sound()
    {        
        if (m_waring[0].activeInHierarchy || m_waring[1].activeInHierarchy)
        {
            MainSoundManager.instance._Effect_Char_Warning_Sound();
        }
    }
}
