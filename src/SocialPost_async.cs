using System;
using System.Collections.Generic;

using UnityEngine;

using BackEnd;
using LitJson;

/// <summary>
/// Post test using callbacks; it does not log in, so it relies on a session opened by another
/// script.
/// </summary>
public class SocialPost_async : MonoBehaviour
{
	// get gamer index
	private List<string> gamer_indates = new List<string>();
	private string nickname = "customid9";

	// insert required
	private string table_name = "private_table";
	private string column_name = "postTest";
	/// <summary>
	/// Default row key; Insert replaces it with the new row's inDate before a post refers to it.
	/// </summary>
	private string indate = "2018-10-18T05:31:41.652Z";

	// get post list
	private List<string> receieved_admin_post = new List<string>();
	private List<string> receieved_user_post = new List<string>();

	void Start()
	{
	}

	/// <summary>
	/// 게이머 인데이트를 획득하는 함수
	/// </summary>
	private void GetGamerIndateByNickname()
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
	private bool Insert()
	{
		string[] lString = { "hi", "hello" };

		Param dicParam = new Param();
		dicParam.Add("month", 10);
		dicParam.Add("it", "item");

		Param param = new Param();
		// 우편에서 첨부아이템을 복구하기 위한 구문
		param.Add(column_name, dicParam);

		BackendReturnObject bro = Backend.GameInfo.Insert(table_name, param);
		Debug.Log("Insert: " + bro);

		// inDate 저장 -> 테이블에서 데이터 행을 찾을 때 이용
		indate = bro.GetInDate();
		return bro.IsSuccess();
	}

	public void GetPostList()
	{
		Backend.Social.Post.GetPostList(delegate (BackendReturnObject callback)
		{
			Debug.Log("GetPostList: " + callback);
			if (!callback.IsSuccess())
			{
				return;
			}

			// Both lists are rebuilt on every successful fetch and hold post inDates, which the
			// receive and delete calls use as keys.
			var post_admin = callback.GetReturnValuetoJSON()["fromAdmin"];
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

			var post_user = callback.GetReturnValuetoJSON()["fromUser"];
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
		});
	}

	public void SendPost()
	{
		// The lookup is blocking, so recipients are known before the insert and send.
		GetGamerIndateByNickname();

		// 닉네임 검색으로 획득한 게이머 인데이트가 있다면

		if (gamer_indates.Count > 0)
		{
			// 데이터를 넣는 전처리 과정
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

			// 우편보내기
			Backend.Social.Post.SendPost(gamer_indates[0], postItem, delegate (BackendReturnObject callback)
			{
				Debug.Log("sendPost: " + callback);
			});
		}
	}
	public void ReceiveAdminPost()
	{
		// 관리자 우편 획득하기
		if (receieved_admin_post.Count > 0)
		{
			Backend.Social.Post.ReceiveAdminPostItem(receieved_admin_post[0], delegate (BackendReturnObject callback)
			{
				Debug.Log("ReceiveAdminPost: \n" + callback);
			});
		}
	}

	public void ReceiveAdminPostAll()
	{
		// 모두 받기
		Backend.Social.Post.ReceiveAdminPostAll(delegate (BackendReturnObject callback)
		{
			Debug.Log("ReceiveAdminPostAll: \n" + callback);
		});
	}

	public void ReceiveUserPost()
	{
		// 유저 우편 획득하기
		if (receieved_user_post.Count > 0)
		{
			Backend.Social.Post.ReceiveUserPostItem(receieved_user_post[0], delegate (BackendReturnObject callback)
			{
				Debug.Log("ReceiveUserPost: \n" + callback);
				// Refreshing drops the received post's inDate from the list.
				if (callback.IsSuccess())
				{
					GetPostList();
				}
			});
		}
	}

	public void DeleteUserPostItem()
	{
		// 유저 우편 삭제하기
		if (receieved_user_post.Count > 0)
		{
			Backend.Social.Post.DeleteUserPostItem(receieved_user_post[0], delegate (BackendReturnObject callback)
			{
				Debug.Log("DeleteUserPostItem: \n" + callback);
				// Refreshing drops the deleted post's inDate from the list.
				if (callback.IsSuccess())
				{
					GetPostList();
				}
			});
		}
	}


}
