using BackEnd;
using UnityEngine;
using UnityEngine.UI;

public class TheBackend_Initialize : MonoBehaviour
{
    public Text statusText;

    private void Start()
    {
        // 처음 초기화를 진행할 때는 Backend.Initialize함수를 사용하지만 
        // 초기화를 진행한 후에 중단되었던 곳부터 시작할 때는 BackendInitialize함수를 사용합니다.
        if (!Backend.IsInitialized)
        {
            // If already initialized, the callback is called directly, so both paths reach the
            // same code.
            Backend.Initialize(backendCallback);
        }
        else backendCallback();
    }

    private void backendCallback()
    {
        if (Backend.IsInitialized)
        {
        }
        else
        {
            return;
        }
    }
}
