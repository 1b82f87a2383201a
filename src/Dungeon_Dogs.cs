/*
 * Keeps one shared roster of dog objects and drives them through a fight. Initialize_DogStatus
 * resets the living dogs and rebuilds curDogs. Battle turns on each living dog's
 * Dungeon_Dogs_Battle and sets its battle type from DungeonManager.dungeon_Type. WaveClear and
 * BattleStop end every dog's attack loop and restart its animator. The battle and skill scripts
 * reach dogs and curDogs through the static instance.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Dungeon_Dogs : MonoBehaviour
{
    public static Dungeon_Dogs instance;

    public List<GameObject> dogs;
    public List<GameObject> curDogs;
    public int reward_Count;

    [Header("Dogs Hp")]
    public GameObject m_HpBar;
    public double MaxHp;

    [Header("Monster Hp")]
    public double MonsterMaxHp;

    /// <summary>
    /// The first instance to wake becomes the shared one, and any later copy destroys its own
    /// GameObject.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);
        }
    }

    public void Initialize_DogStatus()
    {
        MaxHp = 0;
        // curDogs gets only dogs whose isDead is false, so the heal skill that loops over it skips
        // dead dogs.
        curDogs = new List<GameObject>();
        for(int i=0; i<dogs.Count; i++)
        {
            // DOKill(false) stops running tweens on the transform without completing them, so a
            // move in flight cannot pull the dog away from the start position set below.
            dogs[i].transform.DOKill(false);

            if(dogs[i].GetComponent<Dungeon_Dogs_Status>().isDead == false)
            {

                //시작 포지션으로 되돌림
                dogs[i].transform.position = new Vector2(-5.2f, 1.3f);
                dogs[i].GetComponent<Dungeon_Dogs_Status>().Initialize_Status();
                curDogs.Add(dogs[i]);
            }
           
        }
    }

    public void Battle()
    {
        m_HpBar.GetComponent<Dungeon_Dogs_Public_HpBar>().enabled = true;
        // The shared bar takes MaxHp as it stands at this moment; Initialize_DogStatus zeroes it
        // before each run.
        m_HpBar.GetComponent<Dungeon_Dogs_Public_HpBar>().MaxValue = MaxHp;
        for (int i = 0; i < dogs.Count; i++)
        {
            //죽은 애들은 건너뜀
            if (dogs[i].GetComponent<Dungeon_Dogs_Status>().isDead == false)
            {
                dogs[i].GetComponent<Dungeon_Dogs_Battle>().enabled = true;

                dogs[i].GetComponent<Dungeon_Dogs_Battle>().TargetCheck();

                // battleType is set after TargetCheck, but the first hit waits one atkDelay in
                // Update, so the type is in place before Battle_Daeng reads it. Any dungeon_Type
                // other than 0 or 1 leaves the previous value.
                if(DungeonManager.instance.dungeon_Type == 0)
                {
                   dogs[i].GetComponent<Dungeon_Dogs_Battle>().battleType = "Normal";
                }
                else if(DungeonManager.instance.dungeon_Type == 1)
                {
                    dogs[i].GetComponent<Dungeon_Dogs_Battle>().battleType = "Boss";
                }

            }
        }
    }

    public void WaveClear()
    {
        // Loops over all dogs, dead ones included, unlike Battle.
        for(int i=0;i<dogs.Count;i++)
        {
            dogs[i].GetComponent<Dungeon_Dogs_Battle>().Battle_End();
            dogs[i].GetComponent<Dungeon_Dogs_Status>().WaveClear();
            dogs[i].GetComponent<Animator>().Rebind();
        }
    }

    public void BattleStop()
    {
        for (int i = 0; i < dogs.Count; i++)
        {
            dogs[i].GetComponent<Dungeon_Dogs_Battle>().Battle_End();
            dogs[i].GetComponent<Animator>().Rebind();
        }
    }
}
