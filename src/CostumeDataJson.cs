using System.Collections.Generic;
using UnityEngine;

/*  Costume Data
 *  네 마리 강아지의 코스튬 목록을 가지고 있습니다. 한 마리에 13벌씩입니다.
 *  칸 0 ~ 8  : 일반 코스튬 (grade 1, 레벨 없음), 칸 0은 처음부터 입고 있는 기본 코스튬
 *  칸 9 ~ 12 : 능력치 코스튬 (grade 2, 최대 10레벨) 9 박스, 10 레인저, 11 전통, 12 크리스마스
 *  코스튬 번호 = 강아지(1 ~ 4) * 10000 + grade * 1000 + 그 grade 안의 순서
 *  (예: 11000 대댕이 기본, 12000 대댕이 다크 엘리멘트, 21003 비글 칸 3, 32001 프렌치 칸 10)
 *  처음 실행하면 기본 데이터로 만들어 CostumeData.json에 저장하고, 다음부터는 파일에서 불러옵니다.
 */

public class CostumeDataJson : MonoBehaviour
{
    public static CostumeDataJson instance;

    const string FileName = "CostumeData.json";

    public List<Costume> Costume_01_Daeng_List = new List<Costume>();
    public List<Costume> Costume_02_Beagle_List = new List<Costume>();
    public List<Costume> Costume_03_French_List = new List<Costume>();
    public List<Costume> Costume_04_Schnauzer_List = new List<Costume>();

    // 일반 코스튬 칸 1 ~ 8의 이름 (강아지 이름 앞에 붙습니다)
    static readonly string[] Normal_Names = { "꼬마 기사", "해적", "닌자", "마법사", "요리사", "경찰관", "우주비행사", "탐험가" };

    // 능력치 코스튬 최대 레벨 (UI_CostumeList가 10에서 막습니다)
    const int Costume_Max_Level = 10;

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
        JsonManager.Load(this, FileName, Create_CostumeData);
    }

    public void SaveJson()
    {
        JsonManager.Save(this, FileName);
    }

    void Create_CostumeData()
    {
        Costume_01_Daeng_List = Create_Dog_Costumes(1, "대댕이",
            new string[] { "다크 엘리멘트", "레인저", "하회탈", "크리스마스" },
            new string[] { "모든 캐릭터 공격력 {0} 증가", "도전 던전 공격력 {0} 증가", "도전 던전 이동 속도 {0} 증가", "미믹 출현 확률 {0} 증가" });

        Costume_02_Beagle_List = Create_Dog_Costumes(2, "비글",
            new string[] { "다크 엘리멘트", "레인저", "인면조", "크리스마스" },
            new string[] { "골드 획득량 {0} 증가", "도전 던전 체력 {0} 증가", "황금뼈 획득량 {0} 증가", "미믹 골드 획득량 {0} 증가" });

        Costume_03_French_List = Create_Dog_Costumes(3, "프렌치",
            new string[] { "다크 엘리멘트", "레인저", "호랑이", "크리스마스" },
            new string[] { "모든 캐릭터 치명타 공격력 {0} 증가", "도전 던전 몬스터 체력 {0} 감소", "레벨업 골드 {0} 감소", "몬스터 공격력 {0} 감소" });

        Costume_04_Schnauzer_List = Create_Dog_Costumes(4, "슈나우저",
            new string[] { "다크 엘리멘트", "레인저", "저승사자", "크리스마스" },
            new string[] { "모든 캐릭터 체력 {0} 증가", "도전 던전 몬스터 공격력 {0} 감소", "공격 속도 {0} 증가", "몬스터 체력 {0} 감소" });
    }

    /// <summary>
    /// One dog's 13 costumes. dog is 1 to 4. Slot 0 is the basic costume, owned and worn at level
    /// 1; the others start unowned at level 0. costume_price_02 is the price on the costume
    /// screen's buy button; costume_stat is the format string of a grade 2 costume's effect.
    /// </summary>
    List<Costume> Create_Dog_Costumes(int dog, string dogName, string[] specialNames, string[] specialStats)
    {
        List<Costume> list = new List<Costume>();

        // 기본 코스튬 (칸 0)
        list.Add(new Costume(dog * 10000 + 1000, "기본 " + dogName, dogName + "의 기본 모습입니다.", 1, 1, 1, string.Empty, 0, 0, 0, 1, 1));

        // 일반 코스튬 (칸 1 ~ 8)
        for (int n = 1; n <= 8; n++)
        {
            string name = Normal_Names[n - 1] + " " + dogName;
            double price = 100 + (n - 1) * 50;
            list.Add(new Costume(dog * 10000 + 1000 + n, name, dogName + "의 " + Normal_Names[n - 1] + " 코스튬입니다.", 1, 0, 1, string.Empty, 0, price, price, 0, 0));
        }

        // 능력치 코스튬 (칸 9 ~ 12)
        for (int n = 0; n < 4; n++)
        {
            string name = specialNames[n] + " " + dogName;
            list.Add(new Costume(dog * 10000 + 2000 + n, name, "입으면 특별한 능력이 생기는 " + specialNames[n] + " 코스튬입니다.", 2, 0, Costume_Max_Level, specialStats[n], 0, 800, 800, 0, 0));
        }

        return list;
    }
}
