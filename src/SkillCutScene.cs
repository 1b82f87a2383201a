/*
 * Singleton that starts a skill cut-scene for one of four dogs and flags that dog's battle
 * component while it plays. If the cut-scene object is inactive, it is activated, given the dog
 * index, and its slide coroutine is started, and the dog's m_isCutScene is set. If a cut-scene is
 * already showing, the requesting dog's flag is cleared instead and no new cut-scene starts.
 * SkillCutSceneData clears the flags again when its slide ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkillCutScene : MonoBehaviour
{
    public static SkillCutScene instance;

    public GameObject m_CutScene;
    public Sprite[] m_CutSceneImg;

    public bool isCutScene;

    void Awake()
    {
        //하나의 인스턴스의 사용을 위함
        if (instance == null)
        {
            // A second copy destroys its own GameObject, so instance keeps pointing at the first
            // one.
            instance = this;
        }
        else if (instance != null)
            Destroy(gameObject);
    }

    void Start()
    {
        
    }

    public void CutScene(int index)
    {
        if(m_CutScene.activeInHierarchy == false){
            m_CutScene.SetActive(true);
            m_CutScene.GetComponent<SkillCutSceneData>().m_dogIndex = index;
            StartCoroutine(m_CutScene.GetComponent<SkillCutSceneData>().CutScene());
     
            // Each index maps to a different battle component type, so indexes 0 to 3 must follow
            // the order of m_Dogs. Any other index sets no dog flag but still starts the
            // cut-scene.
            switch(index){
                case 0:
                    DaengDaengScript.instance.m_Dogs[index].GetComponent<Daeng_Battle>().m_isCutScene = true;
                    break;
                case 1:
                    DaengDaengScript.instance.m_Dogs[index].GetComponent<Beagle_Battle>().m_isCutScene = true;
                    break;
                case 2:
                    DaengDaengScript.instance.m_Dogs[index].GetComponent<French_Battle>().m_isCutScene = true;
                    break;
                case 3:
                    DaengDaengScript.instance.m_Dogs[index].GetComponent<Schnauzer_Battle>().m_isCutScene = true;
                    break;
            }
        }
        else if(m_CutScene.activeInHierarchy == true){
            switch(index){
                case 0:
                    DaengDaengScript.instance.m_Dogs[index].GetComponent<Daeng_Battle>().m_isCutScene = false;
                    break;
                case 1:
                    DaengDaengScript.instance.m_Dogs[index].GetComponent<Beagle_Battle>().m_isCutScene = false;
                    break;
                case 2:
                    DaengDaengScript.instance.m_Dogs[index].GetComponent<French_Battle>().m_isCutScene = false;
                    break;
                case 3:
                    DaengDaengScript.instance.m_Dogs[index].GetComponent<Schnauzer_Battle>().m_isCutScene = false;
                    break;
            }
        }

        // This is set on both paths, including the one that starts no new cut-scene.
        isCutScene = true;
    }

    
}
