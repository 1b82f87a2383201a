/*
 * Plays the third active skill: it places its effect, grows it, restarts its animation and at once
 * calls Status_Down on the targets. In a normal dungeon every active monster is affected; in a
 * raid, only the boss is, and only while it is active. isActive stays true until AcitveFalse
 * clears it and hides skill_Threat.
 */
using DG.Tweening;
using UnityEngine;

public class Dungeon_Skill_03_Threat : MonoBehaviour
{
    public GameObject skill_Threat;
    private int speed;

    void Start()
    {
    }

    public void Initialize_Threat()
    {
        MainSoundManager.instance._Effect_Char_Skill_French_Sound();

        Dungeon_Skill_Manager.instance.isActive = true;

        speed = BuffSystem.instance.m_buffSpeed;
        this.transform.localScale = new Vector2(70, 70);
        this.transform.localPosition = new Vector2(0, 250);
        this.transform.GetComponent<Animator>().Rebind();
        // Starts at scale 70 and grows to 100 over 0.2 s, a time not divided by speed.
        this.transform.DOScale(100, 0.2f);

        Status_Down();
    }

    void Status_Down()
    {
        switch(DungeonManager.instance.dungeon_Type)
        {
            case 0:
                //스텟 다운
                for (int j = 0; j < Dungeon_MonsterManager.instance.m_Monsters.Count; j++)
                {
                    if (Dungeon_MonsterManager.instance.m_Monsters[j].activeInHierarchy == true)
                    {
                        Dungeon_MonsterManager.instance.m_Monsters[j].GetComponent<Dungeon_Monster_Status>().Status_Down();
                    }

                }
                break;

            case 1:
                if(Dungeon_MonsterManager.instance.m_Boss.activeInHierarchy == true)
                {
                    Dungeon_MonsterManager.instance.m_Boss.GetComponent<Dungeon_Monster_Status>().Status_Down();
                }
                break;
        }
      
    }

    public void AcitveFalse()
    {
        Dungeon_Skill_Manager.instance.isActive = false;
        skill_Threat.SetActive(false);
    }
}
