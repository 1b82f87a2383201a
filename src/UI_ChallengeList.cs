/*
 * Runs the challenge menu panel. It opens and closes the panel against GameManager's current-UI
 * slot, refreshes the two dungeon entries, counts down gold-key regeneration and spends a key to
 * enter a dungeon. Keys regenerate one per 900 seconds up to GoldKey_Max, and the start of the
 * running interval is kept as a server-time string in user_goldkey_time, saved with the user JSON.
 * When the panel opens, GetKeyTime turns the time passed since that stamp into whole keys plus a
 * remaining countdown. Update then counts keyTime down each frame while isTime is set. Entering a
 * dungeon records the chosen type and level on UserDataScript, updates counters and achievements,
 * and loads the loading scene through a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BackEnd;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Value;

public class UI_ChallengeList : MonoBehaviour
{
	/// <summary>
	/// Single live instance; a second copy destroys its own GameObject in Awake.
	/// </summary>
	public static UI_ChallengeList instance;

	[Header("UI")]
	public GameObject m_UI_Challenge;

	public Sprite[] m_UI_Icons;

	public Image m_UI_Icon;

	public GameObject m_UI_Text;

	public GameObject[] m_ChallengeLists;

	[Header("KeyTime")]
	public Text keytimeText;

	public float keyTime;

	/// <summary>
	/// Set when the panel data is loaded and cleared when the panel closes, so the countdown runs
	/// only while the panel is open.
	/// </summary>
	private bool isTime;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Update()
	{
		if (!isTime)
		{
			return;
		}
		// At or above the cap, the timer is parked at -1. Spending a key later adds 900, which
		// restarts it at 899 seconds.
		if (UserDataScript.instance.Goldkey < UserDataScript.instance.GoldKey_Max)
		{
			if (keyTime > 0f)
			{
				keyTime -= Time.deltaTime;
				// When the countdown ends, the new interval is stamped with server time before the
				// key is added, and the countdown restarts at 900.
				if (keyTime <= 0f)
				{
					BackendReturnObject serverTime = Backend.Utils.GetServerTime();
					string value = serverTime.GetReturnValuetoJSON()["utcTime"].ToString();
					DateTime dateTime = DateTime.Parse(value);
					UserDataJson.instance.userData.user_goldkey_time = dateTime.ToString();
					UserDataScript.instance.Update_Add_GoldKey(1);
					keyTime = 900f;
				}
			}
			keytimeText.text = ValueChange.ConvertKeyTimeString((int)keyTime);
		}
		else
		{
			keyTime = -1f;
			keytimeText.text = "MAX";
		}
	}

	/// <summary>
	/// Example: 2000 seconds since the stamp gives two keys (2000 to 1100 to 200), a stamp moved
	/// 200 seconds back from now, and keyTime 700. An elapsed time of 300 seconds gives no key and
	/// keyTime 600. An empty stamp counts as now, so the countdown starts at a full 900.
	/// </summary>
	public void GetKeyTime()
	{
		BackendReturnObject serverTime = Backend.Utils.GetServerTime();
		string value = serverTime.GetReturnValuetoJSON()["utcTime"].ToString();
		DateTime now = DateTime.Parse(value);
		DateTime lastKeyTime = new DateTime();
		if (UserDataJson.instance.userData.user_goldkey_time != string.Empty)
		{
			lastKeyTime = DateTime.Parse(UserDataJson.instance.userData.user_goldkey_time);
		}
		else
		{
			lastKeyTime = now;
		}
		TimeSpan timeSpan = now - lastKeyTime;
		Debug.ClearDeveloperConsole();
		Debug.Log("resultTime : " + timeSpan.TotalSeconds);
		if (timeSpan.TotalSeconds >= 900.0)
		{
			int leftSeconds = (int)timeSpan.TotalSeconds;
			int earnedKeys = 0;
			// Each pass stores the current server time less the seconds still left over, so the
			// remainder counts toward the next key on the next open.
			while (leftSeconds >= 900)
			{
				leftSeconds -= 900;
				earnedKeys++;
				BackendReturnObject serverTimeNow = Backend.Utils.GetServerTime();
				string utcNow = serverTimeNow.GetReturnValuetoJSON()["utcTime"].ToString();
				DateTime serverNow = DateTime.Parse(utcNow);
				UserDataJson.instance.userData.user_goldkey_time = serverNow.AddSeconds(-leftSeconds).ToString();
				UserDataJson.instance.SaveUserJson();
			}
			UserDataScript.instance.Update_Add_GoldKey(earnedKeys);
			// Keys added here can pass the cap, so the excess goes through Update_Over_GoldKey.
			if (UserDataScript.instance.Goldkey > UserDataScript.instance.GoldKey_Max)
			{
				UserDataScript.instance.Update_Over_GoldKey();
			}
			// The seconds left over after the last whole key count as time already spent on the
			// next one.
			keyTime = 900 - leftSeconds;
		}
		else
		{
			keyTime = 900 - (int)timeSpan.TotalSeconds;
		}
	}

	/// <summary>
	/// Takes one key. If the countdown was parked or finished while below the cap, it restarts the
	/// countdown and stamps the server time, the same step _Enter_Dungeon performs.
	/// </summary>
	public void TestKey()
	{
		UserDataScript.instance.Update_Min_GoldKey(1);
		if (UserDataScript.instance.Goldkey < UserDataScript.instance.GoldKey_Max && keyTime <= 0f)
		{
			keyTime += 900f;
			BackendReturnObject serverTime = Backend.Utils.GetServerTime();
			string value = serverTime.GetReturnValuetoJSON()["utcTime"].ToString();
			DateTime dateTime = DateTime.Parse(value);
			UserDataJson.instance.userData.user_goldkey_time = dateTime.ToString();
			UserDataJson.instance.SaveUserJson();
		}
	}

	public void Initialize_ChallengeList()
	{
		GameManager.instance.m_Menu_UI.Add(m_UI_Challenge);
	}

	public void _Open_ChallengeList()
	{
		MainSoundManager.instance._UI_Btn_Sound();
		// Users whose refresh count is zero or less get a notice instead of the panel.
		if (UserDataJson.instance.userData.user_refresh_num <= 0)
		{
			UI_Notice.instance.Open_Notice_Popup("환생 이후 가능합니다");
		}
		else
		{
			// Clicks are ignored while GameManager's UI delay is still running. The delay restarts
			// after each handled click.
			if (!(GameManager.instance.m_UI_DelayTime <= 0f))
			{
				return;
			}
			// There are three cases. With nothing open, this panel slides in. With this panel
			// open, it closes at once. With another panel open, that panel closes through
			// GameManager and this one slides in.
			if (GameManager.instance.CurUI == null)
			{
				m_UI_Icon.sprite = m_UI_Icons[1];
				m_UI_Text.SetActive(false);
				// Killing running tweens first keeps an older move and its completion callback
				// from overriding this one.
				m_UI_Challenge.transform.DOKill();
				// CurUI is set only once the 0.2-second slide finishes, in _ActiveCurUI.
				m_UI_Challenge.transform.DOLocalMoveY(-310f, 0.2f).SetEase(Ease.Linear).OnComplete(_ActiveCurUI);
				m_UI_Challenge.SetActive(true);
				Initialize_ChallengeList_Data();
			}
			else if (GameManager.instance.CurUI != null)
			{
				if (GameManager.instance.CurUI == m_UI_Challenge)
				{
					m_UI_Icon.sprite = m_UI_Icons[0];
					m_UI_Text.SetActive(true);
					m_UI_Challenge.transform.DOKill();
					// The zero-length move still completes through the tween, which then
					// deactivates the panel and stops the key timer.
					m_UI_Challenge.transform.DOLocalMoveY(-1500f, 0f).SetEase(Ease.Linear).OnComplete(_Close_ChallengeList);
					GameManager.instance.CurUI = null;
				}
				else
				{
					m_UI_Icon.sprite = m_UI_Icons[1];
					m_UI_Text.SetActive(false);
					GameManager.instance.CurUI.transform.DOKill();
					GameManager.instance.CurUI.transform.DOLocalMoveY(-1500f, 0f).OnComplete(GameManager.instance._Close_UI);
					m_UI_Challenge.transform.DOKill();
					m_UI_Challenge.transform.DOLocalMoveY(-310f, 0.2f).SetEase(Ease.Linear).OnComplete(_ActiveCurUI);
					m_UI_Challenge.SetActive(true);
					Initialize_ChallengeList_Data();
				}
			}
			GameManager.instance._UI_DelayTime();
		}
	}

	private void _Close_ChallengeList()
	{
		isTime = false;
		m_UI_Challenge.SetActive(false);
	}

	private void _ActiveCurUI()
	{
		GameManager.instance.CurUI = m_UI_Challenge;
		// Opens tutorial 5 while the last Tuto_Data_06 entry is unclaimed.
		if (TutorialDataJson.instance.Tuto_Data_06[TutorialDataJson.instance.Tuto_Data_06.Count - 1].tutorial_get == 0)
		{
			UI_Tutorial.instance.Open_Tutorial(5);
		}
	}

	private void Initialize_ChallengeList_Data()
	{
		m_ChallengeLists[0].GetComponent<UI_Challenge_Tower>().Initialize_ChallengeList_Tower();
		m_ChallengeLists[1].GetComponent<UI_Challenge_ThiefCat>().Initialize_ChallengeList_ThiefCat();
		isTime = true;
		// At the cap, GetKeyTime is skipped and Update shows MAX instead.
		if (UserDataScript.instance.Goldkey < UserDataScript.instance.GoldKey_Max)
		{
			GetKeyTime();
		}
	}

	public void _Enter_Dungeon(int type, int selectLv)
	{
		MainSoundManager.instance._UI_Btn_Sound();
		// Spending requires at least one key; otherwise a shortage notice is shown.
		if (UserDataScript.instance.Goldkey > 0)
		{
			UserDataScript.instance.Update_Min_GoldKey(1);
			UI_Popup_Quest.instance.Quest_Check("UsedChallengeKey", 1.0);
			// keyTime is -1 when parked at the cap, so adding 900 restarts the countdown at 899
			// and moves the stamp to the server time of the spend.
			if (UserDataScript.instance.Goldkey < UserDataScript.instance.GoldKey_Max && keyTime <= 0f)
			{
				keyTime += 900f;
				BackendReturnObject serverTime = Backend.Utils.GetServerTime();
				string value = serverTime.GetReturnValuetoJSON()["utcTime"].ToString();
				DateTime dateTime = DateTime.Parse(value);
				UserDataJson.instance.userData.user_goldkey_time = dateTime.ToString();
				UserDataJson.instance.SaveUserJson();
			}
			UserDataScript.instance.m_selectDungeon = type;
			UserDataScript.instance.m_Challenge_Level = selectLv;
			// Type 0 uses the tower counters and type 1 the thief-cat counters. Each shows its
			// story cut once and counts the run. Achievements are reported for the first run of
			// each and for tower level 500.
			switch (type)
			{
			case 0:
				if (StoryDataJson.instance.List_Storys[9].story_get_value == 0)
				{
					UI_Cutoon.instance.Initialze_Cutoon(9);
				}
				UserDataJson.instance.userData.user_dungeon_count_tower++;
				if (UserDataJson.instance.userData.user_dungeon_count_tower == 1)
				{
					Social.ReportProgress("ACHIEVEMENT_ID_FIRST_TOWER", 100.0, delegate
					{
					});
				}
				if (UserDataScript.instance.m_Challenge_Level == 500)
				{
					Social.ReportProgress("ACHIEVEMENT_ID_TOWER_LEVEL_500", 100.0, delegate
					{
					});
				}
				break;
			case 1:
				if (StoryDataJson.instance.List_Storys[10].story_get_value == 0)
				{
					UI_Cutoon.instance.Initialze_Cutoon(10);
				}
				UserDataJson.instance.userData.user_dungeon_count_thiefcat++;
				if (UserDataJson.instance.userData.user_dungeon_count_thiefcat == 1)
				{
					Social.ReportProgress("ACHIEVEMENT_ID_FIRST_THIEFCAT", 100.0, delegate
					{
					});
				}
				break;
			}
			UserDataJson.instance.SaveUserJson();
			// The coroutine is started by its name string, so renaming Go_Challenge breaks this
			// call.
			StartCoroutine("Go_Challenge");
		}
		else
		{
			UI_Notice.instance.Open_Notice_Popup("열쇠가 부족합니다");
		}
	}

	private IEnumerator Go_Challenge()
	{
		// NextScene is set to 1 before the gate-closing animation starts. The 0.8-second wait
		// gives that animation time to play before the scene named by the Loading preference is
		// loaded.
		yield return new WaitForSeconds(0.1f);
		LoadingManager.instance.NextScene = 1;
		LoadingSceneAnim.instance.LoadingGate_Close();
		yield return new WaitForSeconds(0.8f);
		SceneManager.LoadScene(PlayerPrefs.GetString("Loading"));
	}
}
