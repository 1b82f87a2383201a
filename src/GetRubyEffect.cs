/*
 * Plays a reward animation: a set of ruby images pops out to preset spots, drops, then arcs to a
 * target position while a "+reward" label fades out. Init_Effect must run first. It resets every
 * ruby and the label, then starts the ruby_effect coroutine, which finally deactivates this
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class GetRubyEffect : MonoBehaviour
{
    public List<GameObject> Rubys;
    public List<Vector2> pos;
    public Text Reward;

    private Vector2 targetPos;

    private void Start()
    {
        
    }

    public void Init_Effect(Vector2 target, int reward)
    {
        targetPos = target;
        for(int i = 0; i < Rubys.Count; i++)
        {
            Rubys[i].transform.DOKill();
            Rubys[i].transform.localPosition = Vector3.zero;
            Rubys[i].transform.localScale = Vector3.one;
            Rubys[i].gameObject.SetActive(false);
        }

        Reward.text = "+" + reward.ToString();
        // The label is set back to opaque red because the previous run left it at zero alpha
        // through DOFade.
        Reward.GetComponent<Text>().color = new Color32(220, 0, 0, 255);
        Reward.gameObject.SetActive(false);

        StartCoroutine("ruby_effect");
    }

    IEnumerator ruby_effect()
    {
        for(int i = 0; i < Rubys.Count; i++)
        {
            Rubys[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            Rubys[i].transform.DOScale(0.7f, 0.5f).SetEase(Ease.OutElastic);
            // pos is indexed alongside Rubys, so it needs at least as many entries; these
            // positions are local to each ruby's parent.
            Rubys[i].transform.DOLocalMove(pos[i], 0.5f);
        }
        yield return new WaitForSeconds(0.3f);
        Reward.gameObject.SetActive(true);
        Reward.DOFade(0f, 1.5f);
        for(int i = 0; i < Rubys.Count; i++)
        {
            Vector2 downPos;
            // Each ruby drops from wherever it currently is, to a random x within 50 units either
            // side and 50 units lower.
            downPos = new Vector2(Random.Range(Rubys[i].transform.localPosition.x - 50, Rubys[i].transform.localPosition.x + 50), Rubys[i].transform.localPosition.y - 50);
            Rubys[i].transform.DOLocalJump(downPos, -50, 1, 0.5f, false);
            Rubys[i].transform.DOScale(1f, 0.5f).SetEase(Ease.Linear);

            yield return new WaitForSeconds(0.15f);

            // Each ruby starts its arc to targetPos 0.15 seconds after its own drop, so the rubies
            // leave one after another.
            Rubys[i].transform.DOLocalJump(targetPos, 50, 1, 1.25f, false).SetEase(Ease.Linear);
            Rubys[i].transform.DOScale(0.3f, 1f).SetEase(Ease.Linear);
        }
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }

}
