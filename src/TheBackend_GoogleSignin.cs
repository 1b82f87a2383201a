using BackEnd;
using BackEnd.Util;
using System;
using UnityEngine;
using Google;
using System.Threading.Tasks;

public class TheBackend_GoogleSignin : MonoBehaviour
{
    private string IdToken;
    private bool isSuccess;
    GoogleSignInConfiguration configuration;

    private BackendReturnObject bro = new BackendReturnObject();
    // The blocking sign-up's task, handled in Update on the main thread once it is done.
    private Task<GoogleSignInUser> signInTask;

    private void Start()
    {
        configuration = new GoogleSignInConfiguration
        {
            RequestEmail = true,

            // Google에서 인증받은 클라이언트와 연동시 클라이언트 아이디(필수값)
            // 발급받은 클라이언트 ID를 사용하지 않는다면 로그인이 진행되지 않습니다.
            WebClientId = "YOUR_WEB_CLIENT_ID.apps.googleusercontent.com",

            // 토큰을 사용하기 위해서 설정(선택값)
            RequestIdToken = true
        };
            UnityEngine.Debug.Log("Android");
    }

    private void Update()
    {
        if (signInTask != null && signInTask.IsCompleted)
        {
            Task<GoogleSignInUser> task = signInTask;
            signInTask = null;
            OnAuthenticationFinishedSync(task);
        }

        // The async sign-in callback only sets isSuccess and bro. The token is saved here on the
        // main thread, once, and the flag is reset so later frames do not save it again.
        if (isSuccess == true)
        {
            Backend.BMember.SaveToken(bro);

            // Backend.BMember.SaveToken
            // 이 함수는 인증에 성공했을 때 서버에서 받은 값을 기기에 저장합니다.
            // 해당 함수는 로그인에 성공했을 때, 단 한 번만 호출해주면 됩니다.

            isSuccess = false;
            // Cleared after saving so a later pass does not reuse this result.
            bro.Clear();
        }
    }
    // 구글 로그아웃
    public void GoogleSignout()
    {
        GoogleSignIn.DefaultInstance.SignOut();
    }

    //구글 게임서비스 로그인
    public void GoogleGameLogIn()
    {
        GPGSManager.instance.Login();
    }
    // 구글 게임서비스 로그아웃
    public void GoogleGameLogout()
    {
        GPGSManager.instance.Logout();
    }




    //구글 회원가입
    public void GoogleSignUp()
    {
        // configuration is built in Start, so this must run after Start. It is assigned to
        // GoogleSignIn before SignIn so the web client ID and the ID-token request apply.
        Debug.Log("-------------GoogleSignUp-------------");

        //구글에 컨팽규레이션을 웹클라이언트 설정하는 과정
        GoogleSignIn.Configuration = configuration;

        //동기 방식
        signInTask = GoogleSignIn.DefaultInstance.SignIn();
    }

    //비동기 방식 
    public void AGoogleSignUp()
    {
        Debug.Log("-------------AGoogleSignUp-------------");

        //구글에 컨팽규레이션을 웹클라이언트 설정하는 과정
        GoogleSignIn.Configuration = configuration;

        //비동기 방식
        GoogleSignIn.DefaultInstance.SignIn().ContinueWith(OnAuthenticationFinishedAsync);
    }





    /// <summary>
    /// Unlike the async version, this one reports the outcome in statusText.
    /// </summary>
    internal void OnAuthenticationFinishedSync(Task<GoogleSignInUser> task)
    {
        if (task.IsFaulted)
        {
            using (System.Collections.Generic.IEnumerator<System.Exception> enumerator =
                task.Exception.InnerExceptions.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    // Only the first inner exception is reported. Any further ones are not logged.
                    GoogleSignIn.SignInException error = (GoogleSignIn.SignInException)enumerator.Current;
                    Debug.LogError("Got Error: " + error.Status + ", " + error.Message);
                    // Needs a TheBackend_Initialize with statusText on the same GameObject.
                    GetComponent<TheBackend_Initialize>().statusText.text = "Login Error\n" + "Got Error: " + error.Status + "\n" + error.Message;
                }
                else
                {
                    Debug.LogError("Got Unexpected Exception?!?" + task.Exception);
                }
            }
        }
        else if (task.IsCanceled)
        {
            Debug.Log("Canceled");
            GetComponent<TheBackend_Initialize>().statusText.text = "Login Cancled";
        }
        else
        {
            // Kept in a field because PlusFederationToCustom and APlusFederationToCustom reuse it.
            // It stays null until a sign-in succeeds.
            IdToken = task.Result.IdToken;

            Debug.Log(Backend.BMember.AuthorizeFederation(IdToken, FederationType.Google, "유저 기타 정보").ToString());
            Debug.Log(Backend.BMember.UpdateEmail(IdToken, FederationType.Google));

            GetComponent<TheBackend_Initialize>().statusText.text = "Login Success\n" + Backend.BMember.AuthorizeFederation(IdToken, FederationType.Google, "유저 기타 정보").ToString();
            // Replaces the text set on the line above.
            GetComponent<TheBackend_Initialize>().statusText.text = "로그인 성공 !";
            GPGSManager.instance.Login();
        }
    }

    /// <summary>
    /// Logs str in pieces of at most 1000 characters, recursing on the rest. A 2500-character
    /// string logs 1000, 1000 and 500, each preceded by its remaining length (2500, 1500, 500).
    /// </summary>
    public static void longLog(string str)
    {
        int maxLogSize = 1000;
        Debug.Log("length: " + str.Length);

        if (str.Length > maxLogSize)
        {
            Debug.LogError(str.Substring(0, maxLogSize));
            longLog(str.Substring(maxLogSize));
        }
        else
        {
            Debug.LogError(str);
        }
    }

    // 이 메서드는 백엔드에서 완전히 인증된 뒤 호출해주며 예외처리까지 도와줍니다. 
    // 비동기로 진행하며, 스레드가 달라 UI에 직접 입히지 않고 Debug.Log로 출력합니다.
    internal void OnAuthenticationFinishedAsync(Task<GoogleSignInUser> task)
    {
        //만약 에러
        if (task.IsFaulted)
        {
            using (System.Collections.Generic.IEnumerator<System.Exception> enumerator =
                task.Exception.InnerExceptions.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    //부모 클래스로 들어간다
                    //Got Error: DeveloperError, 10: , Requires a non-empty serverClientId
                    GoogleSignIn.SignInException error = (GoogleSignIn.SignInException)enumerator.Current; 

                    //실패했을때 로그인 실패
                    Debug.LogError("Got Error: " + error.Status + ", " + error.Message);
                }
                else
                {
                    Debug.LogError("Got Unexpected Exception?!?" + task.Exception);
                }
            }
        }
        else if (task.IsCanceled)
        {
            Debug.Log("Canceled");
        }

        //문제가 없다면
        else
        {
            IdToken = task.Result.IdToken;

            // IdToken을 이용해 페더레이션 로그인을 수행합니다.
            Backend.BMember.AuthorizeFederation(IdToken, FederationType.Google, "유저 기타 정보", callback =>
            {
                Debug.Log(callback.ToString());
                // Only the flag and the result are set here. Update picks them up and calls
                // SaveToken.
                bro = callback;
                isSuccess = callback.IsSuccess();

                Backend.BMember.UpdateEmail(IdToken, FederationType.Google, updateEmail =>
                {
                    Debug.Log("updateEmail: " + updateEmail);
                });
            });
        }
    }

    /// <summary>
    /// 커스텀 로그인된 유저가 페더레이션 로그인으로 커스텀 로그인을 대체합니다.
    /// 대체되는 동안 Token은 초기화됩니다.
    /// 기존의 PlayerData는 유지됩니다.
    /// 예를 들어 마지막으로 로그인한 유저가 페더레이션 00의 계정 a유저라고 하여도
    /// 해당 계정으로 로그인했을 때 마지막으로 로깅한 유저 데이터는 a로 뜨지 않고
    /// 기존에 들어와있던 유저의 데이터가 표시됩니다.
    /// 또한 로깅되는 유저계정도 기존에 들어와있던 유저계정으로 표시됩니다.
    /// </summary>
    public void PlusFederationToCustom()
    {
        // 우선 앱 내에서 커스텀 로그인을 진행한 뒤 사용해주시기 바랍니다.
        // 최초 페더레이션 계정으로 로그인한다고 해서 커스텀계정이 대체 되는 것은 아닙니다.
        Debug.Log("-------------ChangeCustomToFederation-------------");
        // Uses the IdToken from the last successful Google sign-in in this component.
        Debug.Log(Backend.BMember.ChangeCustomToFederation(IdToken, FederationType.Google).ToString());
    }
    // A는 Async인 비동기 버전입니다.
    public void APlusFederationToCustom()
    {
        // 우선 앱 내에서 커스텀 로그인을 진행한 뒤 사용해주시기 바랍니다.
        // 최초 페더레이션 계정으로 로그인한다고 해서 커스텀계정이 대체 되는 것은 아닙니다.
        Debug.Log("-------------AChangeCustomToFederation-------------");
        Backend.BMember.ChangeCustomToFederation(IdToken, FederationType.Google, callback =>
        {
            Debug.Log(callback.ToString());
        });
    }
}
