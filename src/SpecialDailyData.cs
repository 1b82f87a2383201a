/*
 * Drives one cell of the seven-day special attendance popup. It paints the cell's reward icon,
 * label and background from its item, decides whether the shared highlight effect should sit on
 * it, and records a claim. Claim order is enforced through the item list held by
 * SpecialDailyDataJson: a cell is claimable when it is the first entry, or when the entry before
 * it was claimed on an earlier calendar date by server time. UI_Special_DailyCheck supplies the
 * sprite arrays and the single highlight object, which is moved between cells by reparenting, so
 * at most one cell shows it at a time. A claim saves the list, sends a post keyed by the item
 * index and stores the claim date in PlayerPrefs.
 */
using System;
using BackEnd;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Value;

public class SpecialDailyData : MonoBehaviour
{
	/// <summary>
	/// Reward entry for this cell, assigned from the SpecialDailyDataJson list before
	/// SpecialDaily_Initialize runs.
	/// </summary>
	public SpecialDailyItem sdaily;

	public Text today;

	public Text sdaily_value;

	public Image sdaily_icon;

	public Image sdaily_back;

	public GameObject sdaily_confirm;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SpecialDaily_Initialize()
	{
		// Indexes outside 1010–1016 match no case, so the icon, text and icon size keep their
		// prefab values.
		switch (sdaily.index)
		{
		case 1010:
			sdaily_icon.sprite = UI_Special_DailyCheck.instance.sdaily_icons[0];
			// sdaily_num is divided by 3600 for the hour figure, so a value of 7200 shows as 2.
			sdaily_value.text = "3배 버프 3종\n" + (sdaily.sdaily_num / 3600).ToString() + "시간";
			sdaily_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(110f, 105f);
			sdaily_icon.GetComponent<RectTransform>().localPosition = new Vector2(0f, 25f);
			break;
		case 1011:
		case 1013:
		case 1015:
			sdaily_icon.sprite = UI_Special_DailyCheck.instance.sdaily_icons[1];
			sdaily_value.text = "루비\n" + sdaily.sdaily_num + "개";
			sdaily_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(156f, 141f);
			sdaily_icon.GetComponent<RectTransform>().localPosition = new Vector2(6f, 35f);
			break;
		case 1012:
		case 1014:
			sdaily_icon.sprite = UI_Special_DailyCheck.instance.sdaily_icons[2];
			sdaily_value.text = "황금뼈\n" + sdaily.sdaily_num + "개";
			sdaily_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(92.4f, 74.9f);
			sdaily_icon.GetComponent<RectTransform>().localPosition = new Vector2(0f, 25f);
			break;
		case 1016:
			sdaily_icon.sprite = UI_Special_DailyCheck.instance.sdaily_icons[3];
			sdaily_value.text = "루비\n" + sdaily.sdaily_num + "개";
			sdaily_icon.GetComponent<RectTransform>().sizeDelta = new Vector2(148.5f, 141.75f);
			sdaily_icon.GetComponent<RectTransform>().localPosition = new Vector2(0f, 25f);
			break;
		}
		// A second switch picks the background and text outline separately from the icon. 1013 and
		// 1016 get the second background with the outline on, and indexes not listed leave both
		// unchanged.
		switch (sdaily.index)
		{
		case 1010:
		case 1011:
		case 1012:
		case 1014:
		case 1015:
			sdaily_value.GetComponent<Outline>().enabled = false;
			sdaily_back.sprite = UI_Special_DailyCheck.instance.sdaily_backs[0];
			break;
		case 1013:
		case 1016:
			sdaily_value.GetComponent<Outline>().enabled = true;
			sdaily_back.sprite = UI_Special_DailyCheck.instance.sdaily_backs[1];
			break;
		}
		// Values of sdaily_get other than 0 or 1 leave the claimed mark as it is.
		if (sdaily.sdaily_get == 1)
		{
			sdaily_confirm.SetActive(true);
		}
		else if (sdaily.sdaily_get == 0)
		{
			sdaily_confirm.SetActive(false);
		}
	}

	public void SpecialDaily_CheckAble()
	{
		// target stays 0 if the index is not in the list, so an unmatched cell is handled like the
		// first day.
		int target = 0;
		for (int i = 0; i < SpecialDailyDataJson.instance.List_Special_DailyItem.Count; i++)
		{
			if (SpecialDailyDataJson.instance.List_Special_DailyItem[i].index == sdaily.index)
			{
				target = i;
			}
		}
		// The first entry needs no earlier claim, so it gets the highlight whenever it is still
		// unclaimed.
		if (target == 0)
		{
			if (sdaily.sdaily_get == 0)
			{
				UI_Special_DailyCheck.instance.sdaily_effect.transform.SetParent(base.transform);
				UI_Special_DailyCheck.instance.sdaily_effect.transform.localPosition = Vector2.zero;
				UI_Special_DailyCheck.instance.sdaily_effect.SetActive(true);
			}
		}
		else if (target != 0 && !UI_Special_DailyCheck.instance.sdaily_effect.activeInHierarchy && sdaily.sdaily_get == 0)
		{
			// Later entries get the highlight only when no other cell holds it already and this
			// one is unclaimed. A previous entry whose time is still "0" was never claimed, so
			// nothing happens.
			DateTime lastClaim = new DateTime();
			if (SpecialDailyDataJson.instance.List_Special_DailyItem[target - 1].sdaily_time != "0")
			{
				lastClaim = DateTime.Parse(SpecialDailyDataJson.instance.List_Special_DailyItem[target - 1].sdaily_time);
				BackendReturnObject serverTime = Backend.Utils.GetServerTime();
				string value = serverTime.GetReturnValuetoJSON()["utcTime"].ToString();
				DateTime now = DateTime.Parse(value);
				// A claim counts as earlier when the day, else the month, else the year of the
				// server time is greater. A claim on the 14th checked on the 15th passes on the
				// day; one on the 31st checked on the 1st of the next month passes on the month.
				if (now.Day > lastClaim.Day)
				{
					EffectOn();
				}
				else if (now.Month > lastClaim.Month)
				{
					EffectOn();
				}
				else if (now.Year > lastClaim.Year)
				{
					EffectOn();
				}
				else
				{
					Debug.Log("Not Effect");
				}
			}
		}
	}

	/// <summary>
	/// Claims this cell if allowed. It returns without changes when this cell is already claimed or
	/// the previous entry is unclaimed.
	/// </summary>
	public void SpecialDaily_Confirm()
	{
		bool claimable = false;
		int target = 0;
		for (int i = 0; i < SpecialDailyDataJson.instance.List_Special_DailyItem.Count; i++)
		{
			if (SpecialDailyDataJson.instance.List_Special_DailyItem[i].index == sdaily.index)
			{
				target = i;
			}
		}
		// Server UTC time, not the device clock, is used both for the eligibility check and for
		// the stored claim time.
		BackendReturnObject serverTime = Backend.Utils.GetServerTime();
		string value = serverTime.GetReturnValuetoJSON()["utcTime"].ToString();
		DateTime now = DateTime.Parse(value);
		if (sdaily.sdaily_get == 0)
		{
			if (target != 0)
			{
				if (SpecialDailyDataJson.instance.List_Special_DailyItem[target - 1].sdaily_get == 0)
				{
					return;
				}
				DateTime lastClaim = DateTime.Parse(SpecialDailyDataJson.instance.List_Special_DailyItem[target - 1].sdaily_time);
				if (now.Day > lastClaim.Day)
				{
					claimable = true;
				}
				else if (now.Month > lastClaim.Month)
				{
					claimable = true;
				}
				else if (now.Year > lastClaim.Year)
				{
					claimable = true;
				}
				else
				{
					claimable = false;
				}
			}
			else if (target == 0)
			{
				claimable = true;
			}
		}
		else if (sdaily.sdaily_get == 1)
		{
			return;
		}
		if (claimable)
		{
			// The highlight is handed back to the popup root and hidden before the claim is
			// recorded, so it no longer sits on this cell.
			UI_Special_DailyCheck.instance.sdaily_effect.transform.SetParent(UI_Event_Special_DailyCheck.instance.m_UI_Special_DailyCheck.transform);
			UI_Special_DailyCheck.instance.sdaily_effect.transform.localPosition = Vector2.zero;
			UI_Special_DailyCheck.instance.sdaily_effect.SetActive(false);
			// Scaling from zero to one over 0.35 seconds with an elastic ease pops the claimed
			// mark in.
			sdaily_confirm.transform.localScale = Vector3.zero;
			sdaily_confirm.transform.DOScale(1f, 0.35f).SetEase(Ease.OutElastic);
			sdaily_confirm.SetActive(true);
			sdaily.sdaily_get = 1;
			string time_text = now.ToString();
			// Writes the claim into the list entry with the same index, so the saved data holds
			// both the flag and the server time string.
			for (int j = 0; j < SpecialDailyDataJson.instance.List_Special_DailyItem.Count; j++)
			{
				if (SpecialDailyDataJson.instance.List_Special_DailyItem[j].index == sdaily.index)
				{
					SpecialDailyDataJson.instance.List_Special_DailyItem[j].sdaily_get = 1;
					SpecialDailyDataJson.instance.List_Special_DailyItem[j].sdaily_time = time_text;
					// Position 6 is the seventh and last entry; claiming it hides the event's
					// entry icon.
					if (j == 6)
					{
						UI_Event_Special_DailyCheck.instance.m_Icon_Special_DailyCheck.SetActive(false);
					}
				}
			}
			// The list is saved before the post is sent. The date stored in PlayerPrefs uses the
			// yyyy-MM-dd form.
			SpecialDailyDataJson.instance.Save_Json_Special_Daily();
			TheBackend_Post.instance.SendPost(sdaily.index);
			PlayerPrefs.SetString("GetSpecialDay", now.ToString("yyyy-MM-dd"));
		}
	}

	/// <summary>
	/// Parks the shared highlight at the centre of this cell and shows it.
	/// </summary>
	private void EffectOn()
	{
		UI_Special_DailyCheck.instance.sdaily_effect.transform.SetParent(base.transform);
		UI_Special_DailyCheck.instance.sdaily_effect.transform.localPosition = Vector2.zero;
		UI_Special_DailyCheck.instance.sdaily_effect.SetActive(true);
	}
}
