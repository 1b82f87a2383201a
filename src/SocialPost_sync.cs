using System;
using System.Collections.Generic;

using UnityEngine;

using BackEnd;
using LitJson;

/// <summary>
/// Blocking post test; it signs in itself and can switch between two accounts to act as sender and
/// receiver.
/// </summary>
public class SocialPost_sync : MonoBehaviour
{
	// get gamer index
	private List<string> gamer_indates = new List<string>();
	private string nickname = "customid2";


	// test login
	private string id1 = "customid";
	private string id2 = "customid2";
	private string pw = "YOUR_PASSWORD";

	// insert required
	private string table_name = "private_table";
	private string column_name = "postTest";
	private string indate = "2018-10-18T05:31:41.652Z";

	// get post list
	private List<string> receieved_admin_post = new List<string>();
	private List<string> receieved_user_post = new List<string>();

	void Start()
	{
        if (Backend.IsInitialized == false)
        {
            Backend.Initialize(InitializeBackend);
        }
        else
        {
            InitializeBackend();
        }
	}
    /// <summary>
    /// Logs in as the first id right after setup. With nickname set to the second id, posts from
    /// this account go to the other one.
    /// </summary>
    private void InitializeBackend()
    {
        // 커스텀 로그인 시작
        CustomLogin(id1);
    }

    public void Login1()
    {
        CustomLogin(id1);
    }

    public void Login2()
    {
        CustomLogin(id2);
    }

    /// <summary>
    /// 기본적인 로그인을 진행해주는 함수
    /// </summary>
    private void CustomLogin(string id)
    {
        // 기본적인 회원가입은 로그인으로 진행
        BackendReturnObject bro = Backend.BMember.CustomLogin(id, pw);

        // 뒤끝 SDK 초기화 이후 회원가입 또는 로그인 함수를 호출하고 성공했다면 isSuccess()가 true를 반환
        // 그렇지 않은 예외에는 false 반환
        Debug.Log(bro);
        if (bro.IsSuccess())
        {
            // 유저 정보 획득
            GetUserInfo();
        }
    }

    /// <summary>
    /// 회원 정보 획득 함수
    /// </summary>
    private void GetUserInfo()
    {
        Debug.Log(Backend.BMember.GetUserInfo().GetReturnValue());
    }

    // Update is called once per frame
    void Update()
	{

	}
	/// <summary>
	/// 게이머 인데이트를 획득하는 함수
	/// </summary>
	internal void GetGamerIndateByNickname()
	{
		Debug.Log("-----------------Get_GamerIndate_ByNickname-----------------");
		var bro = Backend.Social.GetGamerIndateByNickname(nickname);

		Debug.Log(nickname + ": \n" + bro);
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

	/// <summary>
	/// 우편 보내기 전처리를 하는 함수
	/// </summary>
	internal bool Insert()
	{
		string[] lString = { "hi", "hello" };
		Param dicParam = new Param();
		dicParam.Add("month", 10);
		dicParam.Add("it", "item");

		Param param = new Param();
		param.Add(column_name, dicParam);

		BackendReturnObject bro = Backend.GameInfo.Insert(table_name, param);

		Debug.Log("Insert: " + bro);

		// inDate 저장 -> 테이블에서 데이터 행을 찾을 때 이용
		indate = bro.GetInDate();
		return bro.IsSuccess();
	}
	/// <summary>
	/// 데이터를 확인하는 함수
	/// </summary>
	void GetPrivateContents()
	{
		BackendReturnObject bro = Backend.GameInfo.GetPrivateContents(table_name);
		if (bro.IsSuccess() && bro.GetReturnValuetoJSON()["rows"].Count > 0)
		{
			JsonData row = bro.GetReturnValuetoJSON()["rows"][0];
			JsonData json = row[column_name];
			indate = row["inDate"]["S"].ToString();
			if (json.Keys.Contains("NULL"))
			{
				bool isnull = (bool)json["NULL"];
				Debug.Log(column_name + " isnull? " + isnull);
			}
			else
			{
				Debug.Log(json.ToString());
			}
		}
		else
		{
			Debug.Log("GetPrivateContents has failed");
		}
	}

	public void GetPostList()
	{
		BackendReturnObject bro = Backend.Social.Post.GetPostList();
		Debug.Log(bro);
		// A failed fetch keeps the lists of the last one.
		if (!bro.IsSuccess())
		{
			return;
		}

		var post_admin = bro.GetReturnValuetoJSON()["fromAdmin"];
		receieved_admin_post.Clear();
		if (post_admin.Count > 0)
		{
			for (int i = 0; i < post_admin.Count; i++)
			{
				receieved_admin_post.Add(post_admin[i]["inDate"]["S"].ToString());
			}
			Debug.Log("received admin post count: " + receieved_admin_post.Count);
		}
		else
		{
			Debug.Log("there is no post from admin");
		}

		var post_user = bro.GetReturnValuetoJSON()["fromUser"];
		receieved_user_post.Clear();
		if (post_user.Count > 0)
		{
			for (int i = 0; i < post_user.Count; i++)
			{
				receieved_user_post.Add(post_user[i]["inDate"]["S"].ToString());
			}
			Debug.Log("received user post count: " + receieved_user_post.Count);
		}
		else
		{
			Debug.Log("there is no post from user");
		}
	}

	public void SendPost()
	{
		GetGamerIndateByNickname();

		// 닉네임 검색으로 획득한 게이머 인데이트가 있다면

		if (gamer_indates.Count > 0)
		{
			// Sets indate to the new row, which the PostItem then points at; no row, no post.
			if (!this.Insert())
			{
				return;
			}

			// 보낼 우편 만들기
			var postItem = new PostItem();
			postItem.Title = "이거 너 가져~";
			postItem.Content = "난 필요 없어ㅋㅋ";
			postItem.TableName = table_name;
			postItem.RowInDate = indate;
			postItem.Column = column_name;

			// The post goes to the first gamer found; with several matches, the rest are ignored.
			BackendReturnObject bro = Backend.Social.Post.SendPost(gamer_indates[0], postItem);

			Debug.Log("sendPost: " + bro);
		}
	}

	public void ReceiveAdminPost()
	{
		// Does nothing until GetPostList has found an admin post.
		if (receieved_admin_post.Count > 0)
		{
			Debug.Log(receieved_admin_post[0]);
			// 관리자 기준으로 우편 아이템 획득하기
			BackendReturnObject bro = Backend.Social.Post.ReceiveAdminPostItem(receieved_admin_post[0]);

			Debug.Log("ReceiveAdminPost: \n" + bro);
		}
	}

	public void ReceiveAdminPostAll()
	{
		// 모든 지급을 받는다.
		BackendReturnObject bro = Backend.Social.Post.ReceiveAdminPostAll();

		Debug.Log("ReceiveAdminPostAll: \n" + bro);
	}

	public void ReceiveUserPost()
	{
		// 유저 우편 아이템 획득하기
		if (receieved_user_post.Count > 0)
		{
			BackendReturnObject bro = Backend.Social.Post.ReceiveUserPostItem(receieved_user_post[0]);
			Debug.Log("ReceiveUserPost: \n" + bro);
		}
	}

	public void DeleteUserPostItem()
	{
		// Deleting a post that was already received uses the same first inDate, as nothing here
		// refreshes the list.
		if (receieved_user_post.Count > 0)
		{
			BackendReturnObject bro = Backend.Social.Post.DeleteUserPostItem(receieved_user_post[0]);
			Debug.Log("DeleteUserPostItem: \n" + bro);
		}
	}


}
