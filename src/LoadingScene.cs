/*
 * Loads a scene chosen by index after a short delay. CheckScene sets index and starts LoadingTime,
 * which waits 1.5 seconds, raises the loading flag and launches SceneLoad. SceneLoad maps the
 * index to a scene name that Start saved in PlayerPrefs, then begins an async load with activation
 * held back. Update turns activation back on each frame until the load finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    public static LoadingScene instance = null;

    public int index;
    public AsyncOperation async;

    private bool isLoading = false;
    private int progressRounded = 0;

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

    private void Start()
    {
        PlayerPrefs.SetString("Main", "Scene_01_Main");
        PlayerPrefs.SetString("Dungeon", "Scene_02_Dungeon");
        PlayerPrefs.SetString("Loading", "Scene_99_Loading");
    }

    private void Update()
    {
        if (isLoading)
        {
            if(async.isDone == false)
            {
                async.allowSceneActivation = true;
            }
        }
    }

    public IEnumerator LoadingTime()
    {
        yield return new WaitForSeconds(1.5f);

        isLoading = true;

        StartCoroutine("SceneLoad");
    }

    IEnumerator SceneLoad()
    {
        string strLoadScene = null;

        // Only 0, 1 and 99 map to a stored scene name.
        switch (index)
        {
            case 0: strLoadScene = PlayerPrefs.GetString("Main");       break;
            case 1: strLoadScene = PlayerPrefs.GetString("Dungeon");    break;
            case 99: strLoadScene = PlayerPrefs.GetString("Loading");   break;
        }

        // The async operation is stored so Update can release activation later.
        async = SceneManager.LoadSceneAsync(strLoadScene);
        async.allowSceneActivation = false;
        yield return async;
    }
}
