/*
 * On a mouse press over this object's collider, takes a touch effect from the pool, snaps it to
 * the press point in world space on unscaled time and plays it. Update stores the real time
 * between frames in second, and release zeroes effect_Cnt.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Rendering;

public class GoldRayCast : MonoBehaviour
{
    //確認用オブジェクト
    public GameObject tapEffect;
    int effect_Cnt = 0;
    float StartTime, second;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        second = Time.realtimeSinceStartup - StartTime;
        StartTime = Time.realtimeSinceStartup;
    }

    void OnMouseDown()
    {
        Vector2 touchTapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            GameObject Effect = Pooling_Effect.instance.GetPooled_Effect_Touch();

            // A reused effect may still carry a running tween, so it is killed before the effect
            // is moved.
            Effect.transform.DOKill();
            Effect.transform.DOMove(new Vector2(touchTapPoint.x, touchTapPoint.y), 0)
              .SetUpdate(true);

            Effect.GetComponent<TouchEffectScript>().ActiveEffect();
            Effect.SetActive(true);
    }

    void OnMouseDrag()
    {

    }

    void OnMouseUp()
    {
        effect_Cnt = 0;
    }
}
