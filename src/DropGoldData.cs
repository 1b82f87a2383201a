/*
 * Throws a burst of pooled coin sprites onto a drop point, then after a delay credits the stored
 * gold to the player and clears itself. Drop_Gold stores the amount, animates the coins and starts
 * GetGold. GetGold lifts the coins, adds the gold, shows a gold number, then hides the coins and
 * this object.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DropGoldData : MonoBehaviour
{
    public double m_Gold;
    public int isMimic;
    public List<GameObject> golds;

    private void Start()
    {

    }

    public void Drop_Gold(double m_gold, int mimic, Vector3 dropPos)
    {
        
        m_Gold = m_gold;
        isMimic = mimic;

        int _count = 0;
        // Random.Range with ints excludes the maximum, so a normal drop uses 5 to 9 coins and a
        // mimic drop 10 to 19. Any other isMimic value spawns none, and golds needs at least 19
        // entries for the mimic case.
        switch(isMimic)
        {
            case 0:
                _count = Random.Range(5, 10);
                break;
            case 1:
                _count = Random.Range(10, 20);
                break;
        }
        for(int i = 0; i < _count; i++)
        {
            float RandomPosx = Random.Range(-0.7f, 0.7f);
            float RandomPosy = Random.Range(0f, 0.3f);
            golds[i].transform.localPosition = Vector3.zero;
            golds[i].GetComponent<Animator>().speed = 1f;
            golds[i].SetActive(true);
            golds[i].transform.DOJump(new Vector3(dropPos.x + RandomPosx, dropPos.y + RandomPosy, -0.2f), 1f, 1, 0.6f, false)
            .SetEase(Ease.Linear);
        }

        MainSoundManager.instance._Effect_Item_Gold_Drop_Sound();
        StartCoroutine("GetGold");
    }

    IEnumerator GetGold()
    {
        // The gold is only added after this 1.5 second wait; deactivating the object earlier stops
        // the coroutine and the amount is never credited.
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < golds.Count; i++)
        {
            if(golds[i].activeInHierarchy == true)
            {
                golds[i].transform.DOMoveY(golds[i].transform.position.y + Random.Range(0.5f, 1.5f), 0.5f, false);
                golds[i].GetComponent<Animator>().speed = 3f;
            }
        }

        MainSoundManager.instance._Effect_Item_Gold_Get_Sound();

        UserDataScript.instance.Update_Add_Gold(m_Gold);
        Vector2 pos = new Vector2(-220, 580);
        GameObject goldFont = Pooling_DamageFont.instance.GetPooled_GoldFont();
        goldFont.GetComponent<TapGoldFont>().Init_Font(m_Gold, pos);
        goldFont.SetActive(true);
        
        yield return new WaitForSeconds(0.5f);
        for(int i = 0; i < golds.Count; i++)
        {
            golds[i].gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }
}
