using System.Collections.Generic;
using UnityEngine;

/*  Post Data
 *  게임이 스스로 보내는 우편의 틀입니다. TheBackend_Post.SendPost(index)가 index가 같은 틀을 찾아
 *  서버 시간을 붙여 내 우편함(UserPostDataJson)에 넣습니다.
 *  100, 110  : 쿠폰 보상 (UI_Config_Coupon)
 *  1010 ~ 1016 : 스페셜 출석 1 ~ 7일차 (SpecialDailyDataJson과 같은 보상)
 *  (매일 출석 보상은 TheBackend_Post.SendPost_Item이 1000부터 비어 있는 번호로 직접 만듭니다)
 *  post_buff 는 초 (세 가지 3배 버프를 함께 줍니다)
 *  처음 실행하면 기본 틀로 만들어 PostData.json에 저장하고, 다음부터는 파일에서 불러옵니다.
 */

public class PostDataJson : MonoBehaviour
{
    public static PostDataJson instance;

    const string FileName = "PostData.json";

    public List<PostData> List_PostItem = new List<PostData>();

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
        JsonManager.Load(this, FileName, Create_PostData);
    }

    void Create_PostData()
    {
        // 번호, 제목, 내용, 루비, 골드, 소울스톤, 황금뼈, 열쇠, 코스튬, 버프(초)
        // 쿠폰
        List_PostItem.Add(new PostData(100, "쿠폰 보상", "쿠폰을 사용해 주셔서 감사합니다!", 300, 0, 0, 0, 0, 0, 0));
        List_PostItem.Add(new PostData(110, "쿠폰 보상", "특별 쿠폰 보상입니다!", 500, 0, 0, 0, 5, 0, 0));

        // 스페셜 출석
        List_PostItem.Add(new PostData(1010, "스페셜 출석 1일차", "3배 버프 3종 3시간", 0, 0, 0, 0, 0, 0, 10800));
        List_PostItem.Add(new PostData(1011, "스페셜 출석 2일차", "루비 100개", 100, 0, 0, 0, 0, 0, 0));
        List_PostItem.Add(new PostData(1012, "스페셜 출석 3일차", "황금뼈 50개", 0, 0, 0, 50, 0, 0, 0));
        List_PostItem.Add(new PostData(1013, "스페셜 출석 4일차", "루비 200개", 200, 0, 0, 0, 0, 0, 0));
        List_PostItem.Add(new PostData(1014, "스페셜 출석 5일차", "황금뼈 100개", 0, 0, 0, 100, 0, 0, 0));
        List_PostItem.Add(new PostData(1015, "스페셜 출석 6일차", "루비 300개", 300, 0, 0, 0, 0, 0, 0));
        List_PostItem.Add(new PostData(1016, "스페셜 출석 7일차", "루비 500개", 500, 0, 0, 0, 0, 0, 0));
    }
}
