using System.Collections.Generic;
using UnityEngine;

/*  Dog Data
 *  네 마리 강아지의 레벨, 초월 레벨, 기본 능력치, 획득 여부를 가지고 있습니다.
 *  0 : 대댕이, 1 : 비글, 2 : 프렌치, 3 : 슈나우저 (m_Dogs와 같은 순서)
 *  대댕이는 처음부터 함께하고, 나머지는 스테이지 3, 6, 9에서 합류합니다.
 *  처음 실행하면 기본 데이터로 만들어 DogData.json에 저장하고, 다음부터는 파일에서 불러옵니다.
 */

public class DogDataJson : MonoBehaviour
{
    public static DogDataJson instance;

    const string FileName = "DogData.json";

    public List<DogData> dogDataList = new List<DogData>();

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
        JsonManager.Load(this, FileName, Create_DogData);
    }

    public void SaveDogJson()
    {
        JsonManager.Save(this, FileName);
    }

    /// <summary>
    /// A new player's dogs. Attack and HP come from the level formulas, so ch_atk and ch_maxhp are
    /// only base figures; ch_cri_chance is a fraction (0.05 = 5 %), ch_cri_dmg a bonus fraction and
    /// ch_atk_speed the seconds between two hits.
    /// </summary>
    void Create_DogData()
    {
        dogDataList.Add(new DogData("대댕이", "용감한 대장 강아지! 메테오로 적을 한 번에 쓸어버려요.", 1, 0, 10, 100, 0.05, 0.5, 1.5, 1));
        dogDataList.Add(new DogData("비글", "골드를 좋아하는 말썽꾸러기! 골드 폭탄으로 골드를 모아요.", 1, 0, 10, 100, 0.05, 0.5, 1.3, 0));
        dogDataList.Add(new DogData("프렌치", "무서운 표정의 프렌치 불독! 위협으로 적을 약하게 만들어요.", 1, 0, 10, 100, 0.05, 0.5, 1.4, 0));
        dogDataList.Add(new DogData("슈나우저", "수염이 멋진 할아버지 강아지! 강타로 적을 기절시켜요.", 1, 0, 10, 100, 0.05, 0.5, 1.6, 0));
    }
}
