/*
 * Plays a tap effect: the sprite pops to scale 0.75 and then settles at 0.5 while it fades from
 * opaque to clear over 0.3 s. Afterwards it restores full opacity and hides itself.
 */
using UnityEngine;
using DG.Tweening;

public class TouchEffectScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ActiveEffect()
    {
        
        Sequence sequence1 = DOTween.Sequence();
        // SetUpdate(true) makes the tweens ignore Time.timeScale, so the effect still plays while
        // time is scaled to zero.
        sequence1.Append(transform.DOScale(0.75f, 0.15f)).Append(transform.DOScale(0.5f, 0.15f)).SetUpdate(true);
        Sequence sequence2 = DOTween.Sequence();
        sequence2.Append(gameObject.GetComponent<SpriteRenderer>().DOFade(1f, 0f))
                    .Append(gameObject.GetComponent<SpriteRenderer>().DOFade(0f, 0.3f))
                    .OnComplete(ActiveFalse).SetUpdate(true);

    }

    void ActiveFalse()
    {
        gameObject.GetComponent<SpriteRenderer>().DOFade(1f, 0f).SetUpdate(true);
        gameObject.SetActive(false);
    }
}
