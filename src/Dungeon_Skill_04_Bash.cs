/*
 * Plays the fourth active skill: it stuns one monster, taking dog 3's targetMonster when set and
 * otherwise a random current monster. It places its effect above and to the left of that target
 * and restarts the animation. isActive stays true until AcitveFalse clears it and hides
 * skill_Bash.
 */
using System;
using UnityEngine;

public class Dungeon_Skill_04_Bash : MonoBehaviour
{
    public GameObject skill_Bash;
    private int speed;
    GameObject target;
    void Start()
    {

    }

    public void Initialize_Bash()
    {
        Dungeon_Skill_Manager.instance.isActive = true;

        MainSoundManager.instance._Effect_Char_Skill_Schnauzer_Sound();

        speed = BuffSystem.instance.m_buffSpeed;

        if (Dungeon_Dogs.instance.dogs[3].GetComponent<Dungeon_Dogs_Battle>().targetMonster != null)
        {
            target = Dungeon_Dogs.instance.dogs[3].GetComponent<Dungeon_Dogs_Battle>().targetMonster;
        }
        else
        {
            target = Dungeon_MonsterManager.instance.m_curMonsters[UnityEngine.Random.Range(0,Dungeon_MonsterManager.instance.m_curMonsters.Count)];
        }
     

        this.transform.localScale = new Vector2(70, 70);      
        // The effect sits 0.65 left of and 1.4 above the target's world position.
        this.transform.position = new Vector2((target.transform.position.x - 0.65f), (target.transform.position.y + 1.4f));
        this.transform.GetComponent<Animator>().Rebind();

        Status_Sturn();
    }

    void Status_Sturn()
    {
        target.GetComponent<Dungeon_Monster_Status>().Status_Sturn();
    }

    public void AcitveFalse()
    {
        Dungeon_Skill_Manager.instance.isActive = false;
        skill_Bash.SetActive(false);
    }

}
