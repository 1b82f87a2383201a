using System.Collections.Generic;
using UnityEngine;

/*  User Post Data
 *  이 기기의 우편함 (쿠폰, 출석, 스페셜 출석 보상)입니다. 받으면 지워지고 바로 저장됩니다.
 *  post_datetime 은 보낸 서버 시간(DateTime.ToString)입니다.
 *  처음 실행하면 빈 우편함을 UserPostData.json에 저장하고, 다음부터는 파일에서 불러옵니다.
 */

public class UserPostDataJson : MonoBehaviour
{
    public static UserPostDataJson instance;

    const string FileName = "UserPostData.json";

    // TheBackend_Post가 전체 받기 후 새 리스트로 바꿔 넣습니다.
    public List<PostData> List_User_Post = new List<PostData>();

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
        JsonManager.Load(this, FileName, Create_UserPostData);
    }

    public void Save_Json_User_Post()
    {
        JsonManager.Save(this, FileName);
    }

    void Create_UserPostData()
    {
        // 빈 우편함으로 시작합니다.
        List_User_Post = new List<PostData>();
    }
}
