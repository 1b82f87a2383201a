/*
 * Drives the ads reward popup. Initialization takes the dungeon reward plus 20 percent, shows it
 * as formatted text and shifts the icon to suit the text's length. Confirming grants that amount
 * through UserDataScript and returns to the main battle scene through the loading scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Dungeon_Popup_Ads_Reward : MonoBehaviour
{
    public double reward;
    public Text reward_value;
    public Image reward_icon;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Initialize_AdsReward()
    {
        // A reward of 1000 gives 1000 + 200 = 1200, rounded to a whole number before formatting.
        reward = Dungeon_Reward.instance.m_reward + Dungeon_Reward.instance.m_reward * 0.2f;
        reward_value.text = Value.ValueChange.ConvertValue(reward.ToString("F0"));

        TextLengthToIcon();

    }

    /// <summary>
    /// Icon offsets depend on string length: text containing a dot matches lengths 4 to 6, other
    /// text lengths 1 to 3, and any other length leaves the icon where it was.
    /// </summary>
    public void TextLengthToIcon()
    {
        int length = reward_value.text.Length;
        string bigNumb = reward_value.text;

        if (bigNumb.Contains("."))
        {
            switch (length)
            {
                case 4:
                    reward_icon.transform.localPosition = new Vector2(-90, 0);
                    break;
                case 5:
                    reward_icon.transform.localPosition = new Vector2(-100, 0);
                    break;
                case 6:
                    reward_icon.transform.localPosition = new Vector2(-110, 0);
                    break;
            }
        }
        else
        {
            switch (length)
            {
                case 1:
                    reward_icon.transform.localPosition = new Vector2(-50, 0);
                    break;
                case 2:
                    reward_icon.transform.localPosition = new Vector2(-70, 0);
                    break;
                case 3:
                    reward_icon.transform.localPosition = new Vector2(-80, 0);
                    break;
            }
        }
    }

    public void AdsReward_Confirm()
    {
        MainSoundManager.instance._UI_Btn_Sound();
        UserDataScript.instance.Get_Dungeon_Reward_02_ThiefCat(reward);
        LoadingSceneAnim.instance.LoadingGate_Close();
        // The reward is granted before the scene starts changing, which happens after the 0.8 s
        // wait.
        StartCoroutine(Go_MainBattle());
    }

    private System.Collections.IEnumerator Go_MainBattle()
    {
        // WaitForSeconds uses scaled time, so timeScale must be 1 first or the wait never ends;
        // the result's scale-in is stopped first, as its end would pause again.
        Dungeon_Reward.instance.m_reward_Panel.transform.DOKill();
        Time.timeScale = 1f;
        BuffSystem.instance.SaveTime();
        yield return new WaitForSeconds(0.8f);
        LoadingManager.instance.NextScene = (int)Enum_Library.Scene_Check.SCENE_05_MAINBATTLE;
        SceneManager.LoadScene("Scene_99_Loading");
    }

}
