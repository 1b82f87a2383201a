/*
 * Runs the slide of the skill cut-scene panel. The coroutine sets the dog's image, eases the panel
 * in to x -190, waits, and then slides it out to x -600. When that tween ends, it clears the dog's
 * cut-scene flag and the shared isCutScene flag and deactivates itself, so SkillCutScene's
 * inactive check lets the next cut-scene start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkillCutSceneData : MonoBehaviour
{
    public int m_index;
    public Vector3 m_pos;
    public int m_dogIndex;
    public Image m_CutSceneImg;

    // Start is called before the first frame update
    void Start()
    {
        m_pos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator CutScene()
    {
        m_CutSceneImg.sprite = SkillCutScene.instance.m_CutSceneImg[m_dogIndex];
        transform.DOLocalMoveX(-190.0f, 0.5f).SetEase(Ease.OutElastic);
        // The in-tween takes 0.5 s, so this 0.75 s wait leaves the panel resting for 0.25 s before
        // it moves out.
        yield return new WaitForSeconds(0.75f);
        transform.DOLocalMoveX(-600.0f, 0.5f).SetEase(Ease.Linear).OnComplete(ActiveFalse);
    }

    void ActiveFalse()
    {
        switch(m_dogIndex){
            case 0:
                DaengDaengScript.instance.m_Dogs[m_dogIndex].GetComponent<Daeng_Battle>().m_isCutScene = false;
                break;
            case 1:
                DaengDaengScript.instance.m_Dogs[m_dogIndex].GetComponent<Beagle_Battle>().m_isCutScene = false;
                break;
            case 2:
                DaengDaengScript.instance.m_Dogs[m_dogIndex].GetComponent<French_Battle>().m_isCutScene = false;
                break;
            case 3:
                DaengDaengScript.instance.m_Dogs[m_dogIndex].GetComponent<Schnauzer_Battle>().m_isCutScene = false;
                break;
        }
        SkillCutScene.instance.isCutScene = false;
        gameObject.SetActive(false);
    }
}
