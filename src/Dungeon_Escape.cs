/*
 * Runs the dungeon's pause and escape flow. Opening creates the escape popup on first use,
 * registers it with ExitManager and freezes game time; closing restores time and asks ExitManager
 * to close the popup. Escaping from dungeon type 0 closes the loading gate and returns to the main
 * battle scene through the loading scene. Type 1 instead stops both sides' fighting and opens the
 * reward popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class Dungeon_Escape : MonoBehaviour
{
    public static Dungeon_Escape instance;
    public GameObject prefab_Escape;
    public GameObject m_Escape;
    private float StartTime;
    private float second;
    private void Awake()
    {
        if (instance == null) instance = this;
        else if (instance != null)
        {
            Destroy(gameObject);
        }
        StartTime = Time.realtimeSinceStartup;
    }
    private void Update()
    {
        second = Time.realtimeSinceStartup - StartTime;
        StartTime = Time.realtimeSinceStartup;
    }

    public void _Open_Escape()
    {
        MainSoundManager.instance._UI_Btn_Sound();

        if (m_Escape == null)
        {
            m_Escape = Instantiate(prefab_Escape);
            m_Escape.transform.SetParent(this.gameObject.transform);
            m_Escape.transform.localScale = Vector3.one;
            m_Escape.transform.localPosition = Vector3.zero;
        }

        m_Escape.SetActive(true);
        ExitManager.instance.InsertPopup(m_Escape);
        TimePause();
    }

    private void TimePause()
    {
        Time.timeScale = 0f;
    }

    public void _Close_Escape()
    {
        Time.timeScale = 1f;
        ExitManager.instance.ClosePopup();


    }

    public void _Dungeon_Escape()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        if (DungeonManager.instance.dungeon_Type == 0)
        {
            LoadingSceneAnim.instance.LoadingGate_Close();
            // The scene change waits 0.8 s after the gate starts closing.
            StartCoroutine(Go_MainBattle());
        }
        else if(DungeonManager.instance.dungeon_Type == 1)
        {
            Dungeon_Dogs.instance.BattleStop();
            Dungeon_MonsterManager.instance.BattleStop();

            // Time is restored before the reward popup opens, since opening the escape popup froze
            // it.
            Time.timeScale = 1f;
            Dungeon_Reward.instance.Start_RewardPopup();
            m_Escape.SetActive(false);
        }
        
    }

    private System.Collections.IEnumerator Go_MainBattle()
    {
        // Time must run again before the wait: WaitForSeconds counts scaled time, so with
        // timeScale at 0 the 0.8 s delay would never end.
        Time.timeScale = 1f;
        BuffSystem.instance.SaveTime();
        yield return new WaitForSeconds(0.8f);
        LoadingManager.instance.NextScene = (int)Enum_Library.Scene_Check.SCENE_05_MAINBATTLE;
        SceneManager.LoadScene("Scene_99_Loading");
    }



}
