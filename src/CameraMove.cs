/*
 * Moves the orthographic camera, with bStart gating both of its modes. In normal play it eases
 * toward the daengdaeng object and clamps to the level bounds; with bBoss set it eases to the boss
 * map and zooms out. zoomSize is shared between the modes, so leaving boss mode zooms back from 9
 * to 6.4 at 3 units per second, about 0.87 s. Holding Space cross-fades the two background images.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CameraMove : MonoBehaviour
{
    public static CameraMove instance;

    public GameObject daengdaeng;
    public float m_Time;
    public bool bStart;
    public bool bBoss;

    public Image[] m_Background;

    private int m_shownBackground;

    private float zoomSize = 6.4f;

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


    private void Update()
    {
        // GetKey is true on every frame the key is held, so a long press flips the pair each
        // frame, and each flip starts new 1.5 s fades.
        if(Input.GetKey(KeyCode.Space))
        {
            if(m_shownBackground == 0)
            {
                m_Background[0].DOFade(0, 1.5f);
                m_Background[1].DOFade(1, 1.5f);
                m_shownBackground = 1;
            }
            else if(m_shownBackground == 1)
            {
                m_Background[0].DOFade(1, 1.5f);
                m_Background[1].DOFade(0, 1.5f);
                m_shownBackground = 0;
            }
        }
        if (bStart && !bBoss)
        {       
            zoomSize -= Time.deltaTime * 3f;
            if(zoomSize <= 6.4f)
            {
                zoomSize = 6.4f;
            }           
            GetComponent<Camera>().orthographicSize = zoomSize;       
            // Lerp with 0.04 closes 4% of the remaining gap each frame, so the follow speed
            // depends on frame rate. z stays at -10.
            transform.position = Vector3.Lerp(new Vector3(transform.position.x, transform.position.y, -10f), new Vector3(daengdaeng.transform.position.x, daengdaeng.transform.position.y, -10f), 0.04f);
            CameraLock();    
        }
        else if (bStart && bBoss)
        {
            zoomSize += Time.deltaTime;

            if (zoomSize >= 9f)
            {
                zoomSize = 9f;
            }
            // Aims at x 0 and two units above the boss map while zooming out at 1 unit per second,
            // up to 9.
            transform.position = Vector3.Lerp(new Vector3(transform.position.x, transform.position.y, -10f), new Vector3(0, MapDataManager.instance.curBossMap.transform.position.y + 2, -10f), 0.04f);
            GetComponent<Camera>().orthographicSize = zoomSize;
        }
    }

    public void ShakeCamera()
    {
        // Shakes for 0.4 s with strength 0.2, vibrato 20 and randomness 90, without snapping and
        // fading out.
        transform.DOShakePosition(0.4f, 0.2f, 20, 90, false, true);
    }

    /// <summary>
    /// Keeps the view at y 0 or above and x between -2.5 and 3.2. It is applied only in normal
    /// mode.
    /// </summary>
    private void CameraLock()
    {
        if(transform.position.y < 0)
        {
            transform.position = new Vector3(transform.position.x, 0, -10);
        }
        if(transform.position.x >= 3.2f)
        {
            transform.position = new Vector3(3.2f, transform.position.y, -10);
        }
        if (transform.position.x <= -2.5f)
        {
            transform.position = new Vector3(-2.5f, transform.position.y, -10);
        }
    }
}
