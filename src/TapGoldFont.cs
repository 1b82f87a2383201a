using UnityEngine;
using DG;
using DG.Tweening;
using UnityEngine.UI;
using Value;

/// <summary>
/// Gold gained from a tap rises and fades over 0.8 s, then hides.
/// </summary>
public class TapGoldFont : MonoBehaviour
{
    

    public void Init_Font(double m_gold, Vector2 pos)
    {
        // Stops the earlier move and fade of this label so a reused label restarts cleanly.
        this.transform.DOKill();
        this.GetComponent<Text>().DOKill();
        this.transform.localPosition = pos;
        // Alpha is reset to 1 because the previous use faded it to zero.
        this.GetComponent<Text>().color = new Color(1, 1, 1, 1);
        this.GetComponent<Text>().DOFade(0, 0.8f).SetEase(Ease.Linear);
        this.GetComponent<Text>().text = "+ " + ValueChange.ConvertValue(m_gold.ToString("F0"));
        this.transform.DOLocalMoveY(600, 0.8f).SetEase(Ease.Linear).OnComplete(ActiveFalse);
        
    }

    void ActiveFalse()
    {
        this.gameObject.SetActive(false);
    }
}
