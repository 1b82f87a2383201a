using BackEnd;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

/*  GPGS Manager
 *  구글 플레이 게임즈로 로그인한 뒤, 그 계정으로 뒤끝 서버에 로그인합니다.
 *  클라우드 불러오기(AutoLoadData)도 여기서 합니다 (저장은 CloudDataJson.SaveToCloud).
 *  타이틀 씬에서 만들어져 씬이 바뀌어도 유지됩니다.
 */

public class GPGSManager : MonoBehaviour
{
    public static GPGSManager instance;

    // 로그인한 플레이어의 닉네임과 아이디 (설정 팝업의 내 정보에 표시)
    public string gpgs_nickname = "";
    public string gpgs_id = "";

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

        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Play Games sign-in, then the server login with its id token. On success the title scene
    /// goes on with LoginFinished; on a failure the status text says why and nothing else runs.
    /// </summary>
    public void Login()
    {
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) =>
        {
            if (success == false)
            {
                Debug.Log("GPGS Login Failed");
                TitleSceneScript.instance.statusText.text = "구글 플레이 게임즈 로그인에 실패했습니다\n다시 시도해 주세요";
                return;
            }

            // 구글 토큰으로 뒤끝 서버에 로그인 (처음이면 가입)
            BackendReturnObject bro = Backend.BMember.AuthorizeFederation(PlayGamesPlatform.Instance.GetIdToken(), FederationType.Google, "GPGS");

            if (bro.IsSuccess() == false)
            {
                Debug.Log("Server Login Failed : " + bro.ToString());
                TitleSceneScript.instance.statusText.text = "서버 로그인에 실패했습니다\n잠시 후 다시 시도해 주세요";
                return;
            }

            gpgs_nickname = Social.localUser.userName;
            gpgs_id = Social.localUser.id;
            Debug.Log("GPGS Login : " + gpgs_nickname + " / " + gpgs_id);

            TitleSceneScript.instance.LoginFinished();
        });
    }

    public void Logout()
    {
        PlayGamesPlatform.Instance.SignOut();

        gpgs_nickname = "";
        gpgs_id = "";
    }

    /// <summary>
    /// Reads the saved game CloudDataJson.SaveName back into every table and saves their files; then
    /// UI_Popup_Cloud_Load.Cloud_Load_Complete runs on the next frame. With no save (or an empty one)
    /// or a failed request, UI_Popup_Cloud_Load.Failed_CloudLoad runs instead.
    /// </summary>
    public void AutoLoadData()
    {
        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(CloudDataJson.SaveName, DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpened);
    }

    void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status != SavedGameRequestStatus.Success)
        {
            Debug.Log("Cloud Load Open Failed : " + status);
            UI_Popup_Cloud_Load.instance.Failed_CloudLoad();
            return;
        }

        PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, OnSavedGameDataRead);
    }

    void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data)
    {
        SaveCloudData cloud = null;
        if (status == SavedGameRequestStatus.Success)
        {
            cloud = CloudDataJson.FromBytes(data);
        }

        if (cloud == null)
        {
            // 저장된 데이터가 없습니다
            Debug.Log("Cloud Load Failed : " + status);
            UI_Popup_Cloud_Load.instance.Failed_CloudLoad();
            return;
        }

        // 테이블에 넣고 파일로 저장합니다 (다시 시작하면 이 파일들을 읽습니다)
        CloudDataJson.instance.Load_Cloud_Data(cloud);
        Debug.Log("Cloud Load : " + CloudDataJson.SaveName);
        UI_Popup_Cloud_Load.instance.Cloud_Load_Complete();
    }
}
