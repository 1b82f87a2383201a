/*
 * Drives the server test panels of Scene_90_ServerTest through the hosted engine. Each test loads
 * the scene, presses panel buttons by name, and checks one of three things: the lines the panels
 * logged, their fields read by reflection, or the saved server file. Press records the log length
 * before a command, so a test sees only what that one press logged. Many tests switch accounts
 * inside one panel. The order of logins matters, because each press acts as whoever logged in
 * last, and fields such as myIndate hold the value from the most recent login.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using BackEnd;
using GooglePlayGames;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>The server test panels of the first commit, on their own host scene.</summary>
public class ServerTestTests : HostedGameTest
{
    /// <summary>Opens the scene; at Start the panels log in with the fixed test account "customid".</summary>
    void Open()
    {
        // Loading the scene again gives each test fresh panels. The short wait lets their Start
        // methods finish the login before anything is pressed.
        Engine.LoadSceneNow("Scene_90_ServerTest");
        Run("wait 0.1");
    }

    /// <summary>Presses a panel's button and returns the lines it logged.</summary>
    static List<string> Press(string command)
    {
        // Takes the count before the press and skips that many lines afterwards. For example, with
        // 40 lines logged and three new ones, Skip(40) yields just those three.
        int from = Engine.Log.Count;
        Run("press " + command);
        // The lock matters because callbacks can append to the log from other threads, as WaitFor
        // notes for the thread pool, while the new lines are being copied.
        lock (Engine.Log)
        {
            return Engine.Log.Skip(from).ToList();
        }
    }

    /// <summary>
    /// Reads an instance field, public or private, from the first live component whose class name
    /// equals type. If no such component is live or the field is missing, it throws and the test
    /// fails.
    /// </summary>
    static T Field<T>(string type, string name)
    {
        var script = Engine.Live<Component>().First(c => c.GetType().Name == type);
        return (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(script);
    }

    /// <summary>Another player (on another device): an account with a nickname, which no panel sets.
    /// Leaves that player logged in; returns their inDate.</summary>
    static string Player(string id, string pw)
    {
        // Signing up logs this player in, so the nickname is created for them. The nickname equals
        // the id, which lets a panel find the player by nickname. Only the sign-up result is
        // asserted; the nickname call's result is not checked.
        var bro = Backend.BMember.CustomSignUp(id, pw);
        Assert.True(bro.IsSuccess());
        Backend.BMember.CreateNickname(true, id);
        return bro.GetInDate();
    }

    /// <summary>Waits for a result of the Google sample's callback, which runs on the thread pool, then runs a frame.</summary>
    static void WaitFor(Func<bool> done)
    {
        // Polls every 5 ms for at most ten seconds. The final check is asserted, so a timeout
        // fails the test instead of hanging it.
        var until = DateTime.UtcNow.AddSeconds(10);
        while (!done() && DateTime.UtcNow < until)
        {
            Thread.Sleep(5);
        }
        Assert.True(done());
        // The extra frame lets main-thread code that reacts to the callback run before the test
        // reads its effects.
        Run("wait 0.02");
    }

    [Fact]
    public void GameDataTestSignsUpThenInsertsUpdatesAndDeletesARow()
    {
        Open();
        // Opening the scene alone signs up customid with status 201 and finds its nickname already
        // set.
        Assert.Contains(Engine.Log, l => l.StartsWith("CustomSignup: StatusCode : 201"));
        Assert.Contains("NickName is NOT null which is customid", Engine.Log);

        Press("GameDataTest GameInfoInsert");
        // The panel keeps the inserted row's inDate in a private field. The later read, update and
        // delete all target that one row.
        string row = Field<string>("GameDataTest", "Indate");
        var read = Press("GameDataTest GetContentsByIndate");
        // The row must match on its own inDate as well as on the score 200 and the list 400, 500,
        // 600 written by the insert. A row left over from another insert therefore cannot satisfy
        // the check.
        Assert.Contains(read, l => l.Contains("\"inDate\":{\"S\":\"" + row + "\"}") && l.Contains("\"score\":{\"S\":\"200\"}")
            && l.Contains("\"list_num\":{\"L\":[{\"N\":\"400\"},{\"N\":\"500\"},{\"N\":\"600\"}]}"));

        Assert.Contains("StatusCode : 204 Message : Success ReturnValue : ", Press("GameDataTest GameInfoUpdate"));
        // After the update returns 204, reading the same row shows score 8.
        Assert.Contains(Press("GameDataTest GetContentsByIndate"), l => l.Contains("\"score\":{\"S\":\"8\"}"));
        Assert.Contains("StatusCode : 204 Message : Success ReturnValue : ", Press("GameDataTest GameInfoDelete"));
        // Once the row is deleted, reading by the same inDate logs that there is no data.
        Assert.Contains("there is no data", Press("GameDataTest GetContentsByIndate"));
        Assert.Contains("StatusCode : 204 Message : Success ReturnValue : ", Press("GameDataTest InsertLog"));
    }

    [Fact]
    public void GameDataTestSavesTheChartsAndReadsThemBack()
    {
        Open();
        // Agree is set to 1 first, so the check below can see that the press reset it to 0.
        PlayerPrefs.SetInt("Agree", 1);
        var lines = Press("GameDataTest GetChartAndSave");
        string saved = PlayerPrefs.GetString("StageData");
        // The saved chart holds 1000 rows, and the press's last logged line is exactly the saved
        // string.
        Assert.Equal(1000, JsonMapper.ToObject(saved)["rows"].Count);
        Assert.Equal(saved, lines.Last());
        Assert.Equal(0, PlayerPrefs.GetInt("Agree"));

        // The callback form only raises a flag; Update saves the chart on the next frame.
        PlayerPrefs.DeleteAll();
        // DeleteAll clears the saved string first. It can only come back if the callback path
        // saved it again, and it must equal the blocking path's result exactly.
        lines = Press("GameDataTest AGetChartSave");
        Assert.Equal(saved, PlayerPrefs.GetString("StageData"));
        Assert.Equal(saved, lines.Last());
    }

    [Fact]
    public void SocialTestSyncBefriendsTheOtherAccountAndSendsItAMessage()
    {
        Open();
        // customid2 is a player the server's settings hold, made earlier on another device.
        Run("press SocialTest_sync customLogin customid2");
        // Logging in as customid2 first records its inDate. The next login then overwrites
        // myIndate with customid's, so both values are copied out here for the list checks.
        string b = Field<string>("SocialTest_sync", "myIndate");
        Run("press SocialTest_sync customLogin customid");
        string a = Field<string>("SocialTest_sync", "myIndate");
        // Looks up the other player's inDate by nickname; RequestFriend sends the request to that
        // player.
        Run("press SocialTest_sync GetGamerIndateByNickname");
        Assert.Contains("StatusCode : 204 Message : Success ReturnValue : ", Press("SocialTest_sync RequestFriend"));
        Run("press SocialTest_sync GetSentRequestList");
        // The sent-request list holds exactly one entry: customid2's inDate.
        Assert.Equal(new[] { b }, Field<List<string>>("SocialTest_sync", "sent_request_list"));

        Run("press SocialTest_sync customLogin customid2");
        // The accept runs as customid2, the player who received the request.
        Assert.Contains("StatusCode : 204 Message : Success ReturnValue : ", Press("SocialTest_sync AcceptFriend"));
        Run("press SocialTest_sync GetFrinedList");
        // customid2's friend list then holds only customid.
        Assert.Equal(new[] { a }, Field<List<string>>("SocialTest_sync", "friend_list"));

        Run("press SocialTest_sync customLogin customid");
        // The message is sent as customid and read as customid2, after customid2 has fetched its
        // received list.
        Run("press SocialTest_sync SendMessage");
        Run("press SocialTest_sync customLogin customid2");
        Run("press SocialTest_sync GetReceivedMessageList");
        var read = Press("SocialTest_sync GetReceivedMessage");
        Assert.Contains(read, l => l.Contains("\"senderInDate\":{\"S\":\"" + a + "\"}") && l.Contains("\"content\":{\"S\":\"123456789012\"}"));
        Assert.Equal("True", read.Last());
    }

    [Fact]
    public void SocialTestAsyncFoundsAGuildAndApprovesAnApplicant()
    {
        Open();
        // Both players are created here because no panel sets nicknames. Each Player call leaves
        // that player logged in, but the panel's own customLogin below decides who acts.
        Player("guild_a", "thebackend");
        Player("guild_b", "thebackend");
        Run("press SocialTest_async customLogin guild_a");
        string a = Field<string>("SocialTest_async", "myIndate");
        // guild_a creates the guild, and GetMyGuild later reports it as master.
        Run("press SocialTest_async CreateGuild");

        Run("press SocialTest_async customLogin guild_b");
        string b = Field<string>("SocialTest_async", "myIndate");
        Run("press SocialTest_async GetGuildList");
        // guild_b applies to a guild taken from the list it fetched just before.
        Assert.Contains("StatusCode : 204 Message : Success ReturnValue : ", Press("SocialTest_async ApplyGuild"));

        Run("press SocialTest_async customLogin guild_a");
        Assert.Contains("mystatus: master", Press("SocialTest_async GetMyGuild"));
        Run("press SocialTest_async GetApplicants");
        // Only guild_b has applied, so the applicants list holds just its inDate.
        Assert.Equal(new[] { b }, Find<SocialTest_async>().applicants_indates);
        Run("press SocialTest_async ApproveApplicant");
        Run("press SocialTest_async GetGuildMemberList");
        // After the approval, the member list holds the master first and then the approved
        // applicant.
        Assert.Equal(new[] { a, b }, Find<SocialTest_async>().guild_member_indates);

        Run("press SocialTest_async ContributeGoods");
        Run("press SocialTest_async UseGoods");
        // The last line GetGuildInfo logs after the contribute and use presses must show two
        // members, a buf of 10 and vault values 7, 5 and 3.
        var info = Press("SocialTest_async GetGuildInfo").Last();
        Assert.Contains("\"memberCount\":{\"N\":\"2\"}", info);
        Assert.Contains("\"buf\":{\"N\":\"10\"}", info);
        Assert.Contains("\"guildVault1\":{\"N\":\"7\"},\"guildVault2\":{\"N\":\"5\"},\"guildVault3\":{\"N\":\"3\"}", info);
    }

    [Fact]
    public void SocialPostSyncSendsAPostThatTheOtherAccountReceives()
    {
        Open();
        // Before a list is fetched there is no post to receive or delete.
        Run("press SocialPost_sync ReceiveAdminPost");
        Run("press SocialPost_sync ReceiveUserPost");
        Run("press SocialPost_sync DeleteUserPostItem");
        Assert.Empty(Engine.Exceptions);
        Run("press SocialPost_sync Login1");
        // Login1 is the sender, and the send must log status 204.
        Assert.Contains(Press("SocialPost_sync SendPost"), l => l.StartsWith("sendPost: StatusCode : 204"));

        Run("press SocialPost_sync Login2");
        var list = Press("SocialPost_sync GetPostList");
        // Login2's fetch counts the one post just sent. The admin post count is not fixed, so only
        // its prefix is checked.
        Assert.Contains("received user post count: 1", list);
        Assert.Contains(list, l => l.StartsWith("received admin post count: "));
        // A fetch that fails offline keeps the lists.
        Run("net off");
        // Offline, the fetch logs 408. The lists kept from the earlier fetch are what the receive
        // below uses once the network is back.
        Assert.Contains(Press("SocialPost_sync GetPostList"), l => l.StartsWith("StatusCode : 408"));
        Run("net on");
        Assert.Contains(Press("SocialPost_sync ReceiveUserPost"),
            l => l.Contains("ReturnValue : {\"item\":{\"M\":{\"month\":{\"N\":\"10\"},\"it\":{\"S\":\"item\"}}}}"));
        Assert.Contains(Press("SocialPost_sync ReceiveAdminPost"), l => l.StartsWith("ReceiveAdminPost: \nStatusCode : 200"));
        // The cached list still names the received post.
        Assert.Contains(Press("SocialPost_sync DeleteUserPostItem"), l => l.StartsWith("DeleteUserPostItem: \nStatusCode : 404"));
    }

    [Fact]
    public void SocialPostAsyncPostsFromTheSessionAnotherPanelOpened()
    {
        Open();
        // Before a list is fetched there is no post to receive or delete.
        Run("press SocialPost_async ReceiveAdminPost");
        Run("press SocialPost_async ReceiveUserPost");
        Run("press SocialPost_async DeleteUserPostItem");
        Assert.Empty(Engine.Exceptions);
        // The login comes from the sync panel, yet the async panel sends the post using that
        // session.
        Run("press SocialPost_sync Login1");
        Assert.Contains(Press("SocialPost_async SendPost"), l => l.StartsWith("sendPost: StatusCode : 204"));

        // The receiver logs in as customid9 through another panel; the async panel's fetch then
        // counts the post as theirs.
        Run("press SocialTest_sync customLogin customid9");
        Assert.Contains("received user post count: 1", Press("SocialPost_async GetPostList"));
        // A fetch that fails offline keeps the lists.
        Run("net off");
        Assert.Contains(Press("SocialPost_async GetPostList"), l => l.StartsWith("GetPostList: StatusCode : 408"));
        Run("net on");
        var received = Press("SocialPost_async ReceiveUserPost");
        Assert.Contains(received, l => l.Contains("{\"item\":{\"M\":{\"month\":{\"N\":\"10\"}"));
        // Receiving fetches the list again, so the received post's key is not used twice.
        Assert.Contains("there is no post from user", received);
        Assert.Contains("there is no post from user", Press("SocialPost_async GetPostList"));

        // So does deleting.
        Run("press SocialPost_sync Login1");
        Run("press SocialPost_async SendPost");
        Run("press SocialTest_sync customLogin customid9");
        Run("press SocialPost_async GetPostList");
        // Deleting also fetches again, so the list is empty afterwards.
        Assert.Contains("there is no post from user", Press("SocialPost_async DeleteUserPostItem"));
        // With no post left, a second delete logs nothing at all.
        Assert.Empty(Press("SocialPost_async DeleteUserPostItem"));
    }

    [Fact]
    public void GoogleSignInLogsInByFederationKeepsTheTokenAndSignsOut()
    {
        Open();
        // The token is read before signing up, because the account's federationId must equal it.
        string token = PlayGamesPlatform.Instance.GetIdToken();
        Run("press TheBackend_GoogleSignin AGoogleSignUp");
        // The callback form finishes on a pool thread. The test waits until the updateEmail line
        // appears before reading the account.
        WaitFor(() => { lock (Engine.Log) return Engine.Log.Any(l => l.StartsWith("updateEmail: ")); });
        Assert.Contains(Engine.Log, l => l.StartsWith("StatusCode : 201"));
        var user = Backend.BMember.GetUserInfo();
        Assert.Equal(token, user.GetReturnValuetoJSON()["row"]["federationId"].ToString());
        var server = JsonMapper.ToObject(File.ReadAllText(Path.Combine(data, "backend_server.json")));
        // The session saved in backend_server.json is the signed-up user's inDate.
        Assert.Equal(user.GetInDate(), server["session"].ToString());

        // The blocking form reports on the status text on the main thread, in the frame after the
        // press, then logs in to Play Games (which shows Continue).
        Run("press TheBackend_GoogleSignin GoogleSignUp");
        // After the blocking form, the Continue button is shown.
        Assert.True(TitleSceneScript.instance.m_Continue_Btn.activeSelf);
        Assert.Equal("로그인 성공 !", Find<TheBackend_Initialize>().statusText.text);
        Assert.Equal("Player", GPGSManager.instance.gpgs_nickname);
        // The blocking sign-up logs in to the same account as before, not a new one, since the
        // inDate is unchanged.
        Assert.Equal(user.GetInDate(), Backend.BMember.GetUserInfo().GetInDate());

        Run("press TheBackend_GoogleSignin GoogleGameLogout");
        // Logging out of the game clears the nickname to empty and leaves the local user
        // unauthenticated.
        Assert.Equal("", GPGSManager.instance.gpgs_nickname);
        Assert.False(Social.localUser.authenticated);
        Run("press TheBackend_GoogleSignin GoogleGameLogIn");
        Assert.True(Social.localUser.authenticated);
        Run("press TheBackend_GoogleSignin GoogleSignout");
        // After signing out, a silent sign-in faults, so no signed-in account is kept.
        Assert.True(Google.GoogleSignIn.DefaultInstance.SignInSilently().IsFaulted);
    }

    [Fact]
    public void TestScriptFormatsTheFirstSkillTextOnT()
    {
        Open();
        var t = Find<TestScript>().t;
        // Before any key press, the text still holds the %S placeholder.
        Assert.Equal("test %S test", t.text);
        Run("key T");
        Run("key T");
        // After two presses of T, the text holds the first skill's description with the value 2
        // filled in.
        Assert.Equal("일정 확률로 메테오를 떨어뜨려 공격력의 2 만큼 추가 피해를 줍니다.", t.text);
    }

    [Fact]
    public void TouchEffectTesterCyclesTheEffectsAndPlaysTheChosenOneAtTheTouch()
    {
        Open();
        var preview = Find<TouchEffectTester>();
        // D moves the index from 0 to 1, and two presses of A from there must end at index 2.
        Run("key D");
        Assert.Equal(1, preview.index);
        Run("key A");
        Run("key A");
        Assert.Equal(2, preview.index);

        // The tap sets the touch point. The effect chosen at index 2 is then spawned under the
        // panel, and its world position must lie within 1e-4 of (1.8, 0, -1).
        Run("tap 540 640");
        Run("press TouchEffectTester EffectTouch");
        var effect = preview.panel.transform.GetChild(0).gameObject;
        Assert.Equal("TouchEffect_2(Clone)", effect.name);
        Assert.True(effect.activeSelf);
        Assert.True(Vector3.Distance(new Vector3(1.8f, 0, -1), effect.transform.position) < 1e-4f);
        // One second later, the spawned effect is inactive again.
        Run("wait 1");
        Assert.False(effect.activeSelf);
    }
}
