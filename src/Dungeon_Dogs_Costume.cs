/*
 * Gives a dog the look of its equipped costume. Initialize_Costume reads the dog's m_index from
 * Dungeon_Dogs_Status and walks that dog's costume list in CostumeDataJson. For each entry whose
 * costume_equip is 1, it sets the sprite and the animator controller found at the same index in
 * Costume_Sprites and Costume_Anim.
 */
using UnityEngine;

public class Dungeon_Dogs_Costume : MonoBehaviour
{
    /// <summary>
    /// Taken from Dungeon_Dogs_Status on each Initialize_Costume call.
    /// </summary>
    int dog_index;
    /// <summary>
    /// Indexed by position in the costume list, so both arrays must follow the same order as the
    /// dog's list and be at least as long.
    /// </summary>
    public Sprite[] Costume_Sprites;
    public RuntimeAnimatorController[] Costume_Anim;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Initialize_Costume()
    {
        dog_index = gameObject.GetComponent<Dungeon_Dogs_Status>().m_index;
        Debug.Log(dog_index);
        // Indices other than 0 to 3 change nothing.
        switch(dog_index)
        {
            case 0:
                // If several entries are marked equipped, the last one wins; if none is, the
                // sprite and controller are left as they were.
                for(int i=0;i<CostumeDataJson.instance.Costume_01_Daeng_List.Count;i++)
                {
                    if(CostumeDataJson.instance.Costume_01_Daeng_List[i].costume_equip == 1)
                    {
                        Debug.Log(i);
                        GetComponent<SpriteRenderer>().sprite = Costume_Sprites[i];
                        GetComponent<Animator>().runtimeAnimatorController = Costume_Anim[i];
                    }
                }
                break;
            case 1:
                for (int i = 0; i < CostumeDataJson.instance.Costume_02_Beagle_List.Count; i++)
                {
                    if (CostumeDataJson.instance.Costume_02_Beagle_List[i].costume_equip == 1)
                    {
                        GetComponent<SpriteRenderer>().sprite = Costume_Sprites[i];
                        GetComponent<Animator>().runtimeAnimatorController = Costume_Anim[i];
                    }
                }
                break;
            case 2:
                for (int i = 0; i < CostumeDataJson.instance.Costume_03_French_List.Count; i++)
                {
                    if (CostumeDataJson.instance.Costume_03_French_List[i].costume_equip == 1)
                    {
                        GetComponent<SpriteRenderer>().sprite = Costume_Sprites[i];
                        GetComponent<Animator>().runtimeAnimatorController = Costume_Anim[i];
                    }
                }
                break;
            case 3:
                for (int i = 0; i < CostumeDataJson.instance.Costume_04_Schnauzer_List.Count; i++)
                {
                    if (CostumeDataJson.instance.Costume_04_Schnauzer_List[i].costume_equip == 1)
                    {
                        GetComponent<SpriteRenderer>().sprite = Costume_Sprites[i];
                        GetComponent<Animator>().runtimeAnimatorController = Costume_Anim[i];
                    }
                }
                break;
        }
    }
}
