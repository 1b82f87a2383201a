/*
 * Represents one map tile that can hold a monster, a mimic or an item. Monster_Normal picks a
 * random sprite and animator from the current stage's set, while Monster_Mimic uses the mimic set.
 * MonsterSetUp then takes a pooled monster, drops it onto the tile, and adds it to
 * MapMonsterManager.curMonsterList; SetMonster_Normal runs when the drop lands. ItemSetup drops a
 * pooled item of the kind in m_isItem and bobs it. ItemGet pays the matching reward and fades the
 * item out, after which ItemFalse deactivates it.
 */
using UnityEngine;
using DG.Tweening;

public class TileData : MonoBehaviour
{
    /// <summary>
    /// m_isMonster, m_isMimic and m_isTaco use 1 for set and 0 for clear. m_isItem selects item
    /// kind 0..3 in ItemSetup and ItemGet, and -1 matches no case.
    /// </summary>
    public int m_isMonster;
    public int m_isMimic;
    public int m_isItem = -1;
    public int m_isTaco;

    /// <summary>
    /// This is the item currently shown on the tile. ItemMove, ItemGet and ItemFalse all act on it.
    /// </summary>
    private GameObject curItem;

    private Sprite[] cur_Stage_Monsters;
    private RuntimeAnimatorController[] cur_Stage_Monster_Anim; 

    public void Monster_Normal() 
    {
        m_isMonster = 1; 
        m_isMimic = 0; 
        m_isItem = -1;
        m_isTaco = 0;

        int monster_number = 0;

        // cur_Stage values 0..5 map to stage sets 1..6. Any other value leaves both arrays null,
        // so the Length read below throws.
        cur_Stage_Monsters = null;
        cur_Stage_Monster_Anim = null;

        switch (MapDataManager.instance.cur_Stage)
        {
            case 0:
                cur_Stage_Monsters = MapMonsterManager.instance.Stage_1_Monsters;
                cur_Stage_Monster_Anim = MapMonsterManager.instance.Stage_1_Monsters_Anim;
                break;
            case 1:
                cur_Stage_Monsters = MapMonsterManager.instance.Stage_2_Monsters;
                cur_Stage_Monster_Anim = MapMonsterManager.instance.Stage_2_Monsters_Anim;
                break;
            case 2:
                cur_Stage_Monsters = MapMonsterManager.instance.Stage_3_Monsters;
                cur_Stage_Monster_Anim = MapMonsterManager.instance.Stage_3_Monsters_Anim;
                break;
            case 3:
                cur_Stage_Monsters = MapMonsterManager.instance.Stage_4_Monsters;
                cur_Stage_Monster_Anim = MapMonsterManager.instance.Stage_4_Monsters_Anim;
                break;
            case 4:
                cur_Stage_Monsters = MapMonsterManager.instance.Stage_5_Monsters;
                cur_Stage_Monster_Anim = MapMonsterManager.instance.Stage_5_Monsters_Anim;
                break;
            case 5:
                cur_Stage_Monsters = MapMonsterManager.instance.Stage_6_Monsters;
                cur_Stage_Monster_Anim = MapMonsterManager.instance.Stage_6_Monsters_Anim;
                break;
        }
        // Random.Range with int bounds excludes the maximum, so with 8 sprites the index falls in
        // 0..7. The animator array is indexed the same way and needs at least as many entries.
        monster_number = Random.Range(0, cur_Stage_Monsters.Length);                                        // 出現するモンスターの抽選

        // Indices 3, 4 and 5 mark the tile with m_isTaco.
        if (monster_number == 3 || monster_number == 4 || monster_number == 5)
        {
            m_isTaco = 1;
        }

        MonsterSetUp(monster_number);
    }

    public void Monster_Mimic()
    {
        m_isMonster = 1;
        m_isMimic = 1;
        m_isItem = -1;
        m_isTaco = 0;

        cur_Stage_Monsters = null;
        cur_Stage_Monster_Anim = null;

        cur_Stage_Monsters = MapMonsterManager.instance.m_Mimic;
        cur_Stage_Monster_Anim = MapMonsterManager.instance.m_Mimic_Anim;

        // A mimic always uses the first entry of the mimic arrays.
        int monster_number = 0;                                                      // タイルのモンスターを生成

        MonsterSetUp(monster_number);
    }

    private void MonsterSetUp(int selectMonster) 
    {
        GameObject monster_SetPos = Pooling_Monster.instance.GetPooled_Monster();

        monster_SetPos.SetActive(true);

        // m_index records which sprite index was chosen for this monster.
        monster_SetPos.GetComponent<MonsterStatus>().m_index = selectMonster;
        monster_SetPos.GetComponent<SpriteRenderer>().sprite = cur_Stage_Monsters[selectMonster];
        monster_SetPos.GetComponent<Animator>().runtimeAnimatorController = cur_Stage_Monster_Anim[selectMonster];



        // m_dir is 0 when the dog is to the right and 1 when it is to the left. If both x
        // positions are equal, flipX and m_dir keep the pooled object's previous values.
        if (DaengDaengScript.instance.m_DaengDaeng.transform.position.x > this.transform.position.x)
        {
            monster_SetPos.GetComponent<SpriteRenderer>().flipX = false;
            monster_SetPos.GetComponent<MonsterStatus>().m_dir = 0;
        }
        else if (DaengDaengScript.instance.m_DaengDaeng.transform.position.x < this.transform.position.x)
        {
            monster_SetPos.GetComponent<SpriteRenderer>().flipX = true;
            monster_SetPos.GetComponent<MonsterStatus>().m_dir = 1;
        }

        // The monster spawns 5.85 above the tile and drops to 0.85 above it in 0.3 s. Mimics also
        // get SetMonster_Normal on landing, which records curPos and the stats.
        monster_SetPos.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 5.85f, 0);
        monster_SetPos.transform.DOMoveY(this.transform.position.y + 0.85f, 0.3f).OnComplete(monster_SetPos.GetComponent<MonsterStatus>().SetMonster_Normal);
        // This zero-duration tween sets local z to 0.
        monster_SetPos.transform.DOLocalMoveZ(-0, 0);
        
        // curBlock links the monster back to this tile.
        monster_SetPos.GetComponent<MonsterStatus>().curBlock = this.gameObject;

        // MonsterHpBar reads its HP from index 0 of this list.
        MapMonsterManager.instance.curMonsterList.Add(monster_SetPos);
    }

    /// <summary>
    /// Each case takes a pooled item of the matching kind, forces it opaque, and drops it from 5.85
    /// to 1.3 above the tile. ItemMove starts the bob when it lands. An m_isItem outside 0..3
    /// leaves curItem null.
    /// </summary>
    public void ItemSetup() 
    {
        curItem = null;

        switch (m_isItem) 
        {
            case 0:
                GameObject block_Gold = Pooling_Item.instance.GetPooled_Item_Block_Gold();
                block_Gold.SetActive(true);

                // This zero-duration fade sets full opacity at once, so an item last faded out by
                // ItemGet shows again.
                block_Gold.GetComponent<SpriteRenderer>().DOFade(1f, 0f);
                
                block_Gold.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 5.85f, 0);
                block_Gold.transform.DOMoveY(this.transform.position.y + 1.3f, 0.3f).OnComplete(ItemMove);
                block_Gold.transform.DOLocalMoveZ(-0, 0);

                curItem = block_Gold;
                break;

            case 1:
                GameObject block_Soulstone = Pooling_Item.instance.GetPooled_Item_Block_Soulstone();
                block_Soulstone.SetActive(true);

                block_Soulstone.GetComponent<SpriteRenderer>().DOFade(1f, 0f);

                block_Soulstone.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 5.85f, 0);
                block_Soulstone.transform.DOMoveY(this.transform.position.y + 1.3f, 0.3f).OnComplete(ItemMove);
                block_Soulstone.transform.DOLocalMoveZ(-0, 0);

                curItem = block_Soulstone;
                break;

            case 2:
                GameObject block_Ruby = Pooling_Item.instance.GetPooled_Item_Block_Ruby();
                block_Ruby.SetActive(true);

                block_Ruby.GetComponent<SpriteRenderer>().DOFade(1f, 0f);
                
                block_Ruby.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 5.85f, 0);
                block_Ruby.transform.DOMoveY(this.transform.position.y + 1.3f, 0.3f).OnComplete(ItemMove);
                block_Ruby.transform.DOLocalMoveZ(-0, 0);

                curItem = block_Ruby;
                break;

            case 3:
                GameObject block_GoldBone = Pooling_Item.instance.GetPooled_Item_Block_Goldbone();
                block_GoldBone.SetActive(true);

                block_GoldBone.GetComponent<SpriteRenderer>().DOFade(1f, 0f);

                block_GoldBone.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 5.85f, 0);
                block_GoldBone.transform.DOMoveY(this.transform.position.y + 1.3f, 0.3f).OnComplete(ItemMove);
                block_GoldBone.transform.DOLocalMoveZ(-0, 0);

                curItem = block_GoldBone;
                break;

        }
    }

    private void ItemMove() 
    {
         // The item bobs between 1.3 and 1.5 above the tile indefinitely, using -1 loops with
         // yoyo. It stops only when ItemGet or ItemFalse kills its tweens.
         curItem.transform.DOMoveY(this.transform.position.y + 1.5f, 0.4f).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// Expects ItemSetup to have run, since it reads curItem right away. The fade-out ends in
    /// ItemFalse, and m_isItem chooses the reward.
    /// </summary>
    public void ItemGet() 
    {
        MainSoundManager.instance._Effect_Item_Gold_Get_Sound();
        curItem.transform.DOKill(false);
        curItem.GetComponent<BlockItemData>().GetEffect.SetActive(true);

        curItem.GetComponent<SpriteRenderer>().DOFade(0f, 0.5f).OnComplete(ItemFalse);


        switch (m_isItem)
        {
            case 0:
                double gold = 0;
                // Gold is the stage's base gold times the gold buff.
                gold = Value.ValueCalculation.CalculationStageGold(UserDataScript.instance.m_Stage) * BuffSystem.instance.m_buffGold;

                UserDataScript.instance.Update_Add_Gold(gold);

                // Each reward font appears at y 580 at its own x: -220 for gold, 225 for soulstone
                // and 0 for ruby.
                Vector2 fontGoldPos = new Vector2(-220, 580);
                GameObject GoldFont = Pooling_DamageFont.instance.GetPooled_GoldFont();
                GoldFont.GetComponent<TapGoldFont>().Init_Font(gold, fontGoldPos);                                          //　TapGoldFontに渡す
                GoldFont.SetActive(true);
                break;

            case 1:
                double soulStone = 0;

                // Before stage 50 the reward is a flat 10 soulstones. From stage 50 on, it is 10%
                // of the stage's soulstone value.
                if (UserDataScript.instance.m_Stage < 50)
                {
                    soulStone = 10;
                }
                else 
                {
                    soulStone = Value.ValueCalculation.Calculation_SoulStone(UserDataScript.instance.m_Stage) * 0.10f;
                }
                
                UserDataScript.instance.Update_Add_Soulstone(soulStone);

                Vector2 fontSoulStonePos = new Vector2(225, 580);
                GameObject SoulStoneFont = Pooling_DamageFont.instance.GetPooled_GoldFont();
                SoulStoneFont.GetComponent<TapGoldFont>().Init_Font(soulStone, fontSoulStonePos);
                SoulStoneFont.SetActive(true);
                break;

            case 2:
                // The int Range excludes the top bound, so the reward is 5..10 rubies.
                int ruby = Random.Range(5, 11);

                UserDataScript.instance.Update_Add_Gem(ruby);

                Vector2 fontRubyPos = new Vector2(0, 580);
                GameObject RubyFont = Pooling_DamageFont.instance.GetPooled_GoldFont();
                RubyFont.GetComponent<TapGoldFont>().Init_Font(ruby, fontRubyPos);
                RubyFont.SetActive(true);
                break;

            case 3:
                double goldBone = 0;

                // An m_ThiefCat_Bset of 0 is replaced by 1 for this calculation.
                if (UserDataScript.instance.m_ThiefCat_Bset != 0)
                {
                    goldBone = Value.ValueCalculation.Calculation_Dungeon_Reward_02_Thief_Cat(UserDataScript.instance.m_ThiefCat_Bset);
                }
                else if (UserDataScript.instance.m_ThiefCat_Bset == 0) 
                {
                    goldBone = Value.ValueCalculation.Calculation_Dungeon_Reward_02_Thief_Cat(1);
                }

                // Unlike the other three kinds, gold bones show no floating font.
                UserDataScript.instance.Update_Add_Goldbone(goldBone);
                break;
        }
    }

    /// <summary>
    /// This runs when ItemGet's fade ends. It does nothing without an item, and otherwise kills the
    /// bob tween before deactivating the item.
    /// </summary>
    public void ItemFalse()
    {
        if (curItem != null)
        {
            curItem.transform.DOKill(false);
            curItem.SetActive(false);
        }
    }
}
