/*
 * Sets up the boss arena for one stage theme and then starts the boss fight. ShuffleMaps receives
 * a theme from 1 to 6, skins normal blocks, position blocks and two backdrop objects with that
 * theme's sprites, and shuffles m_Blocks. BlockActive then reveals the blocks one by one in
 * shuffled order, hands the boss and moveBlock to MapMonsterManager and DaengDaengScript, and
 * starts the encounter. Initialize_Map hides everything again and turns the arena off.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapList_Boss : MonoBehaviour
{
    public List<GameObject> maps;


    public GameObject m_Boss;
    public List<GameObject> moveBlock;
    public List<GameObject> endBlock;

    public GameObject Active_Object;
    public GameObject Active_Object_2;
    public GameObject boss_Portal;

    [Header("Boss Block Data")]
    public List<GameObject> m_Blocks;
    public List<GameObject> m_normalBlock;
    public List<GameObject> m_posBlock;

    /// <summary>
    /// Filled by ShuffleMaps from MapDataManager's stage block arrays and boss backdrop arrays.
    /// </summary>
    private Sprite[] stageBlocks;
    private Sprite[] stageBacks;

    public IEnumerator Initialize_Map()
    {
        for (int i = 0; i < m_Blocks.Count; i++)
        {
            // A zero-duration fade sets alpha to 0 at once, so the blocks start invisible when
            // they are next shown.
            m_Blocks[i].GetComponent<SpriteRenderer>().DOFade(0, 0f);
            m_Blocks[i].SetActive(false);
        }

        Active_Object.GetComponent<SpriteRenderer>().DOFade(0, 0f);
        Active_Object_2.GetComponent<SpriteRenderer>().DOFade(0, 0f);

        m_Boss.SetActive(false);
        boss_Portal.SetActive(false);

        // The arena object itself is turned off only after a one-second wait.
        yield return new WaitForSeconds(1f);

        this.gameObject.SetActive(false);
    }

    public void ShuffleMaps(int stage)
    {
        // Any value other than 1 to 6 keeps the arrays from the previous call.
        switch(stage)
        {
            case 1:
                stageBlocks = MapDataManager.instance.Stage_Blocks_Grass;
                stageBacks = MapDataManager.instance.m_Boss_Backs_Grass;
                break;

            case 2:
                stageBlocks = MapDataManager.instance.Stage_Blocks_Ice;
                stageBacks = MapDataManager.instance.m_Boss_Backs_Ice;
                break;

            case 3:
                stageBlocks = MapDataManager.instance.Stage_Blocks_lava;
                stageBacks = MapDataManager.instance.m_Boss_Backs_Lava;
                break;

            case 4:
                stageBlocks = MapDataManager.instance.Stage_Blocks_Jungle;
                stageBacks = MapDataManager.instance.m_Boss_Backs_Jungle;
                break;

            case 5:
                stageBlocks = MapDataManager.instance.Stage_Blocks_Sky;
                stageBacks = MapDataManager.instance.m_Boss_Backs_Sky;
                break;

            case 6:
                stageBlocks = MapDataManager.instance.Stage_Blocks_Xmas;
                stageBacks = MapDataManager.instance.m_Boss_Backs_Xmas;
                break;
        }


        for (int i = 0; i < m_normalBlock.Count; i++)
        {
            // Random.Range(1, 3) returns 1 or 2, so normal blocks use sprites 1 and 2 and position
            // blocks use sprite 0.
            m_normalBlock[i].GetComponent<SpriteRenderer>().sprite = stageBlocks[Random.Range(1,3)];
        }
        for(int i=0;i<m_posBlock.Count;i++)
        {
            m_posBlock[i].GetComponent<SpriteRenderer>().sprite = stageBlocks[0];
        }

        // The backdrop arrays need at least two sprites.
        Active_Object.GetComponent<SpriteRenderer>().sprite = stageBacks[0];
        Active_Object_2.GetComponent<SpriteRenderer>().sprite = stageBacks[1];

        // Fisher–Yates shuffle: each slot i swaps with a random slot from i to the end. With 5
        // blocks, slot 0 draws from 0-4 and slot 4 only from itself. The shuffled order becomes
        // the reveal order in BlockActive.
        for (int i = 0; i < m_Blocks.Count; ++i)
        {
            var temp = m_Blocks[i];
            var randomIndex = Random.Range(i, m_Blocks.Count);
            m_Blocks[i] = m_Blocks[randomIndex];
            m_Blocks[randomIndex] = temp;
            m_Blocks[i].SetActive(false);
        }
        
        // The coroutine is started by name, so renaming BlockActive means changing this string
        // too.
        StartCoroutine("BlockActive");
    }

    private IEnumerator BlockActive()
    {
        for(int i =0;i< m_Blocks.Count;i++)
        {
            // Each tile is reset before it is shown, one every 0.1 s.
            m_Blocks[i].GetComponent<TileData_Boss>().Initialize_Tile_Boss();
            m_Blocks[i].SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }
        // The boss is handed over only after every block is shown plus 1.5 s; for example, 20
        // blocks take 2 s plus 1.5 s.
        yield return new WaitForSeconds(1.5f);
        MapMonsterManager.instance.m_Boss = m_Boss;
        DaengDaengScript.instance.bossBattleBlock = moveBlock;

        MapMonsterManager.instance.m_Boss.GetComponent<MonsterStatus>().SetMonster_Boss();
        MapMonsterManager.instance.BossEncounter();
    }
}
