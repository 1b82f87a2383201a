/*
 * Exercises the BackEnd social APIs from a MonoBehaviour. On Start it logs in with a custom id,
 * signing up if the login fails, and stores the user's inDate. Public methods then call the
 * friend, message and guild endpoints, each of which returns its result at once, and they log
 * every result. List methods cache the inDate strings from the response rows in List fields, and
 * action methods work on the first entry or on every entry of those caches, so a list method has
 * to run first or its action does nothing. GetMyGuild sets mystatus, which gates the master and
 * vice-master actions; it starts as none.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using LitJson;
using BackEnd;
using BackEnd.Util;
using UnityEngine;

/// <summary>
/// Backend Social Test¿ë Ω∫≈©∏≥∆Æ
/// BaaS~Social∏¶ ≈◊Ω∫∆Æ«œ¿⁄.
/// </summary>
public class SocialTest_sync : MonoBehaviour
{
    /// <summary>
    /// Set by getMyIndate after a successful login, and compared in setMyGuildStatus to decide
    /// master or vice-master; it stays null until then.
    /// </summary>
    string myIndate;
    /// <summary>
    /// True only when the latest GetMyGuildInfo call succeeded; it gates withdrawal and every goods
    /// call.
    /// </summary>
    bool userGuildExist;
    /// <summary>
    /// Guild inDate taken from the latest successful GetMyGuild; GetGuildMemberList sends it as is,
    /// null before then.
    /// </summary>
    string myGuildIndate;
    enum GuildStatus { none, member, viceMaster, master };
    /// <summary>
    /// Defaults to none, the first member, so every role-gated method does nothing until GetMyGuild
    /// has run.
    /// </summary>
    GuildStatus mystatus;

    /// <summary>
    /// id and pw feed customLogin; nickname is the name that GetGamerIndateByNickname searches for.
    /// </summary>
    string id = "customid";
    string pw = "YOUR_PASSWORD";
    string nickname = "customid2";

    /// <summary>
    /// Filled by GetGamerIndateByNickname; RequestFriend uses every entry and SendMessage only the
    /// first.
    /// </summary>
    List<string> gamer_indates = new List<string>();
    /// <summary>
    /// Message inDate caches, each replaced wholesale by its list call and read at index 0 by the
    /// get and delete calls.
    /// </summary>
    List<string> received_message_indates = new List<string>();
    List<string> sent_message_indates = new List<string>();

    /// <summary>
    /// Friend caches filled by the Save methods; revoke, accept, reject and break each act on entry
    /// 0 only.
    /// </summary>
    List<string> received_request_list = new List<string>();
    List<string> sent_request_list = new List<string>();
    List<string> friend_list = new List<string>();

    /// <summary>
    /// Public fields of a MonoBehaviour, so Unity serializes them and values set in the Inspector
    /// replace these initial values.
    /// </summary>
    public string guildName = "guildname";
    public List<string> guild_indates = new List<string>();
    public List<string> guild_member_indates = new List<string>();
    public List<string> applicants_indates = new List<string>();
    public List<string> viceMaster_indates = new List<string>();

    /// <summary>
    /// Filled by GetGuildList in the same index order as guild_indates.
    /// </summary>
    List<Guild> guilds = new List<Guild>();

    /// <summary>
    /// Holds one guild row; the constructor widens the short member count to an int.
    /// </summary>
    public class Guild
    {
        string guildName;
        string guildIndate;
        int memberCount;

        public Guild(string name, string indate, short count)
        {
            guildName = name;
            guildIndate = indate;
            memberCount = count;
        }
    }

    /// <summary>
    /// Either path ends in backendCallback, so login runs once whether or not the SDK was already
    /// initialized.
    /// </summary>
    void Start()
    {
        if (!Backend.IsInitialized)
        {
            Backend.Initialize(backendCallback);
        }
        else
        {
            backendCallback();
        }
    }

    /// <summary>
    /// Rechecks IsInitialized because this also runs as the Initialize callback after an attempt
    /// that may have failed; on failure nothing follows.
    /// </summary>
    void backendCallback()
    {
        if (Backend.IsInitialized)
        {
            customLogin(id);
        }
        else
        {
            // backend √ ±‚»≠ Ω«∆–
        }
    }

    /// <summary>
    /// ¿Ãπ˘ customSignup ¡¯«‡«‘, ¥Áø¨«— µ• ¿Ã ∞˙¡§ ¿Ã ¡¯«‡µ«æÓæﬂ ±««— πﬂ±√µ»¥Ÿ..ø©±‚ø°º≠ πﬂ±√ø¨ª Õ
    /// </summary>
    public void customLogin(string id)
    {

        // Any failed login, whatever the cause, falls back to CustomSignUp with the same
        // credentials; the inDate is fetched only if the last call succeeded.
        BackendReturnObject bro = Backend.BMember.CustomLogin(id, pw);
        if (bro.IsSuccess() == false)
        {
            Debug.Log(bro);
            bro = Backend.BMember.CustomSignUp(id, pw);
        }
        Debug.Log(bro);
        if (bro.IsSuccess())
        {
            getMyIndate();
        }
    }

    void getMyIndate()
    {
        BackendReturnObject BRO = Backend.BMember.GetUserInfo();
        Debug.Log(BRO.GetReturnValue());
        JsonData json = BRO.GetReturnValuetoJSON();
        // Reads row.inDate directly, without the S type key that the Social responses below wrap
        // each field in.
        myIndate = json["row"]["inDate"].ToString();
        Debug.Log(myIndate);
    }

    // ¿ŒµŒ∏¶ ≈Î«ÿ, «ı¿Á ∑Œ±◊¿Œ«— ¿Ø¿˙¿« indate ∏ÆΩ∫∆Æ∑Œ ∫Ø»Ø
    public void GetGamerIndateByNickname()
    {
        Debug.Log("-----------------Get_GamerIndate_ByNickname-----------------");
        // Each returned field is an object keyed by its type, S for string, so inDate is read as
        // ["inDate"]["S"].
        BackendReturnObject BRO = Backend.Social.GetGamerIndateByNickname(nickname);
        Debug.Log(BRO);
        if (BRO.IsSuccess())
        {
            JsonData json = BRO.GetReturnValuetoJSON();
            // Cleared only after a successful call, so a failed search keeps the previous matches.
            gamer_indates.Clear();
            for (int i = 0; i < json["rows"].Count; ++i)
            {
                string gamerIndate = json["rows"][i]["inDate"]["S"].ToString();
                Debug.Log(gamerIndate);
                gamer_indates.Add(gamerIndate);
            }
        }
    }

    public void GetReceivedRequestList()
    {
        Debug.Log("-----------------GetReceivedRequestList-----------------");
        BackendReturnObject BRO = Backend.Social.Friend.GetReceivedRequestList();
        Debug.Log(BRO);
        if (BRO.IsSuccess())
        {
            SaveReceivedRequestList(BRO.GetReturnValuetoJSON());
        }
    }

    /// <summary>
    /// Each row is read in its own try block, so a row that throws is logged and skipped; with
    /// three rows and the second bad, the list ends with two entries.
    /// </summary>
    public void SaveReceivedRequestList(JsonData data)
    {
        received_request_list.Clear();
        for (int i = 0; i < data["rows"].Count; ++i)
        {
            try
            {
                string friendIndate = data["rows"][i]["inDate"]["S"].ToString();
                Debug.Log(friendIndate);
                received_request_list.Add(friendIndate);
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }
        }
    }

    // √÷±Ÿø° ∫∏≥Ω ƒ£±∏ ø‰√ª ∏ÆΩ∫∆Æ∏¶ List ø£ «ÿ µŒ±‚∑Œ«—¥Ÿ
    public void GetSentRequestList()
    {
        Debug.Log("-----------------GetSentRequestList-----------------");
        BackendReturnObject BRO = Backend.Social.Friend.GetSentRequestList();
        Debug.Log(BRO);
        if (BRO.IsSuccess())
        {
            SaveSentRequestList(BRO.GetReturnValuetoJSON());
        }
    }

    /// <summary>
    /// Same per-row skipping as SaveReceivedRequestList, applied to the sent-request cache.
    /// </summary>
    public void SaveSentRequestList(JsonData data)
    {
        sent_request_list.Clear();
        for (int i = 0; i < data["rows"].Count; ++i)
        {
            try
            {
                string friendIndate = data["rows"][i]["inDate"]["S"].ToString();
                Debug.Log(friendIndate);
                sent_request_list.Add(friendIndate);
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }
        }
    }

    /// <summary>
    /// Sends one request per cached gamer inDate and logs each result; an empty cache sends
    /// nothing.
    /// </summary>
    public void RequestFriend()
    {
        Debug.Log("-----------------Request_Friend-----------------");
        for (int i = 0; i < gamer_indates.Count; ++i)
        {
            Debug.Log(gamer_indates[i]);
            Debug.Log(Backend.Social.Friend.RequestFriend(gamer_indates[i]));
        }
    }

    public void RevokeSentRequest()
    {
        Debug.Log("-----------------RevokeSentRequest-----------------");
        // Only the first cached request is revoked, and the cache is not updated, so a repeat call
        // targets the same inDate.
        if (sent_request_list.Count > 0)
        {
            Debug.Log(sent_request_list[0]);
            Debug.Log(Backend.Social.Friend.RevokeSentRequest(sent_request_list[0]));
        }
    }

    public void AcceptFriend()
    {
        // Refreshes the cache first so the first pending request on the server is accepted; if the
        // refresh fails, the old cache is used.
        GetReceivedRequestList();
        Debug.Log("-----------------Accept_Friend-----------------");
        if (received_request_list.Count > 0)
        {
            Debug.Log(Backend.Social.Friend.AcceptFriend(received_request_list[0]));
        }
    }

    public void RejectFriend()
    {
        // Also refreshes before acting, then rejects only the first pending request.
        GetReceivedRequestList();
        Debug.Log("-----------------Reject_Friend-----------------");
        if (received_request_list.Count > 0)
        {
            Debug.Log(Backend.Social.Friend.RejectFriend(received_request_list[0]));
        }
    }


    // ƒ£±∏ ∏ÆΩ∫∆Æ∏¶ List ø£ «ÿ µŒ±‚∑Œ «—¥Ÿ
    public void GetFrinedList()
    {
        Debug.Log("-----------------Get_Frined_List-----------------");
        BackendReturnObject BRO = Backend.Social.Friend.GetFriendList();
        Debug.Log(BRO);
        if (BRO.IsSuccess())
        {
            SaveFrinedList(BRO.GetReturnValuetoJSON());
        }
    }

    /// <summary>
    /// Unlike the request Save methods there is no per-row try, so a row that throws ends the loop
    /// with the list partly filled and the exception passes to the caller.
    /// </summary>
    public void SaveFrinedList(JsonData data)
    {
        friend_list.Clear();
        for (int i = 0; i < data["rows"].Count; ++i)
        {
            string friendIndate = data["rows"][i]["inDate"]["S"].ToString();
            friend_list.Add(friendIndate);
        }
    }

    public void BreakFriend()
    {
        Debug.Log("-----------------Break_Friend-----------------");
        // Acts on the first friend from the latest GetFrinedList; nothing happens if that was
        // never called.
        if (friend_list.Count > 0)
        {
            Debug.Log(Backend.Social.Friend.BreakFriend(friend_list[0]));
        }
    }

    // ¿⁄Ω≈ø°∞‘ ¿‘æÓµ» ∏ﬁΩ√¡ˆ ∏ÆΩ∫∆Æ∏¶ List ø£ «ÿ µŒ±‚∑Œ«—¥Ÿ
    public void GetReceivedMessageList()
    {
        Debug.Log("-----------------Get_Recieved_Message_List-----------------");
        BackendReturnObject BRO = Backend.Social.Message.GetReceivedMessageList();
        Debug.Log(BRO);
        if (BRO.IsSuccess())
        {
            // Cleared before parsing, so the cache holds only the latest successful response.
            received_message_indates.Clear();
            JsonData json = BRO.GetReturnValuetoJSON();
            for (int i = 0; i < json["rows"].Count; ++i)
            {
                string messageIndate = json["rows"][i]["inDate"]["S"].ToString();
                received_message_indates.Add(messageIndate);
            }
            Debug.Log(received_message_indates.Count);
        }
    }

    public void GetReceivedMessage()
    {
        Debug.Log("-----------------GetReceivedMessage-----------------");
        // Needs GetReceivedMessageList first; it reads the isRead flag of the first cached
        // message.
        if (received_message_indates.Count > 0)
        {
            BackendReturnObject BRO = Backend.Social.Message.GetReceivedMessage(received_message_indates[0]);
            Debug.Log(BRO);
            // Parsing is wrapped so that a failed call or a response without row.isRead is logged
            // instead of thrown.
            try
            {
                JsonData json = BRO.GetReturnValuetoJSON();
                Debug.Log(json["row"]["isRead"]["BOOL"]);
            }
            catch(Exception e)
            {
                Debug.Log(e.ToString());
            }
        }
    }

    // ¿⁄Ω≈¿Ã ∫∏≥Ω ∏ﬁΩ√¡ˆ¿« ∏ÆΩ∫∆Æ∏¶ List ø£ «ÿ µŒ±‚∑Œ«—¥Ÿ
    public void GetSentMessageList()
    {
        Debug.Log("-----------------Get_SENT_Message_List-----------------");
        BackendReturnObject BRO = Backend.Social.Message.GetSentMessageList();
        Debug.Log(BRO);
        if (BRO.IsSuccess())
        {
            sent_message_indates.Clear();
            JsonData json = BRO.GetReturnValuetoJSON();
            for (int i = 0; i < json["rows"].Count; ++i)
            {
                string messageIndate = json["rows"][i]["inDate"]["S"].ToString();
                sent_message_indates.Add(messageIndate);
            }
            Debug.Log(sent_message_indates.Count);
        }
    }

    public void GetSentMessage()
    {
        Debug.Log("-----------------GetSentMessage-----------------");
        if (sent_message_indates.Count > 0)
        {
            // Fetches the first sent message from the cache built by GetSentMessageList.
            Debug.Log(sent_message_indates[0]);
            Debug.Log(Backend.Social.Message.GetSentMessage(sent_message_indates[0]));
        }
    }


    public void SendMessage()
    {
        Debug.Log("-----------------Send_Message-----------------");
        // Messages the first cached gamer; the 12-character contents length is logged before
        // sending.
        if (gamer_indates.Count > 0)
        {
            string contents = "123456789012";
            Debug.Log("contents lenght " + contents.Length);
            Debug.Log(Backend.Social.Message.SendMessage(gamer_indates[0], contents));
        }
    }

    public void DeleteReceivedMessage()
    {
        Debug.Log("-----------------Delete_ReceivedMessage-----------------");
        // Deletes the first cached received message without removing it from the cache, so a
        // second call repeats the same inDate.
        if (received_message_indates.Count > 0)
        {
            Debug.Log(received_message_indates[0]);
            Debug.Log(Backend.Social.Message.DeleteReceivedMessage(received_message_indates[0]));
        }
    }

    public void DeleteSentMessage()
    {
        Debug.Log("-----------------Delete_SentMessage-----------------");
        // Same as DeleteReceivedMessage, but for the sent-message cache.
        if (sent_message_indates.Count > 0)
        {
            Debug.Log(sent_message_indates[0]);
            Debug.Log(Backend.Social.Message.DeleteSentMessage(sent_message_indates[0]));
        }
    }

    public void CreateGuild()
    {
        Debug.Log("-----------------Create Guild-----------------");
        // The Param holds two extra key-value pairs sent with the creation request; guildName
        // comes from the serialized field.
        Param param = new Param();
        param.Add("buf", 10);
        param.Add("thebackend", "hiyo");

        Debug.Log(guildName);
        Debug.Log(Backend.Social.Guild.CreateGuild(guildName, param));
    }

    public void GetGuildList()
    {
        Debug.Log("-----------------Get Guild List-----------------");
        BackendReturnObject BRO = Backend.Social.Guild.GetGuildList();
        Debug.Log(BRO);
        if (BRO.IsSuccess())
        {
            JsonData json = BRO.GetReturnValuetoJSON();
            // Both caches are cleared together so that guilds[i] and guild_indates[i] stay
            // aligned.
            guilds.Clear();
            guild_indates.Clear();
            for (int i = 0; i < json["rows"].Count; ++i)
            {
                string guildIndate = json["rows"][i]["inDate"]["S"].ToString();
                // This local hides the guildName field, so the field is not changed.
                string guildName = json["rows"][i]["guildName"]["S"].ToString();
                // memberCount comes as an N-typed string; short.Parse throws on non-numeric text
                // or values above 32767, which aborts the loop.
                short count = short.Parse(json["rows"][i]["memberCount"]["N"].ToString());
                Guild guild = new Guild(guildName, guildIndate, count);
                guilds.Add(guild);
                guild_indates.Add(guildIndate);
            }
            Debug.Log(guild_indates.Count);
        }
    }

    public void GetMyGuild()
    {
        Debug.Log("-----------------Get My Guild-----------------");
        BackendReturnObject myguild = Backend.Social.Guild.GetMyGuildInfo();
        Debug.Log(myguild);
        // Called whether or not the fetch succeeded, since failure itself sets the status to none.
        setMyGuildStatus(myguild);
    }

    void setMyGuildStatus(BackendReturnObject myguild)
    {
        // On failure only mystatus changes; myGuildIndate and viceMaster_indates keep their
        // earlier values.
        userGuildExist = myguild.IsSuccess();
        if (userGuildExist)
        {
            JsonData json = myguild.GetReturnValuetoJSON();
            myGuildIndate = json["row"]["inDate"]["S"].ToString();
            // viceMasterList is an L list of M maps, each holding an inDate object.
            JsonData v_member_indates = json["row"]["viceMasterList"]["L"];
            viceMaster_indates.Clear();
            for (int i = 0; i < v_member_indates.Count; ++i)
            {
                string viceMaster_indate = v_member_indates[i]["M"]["inDate"]["S"].ToString();
                Debug.Log(viceMaster_indate);
                viceMaster_indates.Add(viceMaster_indate);
            }
            string masterInDate = json["row"]["masterInDate"]["S"].ToString();
            // Master is checked before the vice list: if masterInDate equals myIndate the status
            // is master, if myIndate is only in the vice list it is viceMaster, otherwise member.
            if (masterInDate.Equals(myIndate))
            {
                mystatus = GuildStatus.master;
            }
            else if (viceMaster_indates.Contains(myIndate))
            {
                mystatus = GuildStatus.viceMaster;
            }
            else
            {
                mystatus = GuildStatus.member;
            }
        }
        else
        {
            mystatus = GuildStatus.none;
        }
        Debug.Log("mystatus: " + mystatus.ToString());
    }

    public void GetGuildInfo()
    {
        Debug.Log("-----------------Get Guild Info-----------------");
        // Shows details for the first guild from the latest GetGuildList.
        if (guild_indates.Count > 0)
        {
            Debug.Log(Backend.Social.Guild.GetGuildInfo(guild_indates[0]));
        }
    }

    public void GetGuildMemberList()
    {
        Debug.Log("-----------------Get Guild Member List-----------------");
        // Needs a prior successful GetMyGuild for myGuildIndate; member rows carry gamerInDate
        // rather than inDate.
        BackendReturnObject BRO = Backend.Social.Guild.GetGuildMemberList(myGuildIndate);
        Debug.Log(BRO);
        if (BRO.IsSuccess())
        {
            JsonData json = BRO.GetReturnValuetoJSON();
            guild_member_indates.Clear();
            for (int i = 0; i < json["rows"].Count; ++i)
            {
                string guildMember_indate = json["rows"][i]["gamerInDate"]["S"].ToString();
                guild_member_indates.Add(guildMember_indate);
            }
            Debug.Log("guild member Count : " + guild_member_indates.Count);
        }
    }

    public void ApplyGuild()
    {
        Debug.Log("-----------------Apply Guild-----------------");
        // Applies to every cached guild and logs each result; an empty cache applies to none.
        for (int i = 0; i < guild_indates.Count; ++i)
        {
            Debug.Log(Backend.Social.Guild.ApplyGuild(guild_indates[i]));
        }
    }

    public void WithdrawGuild()
    {
        Debug.Log("-----------------Withdraw Guild-----------------");
        if (userGuildExist)
        {
            BackendReturnObject BRO = Backend.Social.Guild.WithdrawGuild();
            Debug.Log(BRO);
            if (BRO.IsSuccess())
            {
                // Refreshes the guild state after leaving, so userGuildExist and mystatus follow
                // the server.
                GetMyGuild();
            }
        }
    }


    public void ContributeGoods()
    {
        Debug.Log("-----------------Contribute Goods-----------------");
        // Runs the three contributions in order; each one checks membership again on its own.
        if (userGuildExist)
        {
            ContributeGoods1();
            ContributeGoods2();
            ContributeGoods3();
        }
    }

    void ContributeGoods1()
    {
        Debug.Log("-----------------Contribute Goods1-----------------");
        if (userGuildExist)
        {
            // Contributes 10 gold.
            Debug.Log(Backend.Social.Guild.ContributeGoods(goodsType.gold, 10));
        }
    }

    void ContributeGoods2()
    {
        Debug.Log("-----------------Contribute Goods2-----------------");
        if (userGuildExist)
        {
            // Contributes 5 point.
            Debug.Log(Backend.Social.Guild.ContributeGoods(goodsType.point, 5));
        }
    }

    void ContributeGoods3()
    {
        Debug.Log("-----------------Contribute Goods3-----------------");
        if (userGuildExist)
        {
            // Contributes 3 gem.
            Debug.Log(Backend.Social.Guild.ContributeGoods(goodsType.gem, 3));
        }
    }

    public void UseGoods()
    {
        Debug.Log("-----------------useGoods1-----------------");
        if (userGuildExist)
        {
            // Passes an amount of -3 for gold.
            Debug.Log(Backend.Social.Guild.UseGoods(goodsType.gold, -3));
        }
    }

    // ≈◊Ω∫∆Æ
    public void GetApplicants()
    {
        Debug.Log("-----------------Get Applicants-----------------");
        // Only a master or vice-master fetches applicants; any other status leaves the cache
        // unchanged.
        if (mystatus == GuildStatus.viceMaster || mystatus == GuildStatus.master)
        {
            BackendReturnObject BRO = Backend.Social.Guild.GetApplicants();
            Debug.Log(BRO);
            if (BRO.IsSuccess())
            {
                JsonData json = BRO.GetReturnValuetoJSON();
                applicants_indates.Clear();
                for (int i = 0; i < json["rows"].Count; ++i)
                {
                    string applicants_indate = json["rows"][i]["inDate"]["S"].ToString();
                    applicants_indates.Add(applicants_indate);
                }
                Debug.Log("applicants Count : " + applicants_indates.Count);
            }
        }
    }

    // ≈◊Ω∫∆Æ
    public void ApproveApplicant()
    {
        Debug.Log("-----------------Approve Applicant-----------------");
        if (mystatus == GuildStatus.viceMaster || mystatus == GuildStatus.master)
        {
            // Approves the first cached applicant from the latest GetApplicants.
            if (applicants_indates.Count > 0)
            {
                Debug.Log(Backend.Social.Guild.ApproveApplicant(applicants_indates[0]));
            }
        }
    }

    // ≈◊Ω∫∆Æ
    public void RejectApplicant()
    {
        Debug.Log("-----------------Reject Applicant-----------------");
        if (mystatus == GuildStatus.viceMaster || mystatus == GuildStatus.master)
        {
            // Rejects the first cached applicant; the cache is not updated afterwards.
            if (applicants_indates.Count > 0)
            {
                Debug.Log(Backend.Social.Guild.RejectApplicant(applicants_indates[0]));
            }
        }
    }

    public void ExpelMember()
    {
        Debug.Log("-----------------Expel Member-----------------");
        if (mystatus == GuildStatus.viceMaster || mystatus == GuildStatus.master)
        {
            // Expels whoever is first in the latest GetGuildMemberList result.
            if (guild_member_indates.Count > 0)
            {
                Debug.Log(guild_member_indates[0]);
                Debug.Log(Backend.Social.Guild.ExpelMember(guild_member_indates[0]));
            }
        }
    }

    public void ModifyGuild()
    {
        Debug.Log("-----------------Modify Guild-----------------");
        // Only the master may modify; the Param sets buf to 100.
        if (mystatus == GuildStatus.master)
        {
            Param param = new Param();
            param.Add("buf", 100);
            Debug.Log(Backend.Social.Guild.ModifyGuild(param));
        }
    }

    public void NominateMaster()
    {
        Debug.Log("-----------------Nominate Master-----------------");
        // Needs master status and a loaded member list; the first member becomes master.
        if (mystatus == GuildStatus.master && guild_member_indates.Count > 0)
        {
            Debug.Log(guild_member_indates[0]);
            BackendReturnObject BRO = Backend.Social.Guild.NominateMaster(guild_member_indates[0]);
            Debug.Log(BRO);
            if (BRO.IsSuccess())
            {
                // Refreshes mystatus after handing over, so master-only methods stop working once
                // this user is no longer master.
                GetMyGuild(); // guild mystatusºº∆√
            }
        }
    }

    public void NominateViceMaster()
    {
        Debug.Log("-----------------Nominate Vice Master-----------------");
        if (mystatus == GuildStatus.master)
        {
            // Nominates every cached member in turn and logs each result.
            for (int i = 0; i < guild_member_indates.Count; ++i)
            {
                Debug.Log(guild_member_indates[i]);
                Debug.Log(Backend.Social.Guild.NominateViceMaster(guild_member_indates[i]));
            }
        }
    }

    public void ReleaseViceMaster()
    {
        Debug.Log("-----------------Release Vice Master-----------------");
        if (mystatus == GuildStatus.master)
        {
            Debug.Log("-----------------viceMaster_indates-----------------");
            // Releases the first vice-master recorded by the latest successful GetMyGuild.
            if (viceMaster_indates.Count > 0)
            {
                Debug.Log(viceMaster_indates[0]);
                Debug.Log(Backend.Social.Guild.ReleaseViceMaster(viceMaster_indates[0]));
            }
        }
    }

}
