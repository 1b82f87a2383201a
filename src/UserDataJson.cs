using UnityEngine;

/*  User Data
 *  플레이어의 재화, 스테이지, 던전 기록, 버프 시간 등(UserData)을 가지고 있습니다.
 *  처음 실행하면 새 플레이어의 기본값(new UserData())으로 만들어 UserData.json에 저장하고,
 *  다음부터는 파일에서 불러옵니다. JsonManager 오브젝트에 붙어 씬이 바뀌어도 유지됩니다.
 */

public class UserDataJson : MonoBehaviour
{
    public static UserDataJson instance;

    const string FileName = "UserData.json";

    // 불러오기 전(첫 프레임)에는 새 플레이어의 기본값을 읽습니다. (UI_TopPanel)
    public UserData userData = new UserData();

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

    /// <summary>
    /// Reads UserData.json; a first start saves and uses a new player's defaults.
    /// </summary>
    public void CheckJson()
    {
        JsonManager.Load(this, FileName, () => userData = new UserData());
    }

    public void SaveUserJson()
    {
        JsonManager.Save(this, FileName);
    }
}
