using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills one skill icon by the share of cooldown elapsed; for example, 3 s of a 10 s cooldown gives
/// a fill of 0.3.
/// </summary>
public class Dungeon_Skill_Cooltime : MonoBehaviour
{

    public int skill_index;
    public Image Icon_fill;
    public GameObject icon_frame;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        

        // skill_index also indexes the dog list, so each skill belongs to the dog at that index; a
        // dead dog shows an empty icon.
        if(!Dungeon_Dogs.instance.dogs[skill_index].GetComponent<Dungeon_Dogs_Status>().isDead){
            Icon_fill.fillAmount = Dungeon_Skill_Manager.instance.Skill_Cooltime[skill_index] 
                                   / (float)CharSkillDataJson.instance.m_Dungeon_ActiveList[skill_index].skill_cooltime;
        } else{
            Icon_fill.fillAmount = 0;
        }
    }
}
