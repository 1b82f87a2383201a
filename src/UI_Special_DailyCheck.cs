/*
 * Builds the seven-day special attendance board from SpecialDailyDataJson and holds the sprites
 * and single highlight effect its cells share. Closing the board makes sure the regular attendance
 * popup exists, passing type 0 so that popup appears only when today has not been claimed.
 */
using System;
using System.Collections.Generic;
using BackEnd;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Value;

public class UI_Special_DailyCheck : MonoBehaviour
{
	public static UI_Special_DailyCheck instance;

	public GameObject prefab_sDaily;

	public Transform sDaily_panel;

	public List<GameObject> List_sDaily;

	public Sprite[] sdaily_icons;

	public Sprite[] sdaily_backs;

	public GameObject sdaily_effect;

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

	public void Initialize_Special_Daily()
	{
		List_sDaily = new List<GameObject>();
		// Cells are labelled day 1 to day 7 and bound to the first seven list entries.
		for (int i = 0; i < 7; i++)
		{
			GameObject cell = UnityEngine.Object.Instantiate(prefab_sDaily);
			cell.transform.SetParent(sDaily_panel);
			cell.transform.localScale = Vector3.one;
			cell.SetActive(true);
			cell.GetComponent<SpecialDailyData>().sdaily = SpecialDailyDataJson.instance.List_Special_DailyItem[i];
			cell.GetComponent<SpecialDailyData>().today.text = (i + 1) + "일차";
			cell.GetComponent<SpecialDailyData>().SpecialDaily_Initialize();
			List_sDaily.Add(cell);
		}
	}

	public void Close_Daily()
	{
		MainSoundManager.instance._UI_Btn_Sound();
		// Only the first close creates the regular popup; later closes just hide this one.
		if (UI_Config_DailyCheck.instance.m_UI_DailyCheck == null)
		{
			UI_Config_DailyCheck.instance.Initialize_Popup_DailyCheck(0);
		}
		UI_Event_Special_DailyCheck.instance.m_UI_Special_DailyCheck.SetActive(false);
	}
}
