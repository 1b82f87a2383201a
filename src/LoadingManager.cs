/*
 * Keeps one object alive across scene loads to carry the next scene index, and sets app-wide
 * runtime options when it wakes.
 */
using UnityEngine;


public class LoadingManager : MonoBehaviour
{
    public static LoadingManager instance = null;

    public int NextScene;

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

        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Resets time scale so the game runs at normal speed after any earlier pause.
        Time.timeScale = 1;
    }

    private void Start()
    {

    }
}
