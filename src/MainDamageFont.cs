/*
 * Shows a floating damage or heal number at a world position and hides it once its animation ends.
 * Each Init method formats the value with no decimals, passes it through ValueChange.ConvertValue
 * behind a minus or plus prefix, jumps the label to a jittered position at z -1 and starts FontOn.
 * FontOn pops the scale up, then shrinks, fades and lifts the label before leaving the object
 * inactive.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Value;

public class MainDamageFont : MonoBehaviour
{
    public void Init_Font(double damage, Vector3 pos)
    {
        // F0 rounds to a whole number, so 12.6 shows as 13 before ValueChange formats it.
        var getDamageString = damage.ToString("F0");
        

        Sequence mySequence = DOTween.Sequence();
        

        // Snaps alpha to 0 then fades to 1 over 0.1 s, undoing the fade-out a previous run left
        // behind.
        mySequence.Append(this.GetComponent<Text>().DOFade(0f, 0f));
        mySequence.Append(this.GetComponent<Text>().DOFade(1f, 0.1f));

        this.GetComponent<Text>().text = "- " + ValueChange.ConvertValue(getDamageString);

        this.transform.DOMove(new Vector3(pos.x + UnityEngine.Random.Range(-0.7f, 0.7f), pos.y + UnityEngine.Random.Range(0.3f, 0.8f), -1f), 0f);
        this.StartCoroutine(FontOn());
    }

    public void Init_Font_Boss(double damage, Vector3 pos)
    {
        var getDamageString = damage.ToString("F0");


        Sequence mySequence = DOTween.Sequence();


        mySequence.Append(this.GetComponent<Text>().DOFade(0f, 0f));
        mySequence.Append(this.GetComponent<Text>().DOFade(1f, 0.1f));

        this.GetComponent<Text>().text = "- " + ValueChange.ConvertValue(getDamageString);

        // Boss hits scatter wider (±1) and higher (1.3–1.8) than normal hits (±0.7, 0.3–0.8).
        this.transform.DOMove(new Vector3(pos.x + UnityEngine.Random.Range(-1f, 1f), pos.y + UnityEngine.Random.Range(1.3f, 1.8f), -1f), 0f);
        this.StartCoroutine(FontOn());
    }

    public void Init_Heal(double heal, Vector3 pos)
    {
        var getHealString = heal.ToString("F0");

        this.GetComponent<Text>().DOFade(1f, 0f);
        this.GetComponent<Text>().text = "+ " + ValueChange.ConvertValue(getHealString);

        this.transform.DOMove(new Vector3(pos.x, pos.y, -1f), 0f);
        this.StartCoroutine(FontOn());
    }

    private IEnumerator FontOn()
    {

        this.transform.DOScale(0.6f, 0.4f).SetEase(Ease.OutElastic);
        yield return new WaitForSeconds(0.4f);
        this.transform.DOScale(0.3f, 0.6f);
        this.GetComponent<Text>().DOFade(0f, 0.6f);
        this.transform.DOMoveY(this.transform.position.y + 1, 0.6f);
        yield return new WaitForSeconds(0.6f);
        this.gameObject.SetActive(false);
    }
}
