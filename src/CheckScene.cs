/*
 * Passes the stored next-scene index to the loader and starts loading.
 */
using UnityEngine;

public class CheckScene : MonoBehaviour
{
    private void Start()
    {
        LoadingScene.instance.index = LoadingManager.instance.NextScene;
        StartCoroutine(LoadingScene.instance.LoadingTime());
    }
}
