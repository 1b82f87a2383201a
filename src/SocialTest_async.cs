/*
 * Drives the BackEnd social and guild APIs for one custom account. Start initializes the SDK if
 * needed and logs in, and a successful login stores the player's own inDate. Each Get...List
 * method asks the server for a list and, inside its callback on success, replaces one cached
 * inDate list. The action methods then work on entries of those lists, mostly index 0, so nothing
 * happens until the matching list call has completed. Guild actions are gated by userGuildExist
 * and mystatus, which only setMyGuildStatus writes, from the GetMyGuild result compared with
 * myIndate.
 */
using BackEnd;
using BackEnd.Util;
using UnityEngine;
using System.Collections.Generic;
using System;

using LitJson;

public class SocialTest_async : MonoBehaviour
{
	string id = "customid"; //테스트할 커스텀 계정 ID 값
	string pw = "thebackend"; //테스트할 커스텀 계정 Password 값

    string nickname = "customid2";   // 타인 유저의 닉네임

    /// <summary>
    /// Set only by getMyIndate after a successful login; setMyGuildStatus compares the guild's
    /// master and vice-master inDates against it.
    /// </summary>
    string myIndate;    // 나의 indate 값
    //-------------------------------------------
    List<string> gamer_indates = new List<string>();   // 타인 유저의 indate 리스트
	/// <summary>
	/// Filled by GetReceivedMessageList; GetReceivedMessage and DeleteReceivedMessage read only
	/// index 0.
	/// </summary>
	List<string> received_message_indates = new List<string>();		// 수신 쪽지 indate 리스트
	/// <summary>
	/// Filled by GetSentMessageList; GetSentMessage and DeleteSentMessage read only index 0.
	/// </summary>
	List<string> sent_message_indates = new List<string>();		// 발신 쪽지 indate 리스트
	List<string> received_request_list = new List<string>();		// 내가 친구 신청받은 indate 리스트
    /// <summary>
    /// Filled by GetSentRequestList; RevokeSentRequest reads only index 0.
    /// </summary>
    List<string> sent_request_list = new List<string>();       // 내가 친구 신청한 indate 리스트
	/// <summary>
	/// Filled by GetFrinedList; BreakFriend removes the friend at index 0 and then refetches.
	/// </summary>
	List<string> friend_list = new List<string>();		// 내 친구 리스트

	//-----------------------------------------길드 ---------------------

    public string guildName = "guildname";     // 생성하려는 길드명 name

    /// <summary>
    /// Filled by GetGuildList; ApplyGuild applies to every entry, GetGuildInfo reads only the
    /// first.
    /// </summary>
    public List<string> guild_indates = new List<string>();      // 길드 indate 리스트

    /// <summary>
    /// Filled by GetGuildMemberList from each row's "gamerInDate". ExpelMember and NominateMaster
    /// use index 0, and NominateViceMaster uses every entry.
    /// </summary>
    public List<string> guild_member_indates = new List<string>();      // 길드 멤버 indate 리스트

    /// <summary>
    /// Filled by GetApplicants, which runs only while mystatus is viceMaster or master.
    /// </summary>
    public List<string> applicants_indates = new List<string>();      // 길드 신청자 indate 리스트

    /// <summary>
    /// Rebuilt only by a successful setMyGuildStatus; ReleaseViceMaster reads index 0.
    /// </summary>
    public List<string> viceMaster_indates = new List<string>();      // 나의 길드 부마스터들 indate 리스트

    /// <summary>
    /// Stays false until a GetMyGuild callback runs. It is taken straight from IsSuccess, so any
    /// failed lookup reads as "no guild".
    /// </summary>
    private bool userGuildExist;        // 내가 속한 길드가 있는지
    private string myGuildIndate;        // 내 길드의 indate

    /// <summary>
    /// Rank used to gate guild actions. Applicant handling and expelling need viceMaster or master,
    /// while modifying, nominating and releasing need master.
    /// </summary>
    private enum GuildStatus
    {
        none,
        member,
        viceMaster,
        master
    }

    /// <summary>
    /// Starts as none, the first enum member and so the default value, until setMyGuildStatus runs.
    /// </summary>
    GuildStatus mystatus;        // 내가 길드에서 가진 역할


    /// <summary>
    /// When the SDK is already initialized, Initialize is skipped and backendCallback is called
    /// directly, so login is still attempted.
    /// </summary>
    void Start() {
        if (false == Backend.IsInitialized) { // 뒤끝 초기화
            Backend.Initialize(backendCallback);
        }
        else {
            backendCallback();
        }
    }

    void backendCallback() {
        // Re-checks initialization, so login is attempted only when the SDK reports it is
        // initialized.
        if (Backend.IsInitialized) {
            // customLogin
            customLogin(id);
        }
    }

    public void customLogin(string id)
    {
        // Synchronous login with the id parameter, the field pw and an empty third argument;
        // getMyIndate runs only when it succeeds.
        var bro = Backend.BMember.CustomLogin(id, pw, string.Empty);

        if (false == bro.IsSuccess()) {
            Debug.Log(bro);
        }

        Debug.Log(bro);

        if (bro.IsSuccess())
        {
            getMyIndate();
        }
    }

    void getMyIndate()
    {
        var bro = Backend.BMember.GetUserInfo();
        Debug.Log(bro.GetReturnValue());

        JsonData json = bro.GetReturnValuetoJSON();

        // The user-info row holds inDate as a plain value. The list results below wrap each value
        // under an "S" key instead.
        myIndate = json["row"]["inDate"].ToString();
        Debug.Log(myIndate);
    }
    public void GetGamerIndateByNickname()
    {
        Debug.Log("-----------------Get_GamerIndate_ByNickname-----------------");

        // On success, gamer_indates is replaced with every row's inDate for this nickname. On
        // failure the previous entries stay.
        Backend.Social.GetGamerIndateByNickname(nickname, (bro) =>
        {
            Debug.Log(bro); 
            if (!bro.IsSuccess())
            {
                return;
            }

            JsonData jsondata = bro.GetReturnValuetoJSON();
            gamer_indates.Clear();

            // An empty "rows" leaves gamer_indates empty, so RequestFriend and SendMessage then do
            // nothing.
            for (int i = 0; i < jsondata["rows"].Count; i++)
            {
                //인덱스를 통해서 반환하는 indate 값 - 사용자 인디케이터
                string indate = jsondata["rows"][i]["inDate"]["S"].ToString();

                Debug.Log(indate);

                gamer_indates.Add(indate);
			}


        });

	}
	//---------

	public void GetReceivedRequestList()
	{
		// Same pattern as the nickname lookup: on success every row's inDate replaces
		// received_request_list.
		Debug.Log("-----------------GetReceivedRequestList-----------------");


		Backend.Social.Friend.GetReceivedRequestList((bro) =>
		{
			Debug.Log(bro);
			if (!bro.IsSuccess())
			{
				return;
			}

			JsonData jsondata = bro.GetReturnValuetoJSON();
			// A failed fetch keeps the last list. AcceptFriend and RejectFriend always act on
			// index 0 of whatever this last produced.
			received_request_list.Clear();

			for (int i = 0; i < jsondata["rows"].Count; i++)
			{
				//인덱스를 통해서 반환하는 indate 값 - 사용자 인디케이터
				string indate = jsondata["rows"][i]["inDate"]["S"].ToString();

				Debug.Log(indate);

				received_request_list.Add(indate);
			}


		});

	}

	public void GetSentRequestList()
	{
		Debug.Log("-----------------GetSentRequestList-----------------");

		// On success the list is replaced with every row's inDate; a failure leaves the previous
		// entries.
		Backend.Social.Friend.GetSentRequestList((bro) =>
		{
			Debug.Log(bro);
			if (!bro.IsSuccess())
			{
				return;
			}

			JsonData jsondata = bro.GetReturnValuetoJSON();
			sent_request_list.Clear();

			for (int i = 0; i < jsondata["rows"].Count; i++)
			{
				//인덱스를 통해서 반환하는 indate 값 - 사용자 인디케이터
				string indate = jsondata["rows"][i]["inDate"]["S"].ToString();

				Debug.Log(indate);

				sent_request_list.Add(indate);
			}


		});

	}

    public void RequestFriend()
    {
        Debug.Log("-----------------Request_Friend-----------------");

        // Sends one request per cached gamer inDate. Each response arrives in its own callback and
        // is only logged; no list is refreshed.
        for (int i = 0; i < gamer_indates.Count; i++) {
            Debug.Log(gamer_indates[i]);

            Backend.Social.Friend.RequestFriend(gamer_indates[i], (bro) => {
                Debug.Log(bro);
            });
        }
    }
	//---------

	public void RevokeSentRequest()
	{
        GetReceivedMessage();
        Debug.Log("-----------------RevokeSentRequest-----------------");

        // Only the first sent request is revoked. sent_request_list is not refetched here, so a
        // repeat call targets the same inDate until GetSentRequestList runs again.
        if (sent_request_list.Count > 0)
		{


			Backend.Social.Friend.RevokeSentRequest(sent_request_list[0], (bro) =>
			{
				Debug.Log(bro);
			});
		}
	}

	public void AcceptFriend()
    {
        GetReceivedMessage();
        Debug.Log("-----------------Accept_Friend-----------------");


        // 받은 요청리스트에서 수락
        if (received_request_list.Count >0)
        {


			Backend.Social.Friend.AcceptFriend(received_request_list[0], (bro) =>
			{
				Debug.Log(bro);

				// A successful accept refetches received requests, so index 0 moves to the next
				// pending one once that callback completes.
				if (bro.IsSuccess())
				{
					GetReceivedRequestList();
				}
			});
		}
    }

    public void RejectFriend()
    {
        GetReceivedMessage();
        Debug.Log("-----------------Reject_Friend-----------------");

        
        // 받은 친구요청 리스트에서 거절
        if (received_request_list.Count > 0)
        {

			Backend.Social.Friend.RejectFriend(received_request_list[0], (bro) =>
			{
				Debug.Log(bro);

				// Same refresh as AcceptFriend, so the rejected inDate leaves the cache after the
				// refetch completes.
				if (bro.IsSuccess())
				{
					GetReceivedRequestList();
				}
			});
		}
    }

    public void GetFrinedList()
    {
        Debug.Log("-----------------Get_Frined_List-----------------");

        // Caches every friend's inDate on success; BreakFriend depends on it.
        Backend.Social.Friend.GetFriendList((bro) =>
        {
            Debug.Log(bro);
            if (!bro.IsSuccess())
            {
                return;
            }

            JsonData jsondata = bro.GetReturnValuetoJSON();
            friend_list.Clear();

            for (int i = 0; i < jsondata["rows"].Count; i++)
            {
                //인덱스를 통해서 반환하는 indate 값 - 사용자 인디케이터
                string indate = jsondata["rows"][i]["inDate"]["S"].ToString();

                Debug.Log(indate);

                friend_list.Add(indate);
			}


        });
    }

    public void BreakFriend()
    {
        Debug.Log("-----------------Break_Friend-----------------");

        if (friend_list.Count > 0)
        {

			Backend.Social.Friend.BreakFriend(friend_list[0], (bro) =>
			{
				Debug.Log(bro);

				// Refetching after a break drops the removed friend from friend_list once the new
				// list arrives.
				if (bro.IsSuccess())
				{
					GetFrinedList();
				}
			});
		}

    }

    public void GetReceivedMessageList()
    {
        Debug.Log("-----------------Get_Recieved_Message_List-----------------");

        // Fills received_message_indates, which the message readers and deletes index at 0.
        Backend.Social.Message.GetReceivedMessageList( (bro) =>
        {
            Debug.Log(bro);

			if (bro.IsSuccess()) // 성공했을경우 데이터 파싱 (bro.IsSuccess() : 통신 성공 유무)
			{

				// Here the list is cleared before parsing, but still only inside the success
				// branch, so a failure keeps the old entries.
				received_message_indates.Clear();
				JsonData jsondata = bro.GetReturnValuetoJSON();

				for (int i = 0; i < jsondata["rows"].Count; i++)
				{
					//인덱스를 통해서 반환하는 indate 값 - 사용자 인디케이터
					string indate = jsondata["rows"][i]["inDate"]["S"].ToString();
					Debug.Log(indate);
					received_message_indates.Add(indate);
				}
			}

        });
    }
	//----------

	public void GetReceivedMessage()
	{
		Debug.Log("-----------------GetReceivedMessage-----------------");



		// Reads only the first cached message and logs it; no cached state changes.
		if (received_message_indates.Count > 0)
		{

			Backend.Social.Message.GetReceivedMessage(received_message_indates[0], (bro) =>
			{
				Debug.Log(bro);
			});
		}
	}
	//-------
	public void GetSentMessageList()
	{
		Debug.Log("-----------------Get_SENT_Message_List-----------------");

		// Fills sent_message_indates on success, the same way the received list is filled.
		Backend.Social.Message.GetSentMessageList((bro) =>
		{
			Debug.Log(bro);

			if (bro.IsSuccess()) // 성공했을경우 데이터 파싱 (bro.IsSuccess() : 통신 성공 유무)
			{

				sent_message_indates.Clear();
				JsonData jsondata = bro.GetReturnValuetoJSON();

				for (int i = 0; i < jsondata["rows"].Count; i++)
				{
					//인덱스를 통해서 반환하는 indate 값 - 사용자 인디케이터
					string indate = jsondata["rows"][i]["inDate"]["S"].ToString();
					Debug.Log(indate);
					sent_message_indates.Add(indate);
				}
			}

		});
	}
	//---
	public void GetSentMessage()
	{
		Debug.Log("-----------------GetSentMessage-----------------");

		if (sent_message_indates.Count > 0)
		{

			// Logs the first sent message only.
			Backend.Social.Message.GetSentMessage(sent_message_indates[0], (bro) =>
			{
				Debug.Log(bro);
			});
		}
	}
	//-----------------------------------

	//-----------------------------------------
	public void SendMessage()
    {
        Debug.Log("-----------------Send_Message-----------------");

        // Sends the fixed text "hello" to the first cached gamer only.
        if (gamer_indates.Count>0)
        {
            string message = "hello";

            Backend.Social.Message.SendMessage(gamer_indates[0], message, (bro) =>
            {
                Debug.Log(bro);
            });
        }
    }

    public void DeleteReceivedMessage()
    {
        Debug.Log("-----------------Delete_ReceivedMessage-----------------");

        if (received_message_indates.Count > 0)
        {

            Debug.Log(received_message_indates[0]);

            Backend.Social.Message.DeleteReceivedMessage(received_message_indates[0], (bro) =>
            {
                Debug.Log(bro);

                // Until this refetch completes, index 0 still names the deleted message, so an
                // immediate second delete targets it again.
                if (bro.IsSuccess())    // 성공 했을때 리스트 갱신으로 삭제된 쪽지 indate 제거
                {
                    GetReceivedMessageList();
                }

            });
        }
    }


    public void DeleteSentMessage()
    {
        Debug.Log("-----------------Delete_SentMessage-----------------");

        if (sent_message_indates.Count > 0)
        {

            Debug.Log(sent_message_indates[0]);

            Backend.Social.Message.DeleteSentMessage(sent_message_indates[0], (bro) =>
            {
                Debug.Log(bro);

                // Same refresh pattern as DeleteReceivedMessage, applied to the sent list.
                if (bro.IsSuccess())    // 성공 했을때 리스트 갱신으로 삭제된 쪽지 indate 제거
                {
                    GetSentMessageList();
                }

            });
        }
    }

    // ------------------------------------*길드*-----------------------------------------

    public void CreateGuild()
    {
        Debug.Log("-----------------Create Guild-----------------");

        // The two keys are sent with guildName. The result is only logged, so userGuildExist and
        // mystatus stay as they were until GetMyGuild runs.
        Param param = new Param();
        param.Add("buf", 10);
        param.Add("thebackend", "hiyo");

        Backend.Social.Guild.CreateGuild(guildName, param, (bro) =>
        {
            Debug.Log(bro);
        });
    }

    public void GetGuildList()
    {
        Debug.Log("-----------------Get Guild List-----------------");

        Backend.Social.Guild.GetGuildList((guildList) =>
        {
            Debug.Log(guildList);

            // On success guild_indates is replaced and its count logged; on failure it keeps the
            // previous guilds.
            if (guildList.IsSuccess())
            {
                JsonData jsondata = guildList.GetReturnValuetoJSON();
                guild_indates.Clear();
                for (int i = 0; i < jsondata["rows"].Count; i++) {
                    string guildIndate = jsondata["rows"][i]["inDate"]["S"].ToString();
                    guild_indates.Add(guildIndate);
                }
                Debug.Log("guild Count : " + guild_indates.Count);
            }
        });
    }

    public void GetMyGuild()
    {
        Debug.Log("-----------------Get My Guild-----------------");

        Backend.Social.Guild.GetMyGuildInfo( (myguild) =>
        {
            Debug.Log(myguild);
            // Every result, success or failure, goes to setMyGuildStatus, so a failed lookup
            // resets mystatus to none.
            setMyGuildStatus(myguild);    // 유저의 길드 상태 cache
        });
    }

    // 유저의 길드 상태를 set하는 함수.
    private void setMyGuildStatus(BackEnd.BackendReturnObject myguild)
    {
        userGuildExist = myguild.IsSuccess();

        Debug.Log("userGuildExist: " + userGuildExist);

        if (userGuildExist)
        {
            JsonData jsondata = myguild.GetReturnValuetoJSON();

            // 내 길드의 indate
            myGuildIndate = jsondata["row"]["inDate"]["S"].ToString();

            // The vice-master list sits under an "L" key, and each element is an "M" map that
            // holds its own "S"-wrapped inDate.
            JsonData viceMasterList = jsondata["row"]["viceMasterList"]["L"];

            // Cleared only on success. After a failed lookup, viceMaster_indates keeps its old
            // entries while mystatus becomes none.
            viceMaster_indates.Clear();
            for(int i=0; i<viceMasterList.Count; i++)
            {
                string indate = viceMasterList[i]["M"]["inDate"]["S"].ToString();
                Debug.Log(indate);
                viceMaster_indates.Add(indate);
            }


            //내가 길드장?
            string masterInDate = jsondata["row"]["masterInDate"]["S"].ToString();
            // Master is checked before vice master, so an inDate found in both reads as master. If
            // myIndate was never set, both checks fail on these parsed strings and the player
            // reads as member.
            if (masterInDate.Equals(myIndate))
            {
                mystatus = GuildStatus.master;
            }
            else if (viceMaster_indates.Contains(myIndate)) //부마스터
            {
                mystatus = GuildStatus.viceMaster;
            }
            else
            {   // 그냥 길드원
                mystatus = GuildStatus.member;
            }
        }
        else
        {
            mystatus = GuildStatus.none;
        }

        Debug.Log("mystatus: " + mystatus.ToString());
    }

    public void GetGuildInfo() //해당 길드 인디케이터의 길드 정보 읽기
    {
        Debug.Log("-----------------Get Guild Info-----------------");

        if (guild_indates.Count > 0)
        {
            // Reads the first cached guild only and logs the response.
            Backend.Social.Guild.GetGuildInfo(guild_indates[0], (bro) =>
            {
                Debug.Log(bro);
            });
        }
    }

    public void GetGuildMemberList()
    {
        Debug.Log("-----------------Get Guild Member List-----------------");

        // myGuildIndate is set only by a successful GetMyGuild, so this call needs that to have
        // completed first.
        Backend.Social.Guild.GetGuildMemberList(myGuildIndate, (memberList) =>
        {
            Debug.Log(memberList);

            if (memberList.IsSuccess())
            {
                JsonData jsondata = memberList.GetReturnValuetoJSON();
                guild_member_indates.Clear();
                for (int i = 0; i < jsondata["rows"].Count; i++)
                {
                    string memberIndate = jsondata["rows"][i]["gamerInDate"]["S"].ToString();
                    guild_member_indates.Add(memberIndate);
                }
                Debug.Log("guild member Count : " + guild_member_indates.Count);
            }
        });
    }

    public void ApplyGuild()
    {
        Debug.Log("-----------------Apply Guild-----------------");

        for (int i = 0; i < guild_indates.Count; i++)
        {
            // One application is sent per cached guild, each logged in its own callback.
            Backend.Social.Guild.ApplyGuild(guild_indates[i], (bro) =>
            {
                Debug.Log(bro);
            });
        }
    }

    public void WithdrawGuild()
    {
        Debug.Log("-----------------Withdraw Guild-----------------");

        // Needs a prior successful GetMyGuild. On success GetMyGuild runs again, so the cached
        // guild state is re-read.
        if (userGuildExist)
        {
            Backend.Social.Guild.WithdrawGuild((bro) =>
            {
                Debug.Log(bro);

                if (bro.IsSuccess())
                {
                    GetMyGuild();
                }
            });
        }
    }

    public void ContributeGoods()
    {
        Debug.Log("-----------------Contribute Goods-----------------");

        if (userGuildExist)
        {
            // The three contributions are issued back to back, and each one re-checks
            // userGuildExist. Their responses arrive independently.
            ContributeGoods1();
            ContributeGoods2();
            ContributeGoods3();
        }
    }

    private void ContributeGoods1()
    {
        Debug.Log("-----------------Contribute Goods1-----------------");

        if (userGuildExist)
        {
            Backend.Social.Guild.ContributeGoods(goodsType.guildVault1, 10, (bro) =>
            {
                Debug.Log(bro);
            });
        }
    }

    private void ContributeGoods2()
    {
        Debug.Log("-----------------Contribute Goods2-----------------");

        if (userGuildExist)
        {
            Backend.Social.Guild.ContributeGoods(goodsType.guildVault2, 5, (bro) =>
            {
                Debug.Log(bro);
            });
        }
    }

    private void ContributeGoods3()
    {
        Debug.Log("-----------------Contribute Goods3-----------------");

        if (userGuildExist)
        {
            Backend.Social.Guild.ContributeGoods(goodsType.guildVault3, 3, (bro) =>
            {
                Debug.Log(bro);
            });
        }
    }

    public void UseGoods()
    {
        Debug.Log("-----------------useGoods1-----------------");
        if (userGuildExist)
        {
            // Passes guildVault1 and -3 unchanged; the response is only logged and no cached state
            // changes.
            Backend.Social.Guild.UseGoods(goodsType.guildVault1, -3, (callback) =>
            {
                Debug.Log(callback);
            });
        }
    }

    public void GetApplicants()
    {
        Debug.Log("-----------------Get Applicants-----------------");

        // The gate reads the cached mystatus, which reflects role changes only after GetMyGuild
        // runs again.
        if (mystatus == GuildStatus.viceMaster || mystatus == GuildStatus.master)
        {
            Backend.Social.Guild.GetApplicants((applicants) =>
            {
                Debug.Log(applicants);

                if (applicants.IsSuccess())
                {
                    JsonData jsondata = applicants.GetReturnValuetoJSON();
                    applicants_indates.Clear();
                    for (int i = 0; i < jsondata["rows"].Count; i++)
                    {
                        string applicantIndate = jsondata["rows"][i]["inDate"]["S"].ToString();
                        applicants_indates.Add(applicantIndate);
                    }
                    Debug.Log("applicants Count : " + applicants_indates.Count);
                }
            });
        }
    }

    public void ApproveApplicant()
    {
        Debug.Log("-----------------Approve Applicant-----------------");

        if ( mystatus == GuildStatus.viceMaster || mystatus == GuildStatus.master)
        {
            // 0 번째 캐시되어 있는 신청자
            if (applicants_indates.Count > 0)
            {
                // Approves the first cached applicant. applicants_indates is not refreshed here,
                // so a repeat call sends the same inDate until GetApplicants runs.
                Backend.Social.Guild.ApproveApplicant(applicants_indates[0], (bro) =>
                {
                    Debug.Log(bro);
                });
            }
        }
    }

    public void RejectApplicant()
    {
        Debug.Log("-----------------Reject Applicant-----------------");

        if (mystatus == GuildStatus.viceMaster || mystatus == GuildStatus.master)
        {
            // 0 번째 캐시되어 있는 신청자
            if (applicants_indates.Count > 0)
            {
                // Also uses the first cached applicant without refreshing the list.
                Backend.Social.Guild.RejectApplicant(applicants_indates[0], (bro) =>
                {
                    Debug.Log(bro);
                });
            }
        }
    }

    public void ExpelMember()
    {
        Debug.Log("-----------------Expel Member-----------------");

        if (mystatus == GuildStatus.viceMaster || mystatus == GuildStatus.master)
        {
            // 0 번째 캐시되어 있는 멤버
            if (guild_member_indates.Count > 0)
            {
                // Expels the first cached member; guild_member_indates is refreshed only by
                // GetGuildMemberList.
                Backend.Social.Guild.ExpelMember(guild_member_indates[0], (bro) =>
                {
                    Debug.Log(bro);
                });
            }
        }
    }

    public void ModifyGuild()
    {
        Debug.Log("-----------------Modify Guild-----------------");

        if (mystatus == GuildStatus.master)
        {
            Param param = new Param();
            // Only master rank reaches this; "buf" is set to 100 and sent as the modification.
            param.Add("buf", 100);

            Backend.Social.Guild.ModifyGuild(param, (bro) =>
            {
                Debug.Log(bro);
            });
        }
    }

    public void NominateMaster()    // 해당 길드원을 길드장으로 임명
    {
        Debug.Log("-----------------Nominate Master-----------------");

        if (mystatus == GuildStatus.master && guild_member_indates.Count > 0)
        {
            Debug.Log(guild_member_indates[0]);

            Backend.Social.Guild.NominateMaster(guild_member_indates[0], (bro) =>
            {
                Debug.Log(bro);

                // A successful hand-over re-runs GetMyGuild, so mystatus is recomputed from the
                // new masterInDate.
                if (bro.IsSuccess())
                {
                    GetMyGuild();
                }
            });
        }
    }

    public void NominateViceMaster()
    {
        Debug.Log("-----------------Nominate Vice Master-----------------");

        if (mystatus == GuildStatus.master)
        {
            // Issues one nomination per cached member, each logged in its own callback.
            for (int i = 0; i < guild_member_indates.Count; i++)
            {
                Backend.Social.Guild.NominateViceMaster(guild_member_indates[i], (bro) =>
                {
                    Debug.Log(bro);
                });
            }
        }
    }

    public void ReleaseViceMaster()
    {
        Debug.Log("-----------------Release Vice Master-----------------");

        if (mystatus == GuildStatus.master)
        {
            if (viceMaster_indates.Count > 0)
            {
                // Releases the first cached vice master; viceMaster_indates is rebuilt only when
                // GetMyGuild succeeds.
                Backend.Social.Guild.ReleaseViceMaster(viceMaster_indates[0], (bro) =>
                {
                    Debug.Log(bro);
                });
            }
        }
    }
}
