using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/*  Image Alpha
 *  타이틀의 Continue 이미지가 깜빡이도록 알파값을 계속 올렸다 내립니다.
 */

public class ImageAlpha : MonoBehaviour
{
    /// <summary>
    /// Fades the Image on this object to 0.2 and back every 0.8s, forever (Yoyo loop).
    /// </summary>
    public void FadeAlpha()
    {
        GetComponent<Image>().DOFade(0.2f, 0.8f).SetLoops(-1, LoopType.Yoyo);
    }
}
