/*
 * Keeps one instance reachable through a static field and shakes its transform through DOTween for
 * 0.4 seconds at strength 0.2.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Dungeon_Camera : MonoBehaviour
{
    public static Dungeon_Camera instance;
    private void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != null)
        {
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    public void ShakeCamera()
    {
        transform.DOShakePosition(0.4f, 0.2f, 20, 90, false, true).OnComplete(ShakeEnd);
    }

    private void ShakeEnd()
    {
        // Resets to this fixed point rather than the pre-shake position, so a completed shake ends
        // here.
        transform.localPosition = new Vector3(0, 0, -10);
    }
}
