/*
 * Drives the title scene end to end in a hosted game. Each test boots, advances time or calls
 * scene methods through Run commands, then checks TitleSceneScript's objects, PlayerPrefs and
 * engine state. The tests cover the intro and its skip, the offline popup, the first-start
 * agreement, the version check, login with stage data, and continuing through the loading scene.
 * Boot comes before any wait.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : HostedGameTest
{
    /// <summary>
    /// Expression-bodied, so it rereads the static instance on every access and follows a new scene
    /// after Restart.
    /// </summary>
    static TitleSceneScript Title => TitleSceneScript.instance;

    [Fact]
    public void IntroPlaysThenSkipSnapsToTheEnd()
    {
        Boot();
        Run("wait 1.5");
        Assert.True(Title.logo.GetComponent<Image>().color.a > 0.9f);
        // Five seconds in, the camera is still mid-pan and char_01 has not scaled in yet.
        Run("wait 3.5");
        Assert.True(Title.Skip_Title.activeSelf);
        Assert.InRange(Title.m_camera.transform.position.y, 0.5f, 9.5f);
        Assert.Equal(Vector3.zero, Title.char_01.transform.localScale);

        // Skipping must land on the intro's end state; the Vector2 casts below compare only x and
        // y of each scale.
        Run("press TitleSceneScript Forced_Anim_Finish");
        Assert.Equal(new Vector3(0, 0, -10), Title.m_camera.transform.position);
        Assert.Equal(Vector2.one, (Vector2)Title.char_04.transform.localScale);
        Assert.Equal(Vector2.one, (Vector2)Title.title.transform.localScale);
        Assert.False(Title.Skip_Title.activeSelf);
        Assert.True(Title.copyright.activeSelf);
    }

    [Fact]
    public void OfflineShowsTheNetworkPopupAndRetryGoesOnWhenOnline()
    {
        Run("net off");
        Boot();
        Run("wait 10");
        Assert.True(Title.m_Popup_Network.activeInHierarchy);
        // While offline the agreement popup is never created, so the field stays null rather than
        // merely inactive.
        Assert.Null(Title.m_Popup_Agree);
        // Retrying while still offline leaves the network popup up.
        Run("press Title_Network Check_Network");
        Assert.True(Title.m_Popup_Network.activeInHierarchy);

        Run("net on");
        Run("press Title_Network Check_Network");
        Assert.False(Title.m_Popup_Network.activeSelf);
        Assert.True(Title.m_Popup_Agree.activeInHierarchy);
    }

    [Fact]
    public void FirstStartAgreementStoresAgreeAndLogsIn()
    {
        Boot();
        Run("wait 10");
        var confirm = Title.m_Popup_Agree.GetComponent<Title_Sign>().confirm;
        // Confirm's Button stays disabled until both toggles are on.
        Run("press Toggle#0 set_isOn True");
        Assert.False(confirm.GetComponent<Button>().enabled);
        Run("press Toggle#1 set_isOn True");
        Assert.True(confirm.GetComponent<Button>().enabled);

        Run("press Title_Sign Agree_Confirm");
        Assert.Equal(1, PlayerPrefs.GetInt("Agree"));
        // The default of 1 here means a result of 0 can only come from a stored value.
        Assert.Equal(0, PlayerPrefs.GetInt("Push", 1));
        Assert.False(Title.m_Popup_Agree.activeSelf);
        Run("wait 1");
        Assert.True(Title.m_Continue_Btn.activeSelf);
    }

    [Fact]
    public void DecliningTheAgreementQuits()
    {
        Boot();
        Run("wait 10");
        Run("press Title_Sign Agree_Cancle");
        Assert.True(Engine.QuitRequested);
        // Cancelling stores nothing, so Agree reads back as its default 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Agree"));
    }

    [Fact]
    public void LaterStartsCheckTheVersion()
    {
        // With Agree already stored, boot skips the agreement; version 0.9.0 shows the check
        // popup, while 1.0.0 after Restart shows Continue instead.
        PlayerPrefs.SetInt("Agree", 1);
        Engine.Version = "0.9.0";
        Boot();
        Run("wait 10");
        Assert.True(Title.m_UI_Popup_VersionCheck.activeSelf);
        Assert.False(Title.m_Continue_Btn.activeSelf);
        Assert.Equal("Ver 0.9.0", Title.version.GetComponent<Text>().text);

        Restart();
        Engine.Version = "1.0.0";
        Run("wait 10");
        Assert.False(TitleSceneScript.instance.m_UI_Popup_VersionCheck.activeSelf);
        Assert.True(TitleSceneScript.instance.m_Continue_Btn.activeSelf);
    }

    [Fact]
    public void LoginSignsInLoadsTheStageChartAndShowsContinue()
    {
        Boot();
        Run("wait 10");
        Agree();
        Run("wait 1");
        Assert.Equal("Player", GPGSManager.instance.gpgs_nickname);
        Assert.True(Social.localUser.authenticated);
        var stages = StageDataJson.instance;
        Assert.Equal(100, stages.List_100_Stage.Count);
        Assert.Equal(100, stages.List_1000_Stage.Count);
        Assert.Equal(8, stages.List_100_Stage[0].stage_atk);
        // Both charts hold 100 rows, and the last 1000-stage row is stage 1000.
        Assert.Equal(1000, stages.List_1000_Stage[99].stage);
        Assert.False(Title.statusText.gameObject.activeSelf);
        Assert.True(Title.m_Continue.activeSelf);
    }

    [Fact]
    public void ContinueGoesThroughTheLoadingSceneToTheNextScene()
    {
        Boot();
        Run("wait 10");
        Agree();
        Run("wait 1");
        Run("press TitleSceneScript _Go_Main");
        // Touch_Block is active right after _Go_Main, before the scene changes.
        Assert.True(Object("Touch_Block").activeSelf);
        Run("wait 1");
        Assert.Equal("Scene_99_Loading", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Contains(Find<LoadingTipText>().Tips.text, TipTextJson.instance.List_Tips);
        Assert.NotNull(LoadingManager.instance);
        Run("wait 2");
        Assert.Equal("Scene_01_Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
