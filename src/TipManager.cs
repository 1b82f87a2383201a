/*
 * Builds one pool from TipTextJson's tips and messages at start. It then scrolls a random entry
 * from x 800 to -800 over 30 s, and each time a scroll ends it picks a new entry and repeats
 * without end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TipManager : MonoBehaviour
{
    List<string> tips;
    public Text tipline;

    void Start()
    {
        tips = new List<string>();

        // Title Tip
        for (var i = 0; i < TipTextJson.instance.List_Tips.Count; i++)
        {
            tips.Add(TipTextJson.instance.List_Tips[i]);
        }
        // Whisper
        for (var i = 0; i < TipTextJson.instance.List_Messages.Count; i++)
        {
            tips.Add(TipTextJson.instance.List_Messages[i]);
        }

   
        Tips();
    }

    void Tips()
    {
        tipline.transform.localPosition = new Vector2(800f, 0f);
        // Random.Range with int bounds excludes the maximum, so any index from 0 to Count-1 can
        // come up, and the same entry can repeat.
        tipline.text = tips[Random.Range(0,tips.Count)];
        tipline.transform.DOLocalMoveX(-800f,30.0f).SetEase(Ease.Linear).OnComplete(Tips);
    }
}
