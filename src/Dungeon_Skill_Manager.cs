/*
 * Tracks cooldowns for four dungeon skills, one per dog slot, and fires them on request. Each
 * Skill_Cooltime entry climbs by frame time; Update marks a skill ready, and shows its icon frame,
 * once the entry reaches the cooldown from CharSkillDataJson and that slot's dog is alive.
 * Active_Skill spends a ready skill by resetting its entry to 0 and taking an effect from
 * Pooling_Effect, and Dungeon_Skill_Cooltime reads the same array to draw its fill.
 */
using UnityEngine;
using Value;
using Enum_Library;

public class Dungeon_Skill_Manager : MonoBehaviour
{

    /// <summary>
    /// The first instance is kept; duplicates destroy their GameObject.
    /// </summary>
    public static Dungeon_Skill_Manager instance;
    /// <summary>
    /// Checked by Active_Skill; while true no skill fires.
    /// </summary>
    public bool isActive = false;

    [Header("Active_01_Meteo")]
    public bool is_Active_01_Meteo = false;
    public GameObject Active_01_Meteo;

    [Header("Active_02_Moneybomb")]
    public bool is_Active_02_Moneybomb = false;
    public GameObject Active_02_Moneybomb;

    [Header("Active_03_Threat")]
    public bool is_Active_03_Threat = false;
    public GameObject Active_03_Threat;

    [Header("Active_04_Sturn")]
    public bool is_Active_04_Sturn = false;
    public GameObject Active_04_Sturn;

    /// <summary>
    /// Seconds elapsed per skill; index i matches dog i and m_Dungeon_ActiveList entry i, so all
    /// three need at least four entries.
    /// </summary>
    public float[] Skill_Cooltime = new float[4];


    void Awake(){

        if(instance == null){

            instance = this;

        } else if(instance != null){

            Destroy(this.gameObject);

        }

    }

    // Start is called before the first frame update
    void Start()
    {
        
        for (int i=0; i<Skill_Cooltime.Length; i++){
            
            // Adding the full cooldown makes every skill ready from the first frame.
            Skill_Cooltime[i] += (float)CharSkillDataJson.instance.m_Dungeon_ActiveList[i].skill_cooltime;

        }

    }
    // Update is called once per frame
    void Update()
    {

        for(int i=0; i<Skill_Cooltime.Length; i++)
        {

            // Example: with a 10 second cooldown, an entry reset to 0 reaches 10 after about ten
            // seconds of frames.
            Skill_Cooltime[i] += Time.deltaTime;

            // The alive check is per slot: with dog 2 dead, skill 2 stays not ready while the
            // others still charge.
            if(Skill_Cooltime[i] >= (float)CharSkillDataJson.instance.m_Dungeon_ActiveList[i].skill_cooltime && !Dungeon_Dogs.instance.dogs[i].GetComponent<Dungeon_Dogs_Status>().isDead){

                // Clamping to the cooldown keeps the entry from growing while ready, and the next
                // frame's increment keeps the test true, so the skill stays ready until used.
                Skill_Cooltime[i] = (float)CharSkillDataJson.instance.m_Dungeon_ActiveList[i].skill_cooltime;
                
                switch(i)
                {
                    case 0:

                        is_Active_01_Meteo = true;
                        Active_01_Meteo.GetComponent<Dungeon_Skill_Cooltime>().icon_frame.SetActive(true);
                        break;
                    case 1:
                    
                        is_Active_02_Moneybomb = true;
                        Active_02_Moneybomb.GetComponent<Dungeon_Skill_Cooltime>().icon_frame.SetActive(true);
                        break;
                    case 2:
                    
                        is_Active_03_Threat = true;
                        Active_03_Threat.GetComponent<Dungeon_Skill_Cooltime>().icon_frame.SetActive(true);       
                        break;
                    case 3:
                        
                        is_Active_04_Sturn = true;
                        Active_04_Sturn.GetComponent<Dungeon_Skill_Cooltime>().icon_frame.SetActive(true);
                        break;
                }   

            } else{
            
                // Runs on each frame a skill is not ready or its dog is dead, clearing the flag
                // and hiding the frame; a dead dog's entry keeps growing unclamped.
                switch(i)
                {
                    case 0:

                        is_Active_01_Meteo = false;         
                        Active_01_Meteo.GetComponent<Dungeon_Skill_Cooltime>().icon_frame.SetActive(false);
                        break;
                    case 1:
                    
                        is_Active_02_Moneybomb = false;
                        Active_02_Moneybomb.GetComponent<Dungeon_Skill_Cooltime>().icon_frame.SetActive(false);
                        break;
                    case 2:
                    
                        is_Active_03_Threat = false;
                        Active_03_Threat.GetComponent<Dungeon_Skill_Cooltime>().icon_frame.SetActive(false);
                        break;
                    case 3:
                        
                        is_Active_04_Sturn = false;
                        Active_04_Sturn.GetComponent<Dungeon_Skill_Cooltime>().icon_frame.SetActive(false);
                        break;
                }       
            }

        }

    }
    
    /// <summary>
    /// type picks both the skill and the dog whose death blocks it, 0 to 3; other values do
    /// nothing.
    /// </summary>
    public void Active_Skill(int type){

        switch(type){
            case 0:

                if(!isActive && is_Active_01_Meteo && !Dungeon_Dogs.instance.dogs[0].GetComponent<Dungeon_Dogs_Status>().isDead){

                    // Resetting to 0 starts the cooldown again; Update clears the ready flag once
                    // the entry is below the cooldown.
                    Skill_Cooltime[0] = 0;

                    GameObject meteo = Pooling_Effect.instance.GetPooled_Skill_Meteo();
                    meteo.SetActive(true);
                    meteo.GetComponent<Dungeon_Skill_01_Meteo>().Initialize_Meteo();

                }
                break;
            case 1:
                
                if(!isActive && is_Active_02_Moneybomb && !Dungeon_Dogs.instance.dogs[1].GetComponent<Dungeon_Dogs_Status>().isDead){
                    
                    Skill_Cooltime[1] = 0;

                    GameObject moneybomb = Pooling_Effect.instance.GetPooled_Skill_Money();
                    moneybomb.SetActive(true);
                    moneybomb.GetComponent<Dungeon_Skill_02_Moneybomb>().Initialize_Moneybomb();
                }

                break;
            case 2:

                if(!isActive && is_Active_03_Threat && !Dungeon_Dogs.instance.dogs[2].GetComponent<Dungeon_Dogs_Status>().isDead){

                    Skill_Cooltime[2] = 0;

                    GameObject threat = Pooling_Effect.instance.GetPooled_Skill_Threat();
                    threat.SetActive(true);
                    threat.GetComponent<Dungeon_Skill_03_Threat>().Initialize_Threat();

                }
                break;
            case 3:

                if(!isActive && is_Active_04_Sturn && !Dungeon_Dogs.instance.dogs[3].GetComponent<Dungeon_Dogs_Status>().isDead){

                    Skill_Cooltime[3] = 0;

                    GameObject bash = Pooling_Effect.instance.GetPooled_Skill_Bash();
                    bash.SetActive(true);
                    bash.GetComponent<Dungeon_Skill_04_Bash>().Initialize_Bash();

                }

                break;
        }

    }

}
