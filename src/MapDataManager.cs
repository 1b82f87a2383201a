/*
 * Builds the climbing path of stage blocks for a run and hands control to the boss arena.
 * Initialize_Map resets the path state, picks a themed stage from how many story entries are
 * unlocked, and skins the backgrounds. It then drops fifteen blocks through NextBlock and starts
 * the character's movement partway through. NextBlock takes a pooled tile, places it diagonally up
 * from the previous block's stored position, tweens it down into place, and may give it a monster
 * or item while GameManager.instance.monsterCount lasts. BossMap later places the boss map above
 * the first block and passes MapList_Boss a theme number one higher than cur_Stage.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapDataManager : MonoBehaviour
{
    /// <summary>
    /// Singleton reference set by the first Awake; other scripts reach the map data through it.
    /// </summary>
    public static MapDataManager instance;
    public List<GameObject> curMaps;

    [Header("Map Stage")]
    public Sprite[] Stage_Blocks_Grass;
    public Sprite[] Stage_Blocks_Ice;
    public Sprite[] Stage_Blocks_lava;
    public Sprite[] Stage_Blocks_Jungle;
    public Sprite[] Stage_Blocks_Sky;
    public Sprite[] Stage_Blocks_Xmas;

    [Header("BackGrounds")]
    public GameObject[] m_Backgrounds;
    /// <summary>
    /// Indexed by cur_Stage, so it needs an entry for every stage number from 0 to 5 that can be
    /// chosen.
    /// </summary>
    public Sprite[] sprite_Backgrounds;

    [Header("Boss")]
    public GameObject MapPattern_Boss;
    public GameObject curBossMap;
    public int m_BossCount;

    public Sprite[] m_Boss_Blocks_Grass;
    public Sprite[] m_Boss_Backs_Grass;
    public Sprite[] m_Boss_Blocks_Ice;
    public Sprite[] m_Boss_Backs_Ice;
    public Sprite[] m_Boss_Blocks_Lava;
    public Sprite[] m_Boss_Backs_Lava;
    public Sprite[] m_Boss_Blocks_Jungle;
    public Sprite[] m_Boss_Backs_Jungle;
    public Sprite[] m_Boss_Blocks_Sky;
    public Sprite[] m_Boss_Backs_Sky;
    public Sprite[] m_Boss_Blocks_Xmas;
    public Sprite[] m_Boss_Backs_Xmas;


    [Header("Cur Blocks")]
    public GameObject m_Block;

    public List<GameObject> List_StageBlocks;
    public List<GameObject> List_CurBlocks;
    /// <summary>
    /// Target positions of placed blocks, appended in step with List_CurBlocks; the last entry is
    /// the anchor that each new block is offset from.
    /// </summary>
    public List<Vector2> List_BlockPos;

    public Transform m_BlockPanel;

    /// <summary>
    /// Remaining steps allowed toward each side; after Initialize_Map they always add up to 8 (see
    /// the direction choice in NextBlock).
    /// </summary>
    public int Maximum_Left;
    public int Maximum_Right;
    public int StartCount;

    private Sprite[] cur_Stage_Blocks;

    public int cur_Stage;
    /// <summary>
    /// One more than the number of unlocked story entries among indices 4 to 8, so from 1 to 6;
    /// cur_Stage is drawn below it.
    /// </summary>
    private int cur_Stage_Count;

    private void Awake()
    {
        // The first instance wins; any later one destroys its own GameObject and leaves the
        // reference unchanged.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Counts monster-eligible blocks in a row without a monster; at 5, the next eligible block is
    /// forced to be a monster.
    /// </summary>
    private int noMonster;

    public IEnumerator Initialize_Map()
    {
        List_StageBlocks = new List<GameObject>();
        List_CurBlocks = new List<GameObject>();
        List_BlockPos = new List<Vector2>();

        Maximum_Left = 4;
        Maximum_Right = 4;

        StartCount = 0;

        noMonster = 0;
        cur_Stage_Count = 1;
        
        // Checks five story entries. For example, with two of them unlocked, cur_Stage_Count is 3
        // and cur_Stage is 0, 1 or 2, since the int Range excludes its maximum.
        for (int i = 4; i < 9; i++)
        {
            if(StoryDataJson.instance.List_Storys[i].story_get_value == 1)
            {
                cur_Stage_Count++;
            }
        }

        cur_Stage = UnityEngine.Random.Range(0, cur_Stage_Count);
        // When isGetStage is set, these m_Stage values force a specific theme; any other value
        // keeps the random pick.
        if (GameManager.instance.isGetStage)
        {
            switch (UserDataScript.instance.m_Stage)
            {
                case 6:
                    cur_Stage = 1;
                    break;
                case 21:
                    cur_Stage = 2;
                    break;
                case 51:
                    cur_Stage = 3;
                    break;
                case 101:
                    cur_Stage = 4;
                    break;
                case 251:
                    cur_Stage = 5;
                    break;
            }
        }
        Sprite cur_Backs= null;

        cur_Backs = sprite_Backgrounds[cur_Stage];
        
        for (int j = 0; j < m_Backgrounds.Length; j++)
        {
            m_Backgrounds[j].GetComponent<SpriteRenderer>().sprite = cur_Backs;
        }
        // Places fifteen blocks 0.2 s apart; movement starts after the eleventh block, so the
        // character begins while the last four are still dropping in.
        for (int i = 0; i < 15; i++)
        {
            NextBlock();
            yield return new WaitForSeconds(0.2f);
            if (i == 10)
            {
                StartCoroutine(DaengDaengScript.instance.Initialize_Move());
            }
        }
    }

    public void NextBlock()
    {
        // Counts calls since Initialize_Map, including calls that place nothing.
        StartCount++;

        // A cur_Stage outside 0 to 5 leaves cur_Stage_Blocks as it was.
        switch (cur_Stage)
        {
            case 0:
                cur_Stage_Blocks = Stage_Blocks_Grass;
                break;
            case 1:
                cur_Stage_Blocks = Stage_Blocks_Ice;
                break;
            case 2:
                cur_Stage_Blocks = Stage_Blocks_lava;
                break;
            case 3:
                cur_Stage_Blocks = Stage_Blocks_Jungle;
                break;
            case 4:
                cur_Stage_Blocks = Stage_Blocks_Sky;
                break;
            case 5:
                cur_Stage_Blocks = Stage_Blocks_Xmas;
                break;
        }

        // With no monsters left to place, no block is added at all.
        if (GameManager.instance.monsterCount > 0)
        {

            GameObject tile = Pooling_Map.instance.GetPooled_Stage_Block();
            // The value -1 marks no item; the item branch below overwrites it before the tile
            // lands.
            tile.GetComponent<TileData>().m_isItem = -1;
            tile.GetComponent<SpriteRenderer>().sprite = cur_Stage_Blocks[UnityEngine.Random.Range(0, 3)];
            // Parked away from the path until the zero-length DOMove below puts it 5 units above
            // its slot.
            tile.transform.localPosition = new Vector2(-100, -100);

            Vector2 vec;
            vec = new Vector2();

            Sequence sequence = DOTween.Sequence();
            // The first block lands at (0, -3.5); like every block, it starts 5 units above its
            // target and falls for 0.7 s.
            if (List_CurBlocks.Count == 0)
            {
                vec = new Vector2(0, -3.5f);
                tile.transform.DOMove(new Vector2(vec.x, vec.y + 5f), 0);
                tile.transform.DOMoveY(vec.y, 0.7f).SetEase(Ease.Linear);
            }
            else
            {
                int randPos= 0;
                // This choice keeps Maximum_Left + Maximum_Right at 8: each step takes one from
                // one side and adds one to the other, and a side at 0 forces the opposite step. So
                // the path never drifts more than four steps, about 4.24 units, either side of x =
                // 0.
                if (Maximum_Left > 0 && Maximum_Right > 0)
                {
                    randPos = UnityEngine.Random.Range(0, 2);
                }
                else if (Maximum_Left <= 0)
                {
                    randPos = 1;
                }
                else if (Maximum_Right <= 0)
                {
                    randPos = 0;
                }
                switch (randPos)
                {
                    case 0:
                        // Each step climbs 0.544 and shifts 1.06 sideways from the previous stored
                        // target, not from where that tile currently is in its tween.
                        vec = new Vector2(List_BlockPos[List_BlockPos.Count - 1].x + 1.06f, List_BlockPos[List_BlockPos.Count - 1].y + 0.544f);

                        if (Maximum_Left > 0) { Maximum_Left--; }
                        Maximum_Right++;
                        break;
                    case 1:
                        vec = new Vector2(List_BlockPos[List_BlockPos.Count - 1].x - 1.06f, List_BlockPos[List_BlockPos.Count - 1].y + 0.544f);

                        if (Maximum_Right > 0) { Maximum_Right--; }
                        Maximum_Left++;
                        break;
                }

                tile.transform.DOMove(new Vector2(vec.x, vec.y + 5f), 0);
                // Blocks up to the fifth call since Initialize_Map never carry content.
                if (GameManager.instance.monsterCount > 0 && StartCount > 5)
                {
                    int monRand = 0;
                    // After five eligible blocks in a row without a monster, a forced roll of 0
                    // guarantees a monster and clears the streak.
                    if (noMonster < 5)
                    {
                        monRand = UnityEngine.Random.Range(0, 100);
                    }
                    else if(noMonster >= 5)
                    {
                        monRand = 0;
                        noMonster = 0;
                    }

                    // Treasure entry 10 and costume entry 12 each scale the base rate, so the
                    // total is base × (1 + treasure factor + costume factor).
                    double baseMimicRate = UserDataScript.instance.treasure_MimicRate;
                    double treasureMimicRate = baseMimicRate * Value.ValueCalculation.Calculation_Treasure_Material_11_Increase_Mimic_Rate(TreasureDataJson.instance.treasureList[10].treasure_lv);
                    double costumeMimicRate = baseMimicRate * Value.ValueCalculation.Calculation_Costume_Daeng_04_Xmas_Increase_MimicRate(CostumeDataJson.instance.Costume_01_Daeng_List[12].costume_level);
                    double totalMimicrate = baseMimicRate + treasureMimicRate + costumeMimicRate;

                    // Rolls 0-29 (30%) give a monster, 30-34 (5%) give an item, and 35-99 (65%)
                    // leave the block empty.
                    if (monRand >= 0 && monRand < 30)
                    {
                        int mimicRand = UnityEngine.Random.Range(0, 100);
                        // The rate is truncated to an int. So a rate of 6.5 gives mimics on rolls
                        // 0..5, which is 6%.
                        if (mimicRand >= 0 && mimicRand < (int)totalMimicrate)
                        {
                            // Mimic or normal is applied through OnComplete, so the monster is set
                            // up only once the tile has landed.
                            tile.transform.DOMoveY(vec.y, 0.7f).SetEase(Ease.Linear).OnComplete(tile.GetComponent<TileData>().Monster_Mimic);
                        }
                        else
                        {
                            tile.transform.DOMoveY(vec.y, 0.7f).SetEase(Ease.Linear).OnComplete(tile.GetComponent<TileData>().Monster_Normal);
                        }
                        // The monster budget is spent when the tile is scheduled, not when it
                        // lands.
                        GameManager.instance.monsterCount--;
                        noMonster = 0;
                    }
                    else if(monRand >=30 && monRand < 35)
                    {
                        noMonster++;
                        int itemRand = UnityEngine.Random.Range(0, 100);
                        
                        // Item type split: 0 for rolls 0-69 (70%), 1 for 70-89 (20%), 2 for 90-96
                        // (7%), and 3 for 97-99 (3%).
                        if(itemRand >=0 && itemRand < 70)
                        {
                            tile.GetComponent<TileData>().m_isItem = 0;
                            tile.transform.DOMoveY(vec.y, 0.7f).SetEase(Ease.Linear).OnComplete(tile.GetComponent<TileData>().ItemSetup);
                        }
                        else if (itemRand >= 70 && itemRand < 90)
                        {
                            tile.GetComponent<TileData>().m_isItem = 1;
                            tile.transform.DOMoveY(vec.y, 0.7f).SetEase(Ease.Linear).OnComplete(tile.GetComponent<TileData>().ItemSetup);
                        }
                        else if (itemRand >= 90 && itemRand < 97)
                        {
                            tile.GetComponent<TileData>().m_isItem = 2;
                            tile.transform.DOMoveY(vec.y, 0.7f).SetEase(Ease.Linear).OnComplete(tile.GetComponent<TileData>().ItemSetup);
                        }
                        else
                        {
                            tile.GetComponent<TileData>().m_isItem = 3;
                            tile.transform.DOMoveY(vec.y, 0.7f).SetEase(Ease.Linear).OnComplete(tile.GetComponent<TileData>().ItemSetup);
                        }
                        
                    }
                    else
                    {
                        tile.transform.DOMoveY(vec.y, 0.7f).SetEase(Ease.Linear);
                        noMonster++;
                    }
                }
                else
                {
                    tile.transform.DOMoveY(vec.y, 0.7f).SetEase(Ease.Linear);
                }
            }

            // The three lists stay index-aligned, because each placed block is appended to all of
            // them together.
            tile.SetActive(true);
            List_StageBlocks.Add(tile);
            List_CurBlocks.Add(tile);
            List_BlockPos.Add(vec);
        }
    }

    public IEnumerator BossMap()
    {
        curBossMap = MapPattern_Boss;

        // Needs at least one placed block; the boss map is put 5 units above the first one.
        curBossMap.transform.position = new Vector3(0, List_CurBlocks[0].transform.position.y + 5f, 0f);

        int stage = 0;
        // ShuffleMaps numbers themes from 1, so each cur_Stage from 0 to 5 maps to cur_Stage + 1.
        switch(cur_Stage)
        {
            case 0:
                stage = 1;
                break;

            case 1:
                stage = 2;
                break;

            case 2:
                stage = 3;
                break;

            case 3:
                stage = 4;
                break;

            case 4:
                stage = 5;
                break;

            case 5:
                stage = 6;
                break;
        }
        BossEncount.instance.Initialize_BossEncount();

        // BossEncount is started first; the map is shown and filled 1.5 s later.
        yield return new WaitForSeconds(1.5f);
        curBossMap.SetActive(true);
        curBossMap.GetComponent<MapList_Boss>().ShuffleMaps(stage);
    }
}
