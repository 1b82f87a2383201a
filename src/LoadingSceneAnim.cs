/*
 * Moves two loading gate panels apart or together with DOTween tweens that ignore Time.timeScale,
 * and keeps one static instance.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingSceneAnim : MonoBehaviour
{
    public static LoadingSceneAnim instance = null;

    public GameObject LoadingGate_Top, LoadingGate_Bottom;
    public GameObject Touch_Block;

    private void Awake()
    {
        // 인스턴스화
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);
        }
    }

    private void Start()
    {

    }

    public void LoadingGate_Open()
    {
        // Sends the gates far off to local Y plus and minus 1300 to reveal the screen.
        LoadingGate_Top.transform.DOLocalMoveY(1300, 0.75f).SetUpdate(true);
        LoadingGate_Bottom.transform.DOLocalMoveY(-1300, 0.75f).SetUpdate(true);
    }

    public void LoadingGate_Close()
    {
        // Touches are blocked before the gates close to plus and minus 320 with an ease that
        // starts slowly and speeds up.
        Touch_Block.SetActive(true);
        LoadingGate_Top.transform.DOLocalMoveY(320, 0.75f).SetEase(Ease.InCirc).SetUpdate(true);
        LoadingGate_Bottom.transform.DOLocalMoveY(-320, 0.75f).SetEase(Ease.InCirc).SetUpdate(true);
    }
}
