using UnityEngine;
using UnityEngine.UI;
using Value;

/// <summary>
/// Shared HP bar for the whole fight; it shows the summed HP of the active monsters, or the boss
/// alone.
/// </summary>
public class Dungeon_Monster_Public_HpBar : MonoBehaviour
{
    
    [SerializeField] private float fillAmount;

    [SerializeField] private Image hpBar;

    [SerializeField] private Text hpText;

    private double lerpHp;

    // 최대 수치
    public double MaxValue { get; set; }

    // 수치 조정
    public float Value
    {
        set
        {
            
            fillAmount = Map(value, 0, (float)MaxValue, 0, 1);

        }

    }

    // Start is called before the first frame update
    void Start()
    {

    }

   // Update is called once per frame
    void Update()
    {
        
        UpdateBar();

    }

    /// <summary>
    /// Sums current HP across the monsters that matter right now; inactive monsters count as dead
    /// and are skipped.
    /// </summary>
    private float CurHp(){

        float totalCurHp = 0;

        switch(DungeonManager.instance.dungeon_Type)
        {
            case 0:

                if(!DungeonManager.instance.isBoss){ //웨이브 중일 때

                    for(int i = 0; i < Dungeon_MonsterManager.instance.m_Monsters.Count; i++) {
                        
                        if(Dungeon_MonsterManager.instance.m_Monsters[i].activeInHierarchy){
                
                            //아레나에서 몬스터 목록을 돌면서 살아있는 몬스터를 검사하여 현재HP를 추출함
                            totalCurHp += (float)Dungeon_MonsterManager.instance.m_Monsters[i].GetComponent<Dungeon_Monster_Status>().m_curHP;

                        }
                    }

                } else if(DungeonManager.instance.isBoss){ //보스 웨이브 중일 때

                    totalCurHp += (float)Dungeon_MonsterManager.instance.m_Boss.GetComponent<Dungeon_Monster_Status>().m_curHP;

                }

                break;
            // Type 1 tracks only the boss object, since each floor is a single enemy.
            case 1:

                totalCurHp += (float)Dungeon_MonsterManager.instance.m_Boss.GetComponent<Dungeon_Monster_Status>().m_curHP;
                break;

        }



        return totalCurHp;

    }

    private void UpdateBar()
    {

        //현재 체력값으로 선형보간하여 이미지가 잘려지는 모습을 보임(구현할때는 딜레이가 들어감)
        Value = CurHp();

        if (fillAmount != hpBar.fillAmount)
        {

            // Same easing as the single bar; MaxValue has to match the sum used here for the bar
            // to reach full.
            hpBar.fillAmount = Mathf.Lerp(hpBar.fillAmount, fillAmount, Time.deltaTime * 5f); 

        }

    }

    // 매핑
    private float Map(float value, float inMin, float inMax, float outMin, float outMax)
    {

        return (value - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;

    }

}
