/*
 * Scatters a quick burst of pooled coin sprites around a tap point, then hides all of them and
 * this object as soon as the jumps end.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TapGoldData : MonoBehaviour
{
    public List<GameObject> golds;

    private void Start()
    {
        
    }

    public void Initialize_Tap_Gold(Vector3 dropPos)
    {
        // Gives 7 to 14 coins, so golds needs at least 14 entries.
        int _count = Random.Range(7, 15);
        for(int i = 0; i < _count; i++)
        {
            golds[i].transform.localPosition = Vector3.zero;
            golds[i].GetComponent<Animator>().speed = 3f;
            golds[i].SetActive(true);
            float RandomPosx = Random.Range(-0.75f, 0.75f);
            float RandomPosy = Random.Range(-0.4f, 0.4f);

            golds[i].transform.DOJump(new Vector3(dropPos.x + RandomPosx, dropPos.y + RandomPosy, -0.2f), 1f, 1, 0.3f, false)
            .OnComplete(ActiveFalse);
            
        }
    }

    public void ActiveFalse()
    {
        for(int i = 0; i < golds.Count; i++)
        {
            golds[i].gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }
}
