using System.Collections.Generic;
using UnityEngine;

/*  Treasure Data
 *  보물(유물) 목록을 가지고 있습니다.
 *  gTreasureList : 루비로 올리는 보석 보물 4개 (영혼석, 환생 스테이지, 몬스터 수 감소, 열쇠 주머니)
 *  treasureList  : 황금뼈로 올리는 보물 13개 (칸 번호 = 효과 번호 - 1, 예: 칸 0 = 01 공격력 증가)
 *  처음 실행하면 모두 레벨 0으로 만들어 TreasureData.json에 저장하고, 다음부터는 파일에서 불러옵니다.
 */

public class TreasureDataJson : MonoBehaviour
{
    public static TreasureDataJson instance;

    const string FileName = "TreasureData.json";

    public List<TreasureData> gTreasureList = new List<TreasureData>();
    public List<TreasureData> treasureList = new List<TreasureData>();

    // treasure_money : UI_TreasureList.m_Icon_Images의 칸 (0 황금뼈, 1 루비)
    const int Money_Goldbone = 0;
    const int Money_Ruby = 1;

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

    public void CheckJson()
    {
        JsonManager.Load(this, FileName, Create_TreasureData);
    }

    public void SaveJson()
    {
        JsonManager.Save(this, FileName);
    }

    /// <summary>
    /// A new player's treasures, all at level 0. Prices and effects come from the
    /// Value.ValueCalculation formulas by slot; treasure_price is only the first price shown in
    /// the table.
    /// </summary>
    void Create_TreasureData()
    {
        // Gem (루비)
        gTreasureList.Add(new TreasureData(1001, "영혼 수정", "환생할 때 얻는 영혼석이 증가합니다.", 0, 100, 0, Money_Ruby, 100));
        gTreasureList.Add(new TreasureData(1002, "시간의 모래시계", "환생한 뒤 더 높은 스테이지에서 시작합니다.", 0, 50, 0, Money_Ruby, 100));
        gTreasureList.Add(new TreasureData(1003, "사냥꾼의 나침반", "스테이지를 넘기는 데 필요한 몬스터 수가 줄어듭니다.", 0, 5, 0, Money_Ruby, 300));
        gTreasureList.Add(new TreasureData(1004, "열쇠 주머니", "황금 열쇠를 더 많이 보관할 수 있습니다.", 0, 10, 0, Money_Ruby, 300));

        // Material (황금뼈)
        treasureList.Add(new TreasureData(2001, "강철 발톱", "모든 캐릭터의 공격력이 증가합니다.", 0, 999, 0, Money_Goldbone, 10));
        treasureList.Add(new TreasureData(2002, "황금 목걸이", "모든 캐릭터의 체력이 증가합니다.", 0, 999, 0, Money_Goldbone, 10));
        treasureList.Add(new TreasureData(2003, "날카로운 송곳니", "모든 캐릭터의 치명타 공격력이 증가합니다.", 0, 999, 0, Money_Goldbone, 10));
        treasureList.Add(new TreasureData(2004, "복주머니", "몬스터를 처치할 때 얻는 골드가 증가합니다.", 0, 999, 0, Money_Goldbone, 10));
        treasureList.Add(new TreasureData(2005, "번개 깃털", "모든 캐릭터의 공격 속도가 증가합니다.", 0, 100, 0, Money_Goldbone, 20));
        treasureList.Add(new TreasureData(2006, "매의 눈 안경", "모든 캐릭터의 치명타 확률이 증가합니다.", 0, 100, 0, Money_Goldbone, 20));
        treasureList.Add(new TreasureData(2007, "바람 신발", "강아지들의 이동 속도가 증가합니다.", 0, 100, 0, Money_Goldbone, 20));
        treasureList.Add(new TreasureData(2008, "튼튼한 방패", "몬스터의 공격력이 감소합니다.", 0, 100, 0, Money_Goldbone, 20));
        treasureList.Add(new TreasureData(2009, "저주 인형", "몬스터의 체력이 감소합니다.", 0, 100, 0, Money_Goldbone, 20));
        treasureList.Add(new TreasureData(2010, "할인 쿠폰", "캐릭터 레벨업에 드는 골드가 감소합니다.", 0, 100, 0, Money_Goldbone, 30));
        treasureList.Add(new TreasureData(2011, "보물 지도", "상자 미믹이 나타날 확률이 증가합니다.", 0, 100, 0, Money_Goldbone, 30));
        treasureList.Add(new TreasureData(2012, "황금 열쇠고리", "상자 미믹을 처치할 때 얻는 골드가 증가합니다.", 0, 999, 0, Money_Goldbone, 30));
        treasureList.Add(new TreasureData(2013, "황금 뼈다귀", "황금 몬스터가 나타날 확률이 증가합니다.", 0, 100, 0, Money_Goldbone, 30));
    }
}
