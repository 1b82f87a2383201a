/*
 * Exercises a backend SDK from a Unity component. Start initializes the SDK if needed, logs in
 * with a fixed custom id (attempting sign-up when login fails) and reads the nickname; each public
 * method then calls one backend feature and logs the result. The shared Indate field links the
 * table methods: inserts and by-inDate reads store a row's inDate, and update and delete use
 * whichever value was stored last. Chart methods pass data the same way: the chart-list calls fill
 * ChartFileUuid for the chart-contents reads, and the chart-save calls set ChartName, which
 * PlayerPrefsChartOne uses as a PlayerPrefs key. Methods prefixed with A pass a delegate that
 * receives the result instead of taking a return value.
 */
using BackEnd;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class GameDataTest : MonoBehaviour
{


	/// <summary>
	/// Raised only inside the AGetChartSave callback; Update polls it, so the save and print happen
	/// in Update, and Update lowers it again.
	/// </summary>
	private bool isChartSuccess;

	/// <summary>
	/// Row key shared by the table methods: both inserts and both by-inDate reads overwrite it, and
	/// the update and delete methods send it as the row to change, whatever table it came from.
	/// </summary>
	private string Indate = "";
	private string ChartName = "";
	/// <summary>
	/// Filled by GetChartList or AGetChartList from the first chart's selected file; GetChartOne
	/// and AGetChartOne read chart contents by it.
	/// </summary>
	private string ChartFileUuid = "";

	/// <summary>
	/// Replaced by the result in the AGetChartSave callback; Update saves it and then clears it.
	/// </summary>
	private BackendReturnObject chart = new BackendReturnObject();

	private string public_table_name = "public_table";
	private string private_table_name = "private_table";
	private string log_name = "log_name";


	/// <summary>
	/// 게이머 인데이트를 가져오기 위한 테스트 아이디/닉네임은 중복을 허락하지 않음
	/// </summary>
	private string id = "customid";
	private string pw = "YOUR_PASSWORD";
	private string nickname = "customid2";
	/// <summary>
	/// Rebuilt by GetGamerIndateByNickname; callers use only the first entry.
	/// </summary>
	private List<string> gamer_indates = new List<string>();

	// Use this for initialization
	void Start()
	{
		// When the SDK is already initialized, Initialize is skipped and the callback runs
		// directly, so login happens either way.
		if(Backend.IsInitialized == false)
		{
			Backend.Initialize(backendCallback);
		}
		else
		{
			backendCallback();
		}
	}
	private void backendCallback()
	{
		if (Backend.IsInitialized == true)
		{

			// On a failed login, sign-up is attempted with the same credentials and its result
			// logged; getMyNickname runs on both branches.
			BackendReturnObject bro = Backend.BMember.CustomLogin(id, pw);

			if (bro.IsSuccess())
			{
				Debug.Log($"CustomLogin: {bro}");
			}
			else
			{
				Debug.Log($"CustomLogin: {bro}");
				Debug.Log($"CustomSignup: {Backend.BMember.CustomSignUp(id, pw)}");
			}


			getMyNickname();

		}
		else
		{
		}
	}

	/// <summary>
	/// 내 닉네임 얻어오기
	/// </summary>
	public void getMyNickname()
    {
		// Requests a nickname equal to the login id; the result is not inspected, and GetUserInfo
		// below reports whatever nickname the account holds.
		Backend.BMember.CreateNickname(true, id);

		BackendReturnObject bro = Backend.BMember.GetUserInfo();
		Debug.Log(bro);

		if (bro.IsSuccess())
		{
			// A JSON null nickname comes back from LitJson as a null JsonData and takes the else
			// branch.
			JsonData json = bro.GetReturnValuetoJSON()["row"]["nickname"];
			if (json != null)
			{
				// This local shadows the nickname field, so the field used by
				// GetGamerIndateByNickname keeps its value.
				String nickname = json.ToString();
				Debug.Log("NickName is NOT null which is " + nickname);
			}
			else
			{
				Debug.Log("NickName is null");
			}
		}

	}

	private void Update()
	{
		if (isChartSuccess)
		{
			Debug.Log("-----------------Update-----------------");
			// The save runs here rather than in the callback. The flag drops before the print, so
			// later frames do not save again, and chart is cleared after the save.
			Backend.Chart.SaveChart(chart);
			isChartSuccess = false;
			// 저장한 chart 내용을 확인
			PlayerPrefsChartOne();
			chart.Clear();

		}
	}


	public void GetTableList()
	{
		Debug.Log("-----------------GetTableList-----------------");
		Debug.Log($"{Backend.GameInfo.GetTableList()}");
	}
	public void AGetTableList()
	{
		Debug.Log("-----------------AGetTableList-----------------");
		Backend.GameInfo.GetTableList(delegate (BackendReturnObject tablelist)
		{
			Debug.Log(tablelist);
		});
	}

	public void GET_PUBLIC_LIST()
	{
		Debug.Log("-----------------GET_PUBLIC_LIST-----------------");
		BackendReturnObject bro = Backend.GameInfo.GetPublicContents(public_table_name);
		Debug.Log(bro);
	}
	public void AGET_PUBLIC_LIST()
	{
		Debug.Log("-----------------AGET_PUBLIC_LIST-----------------");
		Backend.GameInfo.GetPublicContents(public_table_name, delegate (BackendReturnObject bro)
		{
			Debug.Log(bro);
		});

		// A second request with an extra argument of 2; each delegate logs its own result, and
		// this code does not fix which arrives first.
		Backend.GameInfo.GetPublicContents(public_table_name, 2, delegate (BackendReturnObject bro)
		{
			Debug.Log(bro);
		});
	}

	public void GET_PRIVATE_LIST()
	{
		Debug.Log("-----------------GET_PRIVATE_LIST-----------------");
		BackendReturnObject bro = Backend.GameInfo.GetPrivateContents(private_table_name);
		Debug.Log(bro);
	}

	public void AGET_PRIVATE_LIST()
	{
		Debug.Log("-----------------AGET_PRIVATE_LIST-----------------");
		Backend.GameInfo.GetPrivateContents(private_table_name, delegate (BackendReturnObject bro)
		{
			Debug.Log(bro);
		});
	}

	/// <summary>
	/// Looks up accounts by the nickname field and rebuilds gamer_indates from each row's inDate. A
	/// failed lookup keeps the previous entries; a success with no rows leaves the list empty.
	/// </summary>
	private void GetGamerIndateByNickname()
	{
		Debug.Log("-----------------Get_GamerIndate_ByNickname-----------------");
		var bro = Backend.Social.GetGamerIndateByNickname(nickname);
		Debug.Log(bro);
		if (bro.IsSuccess())
		{
			JsonData json = bro.GetReturnValuetoJSON();

			gamer_indates.Clear();

			for (int i = 0; i < json["rows"].Count; i++)
			{
				var indate = json["rows"][i]["inDate"]["S"].ToString();
				Debug.Log(indate);
				gamer_indates.Add(indate);
			}
		}
	}

	public void GetPublicContentsByGamerIndate()
	{
		// The lookup returns its result directly, so gamer_indates is filled before the count
		// check below.
		GetGamerIndateByNickname();
		Debug.Log("-----------------GetPublicContentsByGamerIndate-----------------");
		if (gamer_indates.Count > 0)
		{
			Debug.Log(Backend.GameInfo.GetPublicContentsByGamerIndate(public_table_name, gamer_indates[0]));
		}
		else
		{
			Debug.Log("there is NO member whoes nickname is " + nickname);
		}
	}
	public void AGetPublicContentsByGamerIndate()
	{

		GetGamerIndateByNickname();
		Debug.Log("-----------------AGetPublicContentsByGamerIndate-----------------");
		

		if (gamer_indates.Count > 0)
		{
			Backend.GameInfo.GetPublicContentsByGamerIndate(public_table_name, gamer_indates[0], delegate (BackendReturnObject result)
			{
				Debug.Log(result);
			});
			
		}
		
	}


	public void GetContentsByIndate()
	{
		// Takes the inDate of the first public row and reads that row again by it; with no rows,
		// only "there is no data" is logged. Indate is overwritten, so later update or delete
		// calls target this row.
		BackendReturnObject result = Backend.GameInfo.GetPublicContents(public_table_name);

		JsonData json = result.GetReturnValuetoJSON();
		if(json["rows"].Count > 0)
		{
			Indate = json["rows"][0]["inDate"]["S"].ToString();
			Debug.Log("-----------------GetContentsByIndate(public)-----------------");
			Debug.Log(Backend.GameInfo.GetContentsByIndate(public_table_name, Indate).GetReturnValue());

		}
		else
		{

			Debug.Log("there is no data");
		}
		
	}
	public void AGetContentsByIndate()
	{
		// Same steps as GetContentsByIndate on the private table: the list read returns its
		// result, and only the by-inDate read uses a delegate.
		BackendReturnObject result = Backend.GameInfo.GetPrivateContents(private_table_name);

		JsonData json = result.GetReturnValuetoJSON();
		if (json["rows"].Count > 0)
		{
			Indate = json["rows"][0]["inDate"]["S"].ToString();
			Debug.Log("-----------------AGetContentsByIndate(private)-----------------");
			Backend.GameInfo.GetContentsByIndate(private_table_name, Indate, delegate (BackendReturnObject contents)
			{
				Debug.Log($"{contents}");
			});
		}
		else
		{

			Debug.Log("there is no data");
		}
		
	}

	public void GameInfoInsert()
	{
		Debug.Log("-----------------GameInfoInsert-----------------");
		// dictionary
		Dictionary<string, int> dic1 = new Dictionary<string, int>();
		dic1.Add("dic1", 1);
		dic1.Add("dic4", 2);
		dic1.Add("dic2", 4);

		// dictionary String
		Dictionary<string, string> dic_string = new Dictionary<string, string>();
		dic_string.Add("mm", "j");
		dic_string.Add("nn", "n");
		dic_string.Add("dd", "2");

		// List String
		string[] lString = { "a", "b", "c" };

		// List int
		int[] lInt = { 400, 500, 600 };

		Param subparam = new Param();
		subparam.Add("pp", "qq");
		subparam.Add("nn", 123);

		// The payload mixes an int, strings, string-keyed dictionaries, arrays and a nested Param
		// under separate column names.
		Param param = new Param();
		param.Add("name", "cheolsu");
		param.Add("received", 22);
		param.Add("score", "200");
		param.Add("dic_num", dic1);
		param.Add("dic_string", dic_string);
		param.Add("list_string", lString);
		param.Add("list_num", lInt);
		param.Add("param", subparam);

		Debug.Log(public_table_name);
		BackendReturnObject bro = Backend.GameInfo.Insert(public_table_name, param);
		Debug.Log($"{bro}");

		// Only a successful insert moves Indate; a failure leaves the earlier row key in place.
		if (bro.IsSuccess())
		{
			// insert 성공시 inDate 값을 저장한다.
			Indate = bro.GetInDate();
			Debug.Log("indate : " + Indate);
		}
	}

	public void AGameInfoInsert()
	{
		Debug.Log("-----------------AGameInfoInsert-----------------");
		// dictionary
		Dictionary<string, int> dic1 = new Dictionary<string, int>();
		dic1.Add("dic1", 1);
		dic1.Add("dic4", 2);
		dic1.Add("dic2", 4);

		// dictionary String
		Dictionary<string, string> dic_string = new Dictionary<string, string>();
		dic_string.Add("mm", "j");
		dic_string.Add("nn", "n");
		dic_string.Add("dd", "2");

		// List String
		string[] lString = { "a", "b", "c" };

		// List int
		int[] lInt = { 400, 500, 600 };

		Param param = new Param();
		param.Add("이름", "cheolsu");
		param.Add("sent", 99);
		Debug.Log(private_table_name);
		// Indate changes only inside this callback, so an update or delete called before it fires
		// still uses the previous key.
		Backend.GameInfo.Insert(private_table_name, param, delegate (BackendReturnObject insertComplete)
		{
			Debug.Log("insert : " + insertComplete);
			if (insertComplete.IsSuccess())
			{
				// insert 성공시 inDate 값을 저장한다.
				Indate = insertComplete.GetInDate();
				Debug.Log("indate : " + Indate);
			}

		});

	}

	public void GameInfoUpdate()
	{
		Debug.Log("-----------------GameInfoUpdate-----------------");
		Param param = new Param();
		param.Add("score", "8");

		// Indate is shared across tables, so the last method that set it decides which row this
		// names.
		Debug.Log($"{Backend.GameInfo.Update(public_table_name, Indate, param)}");
	}

	public void AGameInfoUpdate()
	{
		Debug.Log("-----------------AGameInfoUpdate-----------------");
		Param param = new Param();
		param.Add("Level", "1001");

		Backend.GameInfo.Update(private_table_name, Indate, param, delegate (BackendReturnObject updateComplete)
		{
			Debug.Log($"{updateComplete}");
		});
	}

	public void GameInfoDelete()
	{
		Debug.Log("-----------------GameInfoDelete-----------------");
		// After the delete, Indate still holds the deleted row's inDate.
		Debug.Log($"{Backend.GameInfo.Delete(public_table_name, Indate)}");
	}

	public void AGameInfoDelete()
	{
		Debug.Log("-----------------AGameInfoDelete-----------------");
		Backend.GameInfo.Delete(private_table_name, Indate, delegate (BackendReturnObject deleteComplete)
		{
			Debug.Log($"{deleteComplete}");
		});
	}


	public void InsertLog()
	{
		Debug.Log("-----------------InsertLog-----------------");
		Param param = new Param();
		param.Add("이름", "cheolsu");
		param.Add("Level", 99);
		// 151111352520 is larger than int's maximum of 2147483647, so this literal is typed as a
		// long.
		param.Add("Exp", 151111352520);
		param.Add("Gold", 0);
		param.Add("Stamina", 1);
		param.Add("Cash", 333);
		param.Add("LeftTilePiece", 442);
		param.Add("RightTilePiece", 230);

		Debug.Log($"{Backend.GameInfo.InsertLog(log_name, param)}");
	}

	public void AInsertLog()
	{
		Debug.Log("-----------------AInsertLog-----------------");
		Param param = new Param();
		param.Add("이름", "cheolsu");
		param.Add("Level", 11);
		param.Add("Exp", 151111352520);
		param.Add("Gold", 2);
		param.Add("Stamina", 44);
		param.Add("Cash", 1000);
		Backend.GameInfo.InsertLog(log_name, param, delegate (BackendReturnObject insertLogComplete)
		{
			Debug.Log($"{insertLogComplete}");
		});
	}

	public void GetChartAndSave()
	{
		// Clearing all PlayerPrefs first means the key read by PlayerPrefsChartOne holds nothing
		// older than this call.
		PlayerPrefsClear();
		Debug.Log("-----------------GetChartAndSave-----------------");
		var bro = Backend.Chart.GetChartAndSave();
		Debug.Log(bro);
		// The chart name comes from the first row and becomes the PlayerPrefs key that
		// PlayerPrefsChartOne reads.
		ChartName = bro.GetReturnValuetoJSON()["rows"][0]["chartName"]["S"].ToString();
		PlayerPrefsChartOne();
	}
	public void AGetChartSave()
	{
		PlayerPrefsClear();
		Debug.Log("-----------------AGetChartAndSave-----------------");

		Backend.Chart.GetChartAndSave(delegate (BackendReturnObject chartsave)
		{
			Debug.Log($"{chartsave}");
			chart = chartsave;
			ChartName = chartsave.GetReturnValuetoJSON()["rows"][0]["chartName"]["S"].ToString();
			// The flag goes up last, so Update sees this chart and its name.
			isChartSuccess = chartsave.IsSuccess();
		});
	}


	public void PlayerPrefsChartOne()
	{
		Debug.Log("-----------------PlayerPrefsChartOne-----------------");
		// GetString returns an empty string for an absent key, for example after PlayerPrefsClear
		// with no save since.
		Debug.Log(PlayerPrefs.GetString(ChartName));
	}

	public void GetChartList()
	{
		Debug.Log("-----------------GetChartList-----------------");
		var bro = Backend.Chart.GetChartList();
		Debug.Log(bro);
		var firstChart = bro.GetReturnValuetoJSON()["rows"][0];
		// Only a first chart that has a selected file sets ChartFileUuid; otherwise the field
		// keeps its previous value.
		if (firstChart.Keys.Contains("selectedChartFile"))
		{
			ChartFileUuid = firstChart["selectedChartFile"]["M"]["uuid"]["S"].ToString();
			Debug.Log($"chartuuid {ChartFileUuid}");
		}
	}
	public void AGetChartList()
	{
		Debug.Log("-----------------AGetChartList-----------------");
		Backend.Chart.GetChartList(delegate (BackendReturnObject list)
		{
			Debug.Log(list);
			var firstChart = list.GetReturnValuetoJSON()["rows"][0];
			if (firstChart.Keys.Contains("selectedChartFile"))
			{
				ChartFileUuid = firstChart["selectedChartFile"]["M"]["uuid"]["S"].ToString();
				Debug.Log($"chartuuid {ChartFileUuid}");
			}
		});
	}
	public void GetChartOne()
	{
		Debug.Log("-----------------GetChartOne-----------------");
		// Reads by whatever uuid GetChartList or AGetChartList last stored.
		var bro = Backend.Chart.GetChartContents(ChartFileUuid);
		Debug.Log(bro);
	}
	public void AGetChartOne()
	{
		Debug.Log("-----------------AGetChartOne-----------------");
		Backend.Chart.GetChartContents(ChartFileUuid, delegate (BackendReturnObject contents)
		{
			Debug.Log(contents);

		});
	}
	//플레이어 환경설정 초기화
	public void PlayerPrefsClear()
	{
		// Deletes every PlayerPrefs key of the app, not only chart entries.
		PlayerPrefs.DeleteAll();
	}

}
