/*
 * Owns the regular attendance popup: it creates the popup from a prefab on first use, rolls the
 * attendance cycle over when needed and decides whether to show it. Type 0 is the automatic
 * showing, skipped when the stored last-claim date equals today's server date; type 1 always shows
 * it. After showing, every cell re-evaluates whether it can be claimed.
 */
using System;
using BackEnd;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Value;

public class UI_Config_DailyCheck : MonoBehaviour
{
	public static UI_Config_DailyCheck instance;

	public GameObject prefab_DailyCheck;

	public GameObject m_UI_DailyCheck;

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

	public void Initialize_Popup_DailyCheck(int type)
	{
		// The popup is built and filled once; later calls reuse it.
		if (m_UI_DailyCheck == null)
		{
			m_UI_DailyCheck = UnityEngine.Object.Instantiate(prefab_DailyCheck);
			m_UI_DailyCheck.transform.SetParent(base.transform);
			m_UI_DailyCheck.transform.localScale = Vector3.one;
			m_UI_DailyCheck.transform.localPosition = Vector3.zero;
			m_UI_DailyCheck.GetComponent<UI_DailyCheck>().Initialize_Daily();
		}
		// Runs before the cells are checked, so a finished cycle is reset first.
		m_UI_DailyCheck.GetComponent<UI_DailyCheck>().Check_ChangeDaily();
		if (type == 0)
		{
			BackendReturnObject serverTime = Backend.Utils.GetServerTime();
			string value = serverTime.GetReturnValuetoJSON()["utcTime"].ToString();
			DateTime dateTime = DateTime.Parse(value);
			// The date of the last claim; empty means nothing has been recorded yet.
			string lastDay = PlayerPrefs.GetString("GetDay", "");
			if (dateTime.ToString("yyyy-MM-dd") == lastDay)
			{
				m_UI_DailyCheck.SetActive(false);
				return;
			}
			m_UI_DailyCheck.SetActive(true);
			Daily_CheckAble();
		}
		else if (type == 1)
		{
			m_UI_DailyCheck.SetActive(true);
			Daily_CheckAble();
		}
	}

	private void Daily_CheckAble()
	{
		for (int i = 0; i < m_UI_DailyCheck.GetComponent<UI_DailyCheck>().List_Daily.Count; i++)
		{
			m_UI_DailyCheck.GetComponent<UI_DailyCheck>().List_Daily[i].GetComponent<DailyData>().Daily_CheckAble();
		}
	}
}
