/*
 * Builds and refreshes the twenty-cell regular attendance board from DailyDataJson's item list and
 * shows the user's attendance level. Once all twenty are claimed and a later calendar date arrives
 * by server time, the level goes up and the cycle starts over. Check_ChangeDaily reads List_Daily,
 * so Initialize_Daily must run first; UI_Config_DailyCheck keeps that order.
 */
using System;
using System.Collections.Generic;
using BackEnd;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Value;

public class UI_DailyCheck : MonoBehaviour
{
	public static UI_DailyCheck instance;

	public Text daily_vip;

	[Header("Daily List")]
	public GameObject prefab_Daily;

	public Transform daily_panel;

	public List<GameObject> List_Daily;

	public Sprite[] daily_icons;

	public GameObject daily_effect;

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

	private void Start()
	{
	}

	public void Initialize_Daily()
	{
		List_Daily = new List<GameObject>();
		// Cells are labelled D-1 to D-20 and bound to the first twenty list entries in order.
		for (int i = 0; i < 20; i++)
		{
			GameObject cell = UnityEngine.Object.Instantiate(prefab_Daily);
			cell.transform.SetParent(daily_panel);
			cell.transform.localScale = Vector3.one;
			cell.SetActive(true);
			cell.GetComponent<DailyData>().daily = DailyDataJson.instance.List_DailyItem[i];
			cell.GetComponent<DailyData>().today.text = "D-" + (i + 1);
			cell.GetComponent<DailyData>().DailyCheck_Initialize();
			List_Daily.Add(cell);
		}
		daily_vip.text = "출석레벨 " + UserDataJson.instance.userData.user_vip;
	}

	public void Check_ChangeDaily()
	{
		int claimed = 0;
		bool newDay = false;
		for (int i = 0; i < List_Daily.Count; i++)
		{
			if (List_Daily[i].GetComponent<DailyData>().daily.daily_get == 1)
			{
				claimed++;
			}
		}
		// Only a fully claimed board can roll over. The 20th entry's claim time is compared by
		// day, then month, then year.
		if (claimed == 20)
		{
			BackendReturnObject serverTime = Backend.Utils.GetServerTime();
			string value = serverTime.GetReturnValuetoJSON()["utcTime"].ToString();
			DateTime now = DateTime.Parse(value);
			DateTime lastClaim = DateTime.Parse(DailyDataJson.instance.List_DailyItem[19].daily_time);
			if (now.Day > lastClaim.Day)
			{
				newDay = true;
			}
			else if (now.Month > lastClaim.Month)
			{
				newDay = true;
			}
			else if (now.Year > lastClaim.Year)
			{
				newDay = true;
			}
			else
			{
				newDay = false;
			}
			if (newDay)
			{
				UserDataJson.instance.userData.user_vip++;
				UserDataJson.instance.SaveUserJson();
				daily_vip.text = "출석레벨 " + UserDataJson.instance.userData.user_vip;
				// Resetting each entry to unclaimed with time "0" and rebinding the cells redraws
				// the board for the new cycle.
				for (int j = 0; j < DailyDataJson.instance.List_DailyItem.Count; j++)
				{
					DailyDataJson.instance.List_DailyItem[j].daily_time = "0";
					DailyDataJson.instance.List_DailyItem[j].daily_get = 0;
					List_Daily[j].GetComponent<DailyData>().daily = DailyDataJson.instance.List_DailyItem[j];
					List_Daily[j].GetComponent<DailyData>().DailyCheck_Initialize();
				}
			}
		}
	}

	public void Close_Daily()
	{
		MainSoundManager.instance._UI_Btn_Sound();
		// Hides the popup object held by UI_Config_DailyCheck rather than this object.
		UI_Config_DailyCheck.instance.m_UI_DailyCheck.SetActive(false);
	}
}
