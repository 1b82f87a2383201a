/*
 * Plays a three-meteor strike at a target point. Initialize_Meteo places the three meteors at
 * fixed offsets above the target, tilted 15 degrees, with the stone sprite and their animators
 * off, and then starts the drops. Each meteor falls with a linear tween; on arrival it straightens
 * and restarts its animator. Drops are staggered with Invoke, all divided by the buff speed. The
 * last impact shakes the camera and, after a delay, resets positions, hides the effect and clears
 * isActive, which blocks a new cast until then.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkillEffects_Meteo : MonoBehaviour
{
    public GameObject skill_Meteo;
    public GameObject[] m_Meteo;
    public Sprite m_Meteo_Stone;
    public bool isActive;
    private Vector2 targetPos;
    /// <summary>
    /// Divisor for every tween duration and Invoke delay, read from the buff system on each cast; a
    /// speed of 2 turns each 0.5 s fall into 0.25 s.
    /// </summary>
    private int speed;

    public void Initialize_Meteo(Vector2 pos)
    {
        targetPos = pos;
        speed = BuffSystem.instance.m_buffSpeed;
        // The sound plays even when the cast is ignored because one is already running.
        MainSoundManager.instance._Effect_Char_Skill_Daeng_Sound();
        if(isActive == false){
            skill_Meteo.transform.localScale = Vector3.one;
            isActive = true;

            // First

            m_Meteo[0].transform.DOLocalMove(new Vector2(targetPos.x + 450.0f, targetPos.y + 925.0f), 0f);
            m_Meteo[0].transform.DORotate(new Vector3(0f,0f,15f),0f,RotateMode.Fast);
            // The three meteors get different scales: 20, 40 and 30.
            m_Meteo[0].transform.localScale = new Vector3(20.0f, 20.0f, 1.0f);
            m_Meteo[0].GetComponent<SpriteRenderer>().sprite = m_Meteo_Stone;
            m_Meteo[0].GetComponent<Animator>().enabled = false;
            m_Meteo[0].SetActive(true);
            

            // Second
            m_Meteo[1].transform.DOLocalMove(new Vector2(targetPos.x + 525.0f, targetPos.y + 910.0f), 0f); 
            m_Meteo[1].transform.DORotate(new Vector3(0f,0f,15f),0f,RotateMode.Fast);
            m_Meteo[1].transform.localScale = new Vector3(40.0f, 40.0f, 1.0f);
            m_Meteo[1].GetComponent<SpriteRenderer>().sprite = m_Meteo_Stone;
            m_Meteo[1].GetComponent<Animator>().enabled = false;
            m_Meteo[1].SetActive(true);
            
            //Third
            m_Meteo[2].transform.DOLocalMove(new Vector2(targetPos.x + 545.0f, targetPos.y + 780.0f), 0f); 
            m_Meteo[2].transform.DORotate(new Vector3(0f,0f,15f),0f,RotateMode.Fast);
            m_Meteo[2].transform.localScale = new Vector3(30.0f, 30.0f, 1.0f);
            m_Meteo[2].GetComponent<SpriteRenderer>().sprite = m_Meteo_Stone;
            m_Meteo[2].GetComponent<Animator>().enabled = false;
            m_Meteo[2].SetActive(true);
            
            Skill_Meteo();
        }
    }

    /// <summary>
    /// The falls use world-space DOMove to points at most 0.2 to the side of targetPos and 0.5 to
    /// 0.75 above it, while the start positions above were set in local space.
    /// </summary>
    void Skill_Meteo()
    {
        // First
        m_Meteo[0].transform.DOMove(new Vector2(targetPos.x - 0.2f, targetPos.y + 0.75f), 0.5f / speed).SetEase(Ease.Linear).OnComplete(Meteo_Expolsion_01);

        // With speed 1, meteors 0, 2 and 1 start falling at 0, 0.15 and 0.45 s and land at 0.5,
        // 0.65 and 0.95 s.
        Invoke("Meteo_Drop_01", 0.15f/speed);
    }

    void Meteo_Drop_01()
    {
        //Third
        m_Meteo[2].transform.DOMove(new Vector2(targetPos.x+0.2f, targetPos.y + 0.5f), 0.5f / speed).SetEase(Ease.Linear).OnComplete(Meteo_Expolsion_02); 

        Invoke("Meteo_Drop_02", 0.3f/speed);
    }

    void Meteo_Drop_02()
    {
        //Second
        m_Meteo[1].transform.DOMove(new Vector2(targetPos.x, targetPos.y + 0.75f), 0.5f /speed).SetEase(Ease.Linear).OnComplete(Meteo_Expolsion_03);
    }

    void Meteo_Expolsion_01()
    {
        m_Meteo[0].transform.DORotate(new Vector3(0f,0f,0f),0f,RotateMode.Fast);
        m_Meteo[0].GetComponent<Animator>().enabled = true;
        m_Meteo[0].GetComponent<Animator>().Rebind();
    }

    void Meteo_Expolsion_02()
    {
        m_Meteo[2].transform.DORotate(new Vector3(0f,0f,0f),0f,RotateMode.Fast);
        m_Meteo[2].GetComponent<Animator>().enabled = true;
        m_Meteo[2].GetComponent<Animator>().Rebind();
    }

    void Meteo_Expolsion_03()
    {
        // The camera shakes only on the last landing, which is the largest meteor.
        CameraMove.instance.ShakeCamera();
        m_Meteo[1].transform.DORotate(new Vector3(0f,0f,0f),0f,RotateMode.Fast);
        m_Meteo[1].GetComponent<Animator>().enabled = true;
        m_Meteo[1].GetComponent<Animator>().Rebind();
        Invoke("ActiveFalse", 0.5f /speed);
    }

    void ActiveFalse()
    {
        // isActive is cleared 0.5/speed s after the last impact; only then does Initialize_Meteo
        // accept a new cast.
        isActive = false;
        m_Meteo[0].transform.DOLocalMove(new Vector2(650f, 850.0f), 0f);
        m_Meteo[1].transform.DOLocalMove(new Vector2(1000f, 850.0f), 0f);
        m_Meteo[2].transform.DOLocalMove(new Vector2(1100f, 500.0f), 0f);
        skill_Meteo.SetActive(false);      
    }
}
