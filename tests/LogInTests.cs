/*
 * Drives the log-in scene through Play command scripts and checks the shown text, Panel_Login's
 * state, PlayerPrefs and the scene Host reports as loaded. Active<T> gives the first live object
 * of a type or null, and the tests use it both to reach panels and to confirm that a pop-up has
 * gone. Tests that need the game server either run inside Net.Served or start and stop a
 * GameServer themselves, closing the client in finally.
 */
using System;
using UnityEngine;
using Xunit;

// The log-in scene (LogoMain, Panel_Login) with the managers, run from the Player.
public class LogInTests
{
    /// <summary>
    /// When several objects are found, only the first is used; an empty result becomes null so
    /// Assert.Null can show that a pop-up closed.
    /// </summary>
    static T Active<T>() where T : UnityEngine.Object
    {
        T[] found = UnityEngine.Object.FindObjectsOfType<T>();
        return found.Length > 0 ? found[0] : null;
    }

    [Fact]
    public void StartsWithTheAgreementTickedAndTheMenuMusic()
    {
        // Stopping the background first means a curBackground of 0 at the end shows that the
        // log-in scene started the menu music itself.
        SoundManager.instance.StopBackground();
        string log = Play.Lines("wait 0.1", "show");
        Assert.Contains("scene 0\n", log);
        Assert.Contains("LogoMain/panle_login/text_userAgreement: " + StaticText.LOGIN_USERAGREEMENT_TEXT, log);
        Assert.True(Active<Panel_Login>().img_mark_userAgreement.gameObject.activeSelf);
        Assert.Equal(0, SoundManager.instance.curBackground);
    }

    [Fact]
    public void QuickLogInWaitsForTheAgreement()
    {
        Play play = new Play();
        // The agreement starts ticked, so this click unticks it, and the quick log-in should then
        // only warn.
        string warned = play.Run("wait 0.1", "click Panel_Login ClickUserAgreementMark", "click Panel_Login FastLogin_ButtonClick", "show");
        Assert.Contains("text_warning: " + StaticText.LOGIN_USERAGREEMENT_TISP, warned);
        Panel_Login login = Active<Panel_Login>();
        Assert.False(login.img_mark_userAgreement.gameObject.activeSelf);

        // Opening the agreement text shows the pop-up and also ticks the mark again, as the
        // asserts below expect.
        play.Run("click Panel_Login ClickUserAgreementText");
        Assert.True(login.panel_pop_userAgreement.activeSelf);
        Assert.True(login.img_mark_userAgreement.gameObject.activeSelf);
        play.Run("click Panel_Login ClickClosePopUserAgreement");
        Assert.False(login.panel_pop_userAgreement.activeSelf);
    }

    [Fact]
    public void ANewPlayerGoesToTheTutorialAndLogsInToTheMenuNextTime()
    {
        Net.Served(() =>
        {
        // quick_uid is emptied so the first quick log-in must fetch an id through the sign-in SDK;
        // QUICK_UID holds the value expected back, which is checked below.
        Quick_SDK.quick_uid = string.Empty;
        Environment.SetEnvironmentVariable("QUICK_UID", "login-test");
        Play first = new Play();
        // This first click only fetches the id and shows the SDK tip, so a second click follows.
        string asked = first.Run("wait 0.1", "click Panel_Login FastLogin_ButtonClick", "show");
        Assert.Contains("text_warning: " + StaticText.LOGIN_SDK_TISP, asked);
        Assert.Equal("login-test", Quick_SDK.quick_uid);

        // A new player fills in a nickname and password and is expected to land in scene 2 with
        // game mode 3, the mode GameTests sets for the tutorial; the nickname is saved but the
        // password is stored empty.
        first.Run("wait 0.1", "set Panel_Login.toggle_nickname true", "set Panel_Login.nickname alice",
            "set Panel_Login.password secret", "click Panel_Login FastLogin_ButtonClick", "wait 2");
        Assert.Equal(2, Host.loadedScene);
        Assert.Equal(3, GameInfoManager.instance.gameMode);
        Assert.Equal("alice", PlayerPrefs.GetString("loginNickname"));
        Assert.Equal(string.Empty, PlayerPrefs.GetString("loginPassword"));
        Assert.Equal(4, GameInfoManager.instance.gameAllItemsData.cues.Length);
        Assert.Equal(2, GameInfoManager.instance.info_actData.Length);

        // A fresh Play with the same QUICK_UID is the next time: the known account goes to scene
        // 1, and the saved nickname is cleared.
        new Play().Run("wait 0.1", "click Panel_Login FastLogin_ButtonClick", "wait 2");
        Assert.Equal(1, Host.loadedScene);
        Assert.Equal(PlayerManager.Instance.RegInfo.accountid, PlayerManager.Instance.SelfInfo.uid);
        Assert.Equal(string.Empty, PlayerPrefs.GetString("loginNickname"));
        });
    }

    [Fact]
    public void EscapeExitsThroughTheSignInSdk()
    {
        Play play = new Play();
        // Escape should quit through the SDK before the wait ends, so the show command never runs
        // and its "> show" echo is absent.
        string log = play.Run("wait 0.1", "key Escape", "wait 1", "show");
        Assert.True(play.player.quit);
        Assert.DoesNotContain("> show", log);
    }

    [Fact]
    public void ADroppedServerShowsTheDisconnectionAndTheNextLogInConnectsAgain()
    {
        // The server is started and stopped at once, so the first log-in finds no server and is
        // expected to show the disconnection pop-up.
        GameServer server = Net.StartServer();
        server.Stop();
        try
        {
            Quick_SDK.quick_uid = "reconnect-test";
            Play play = new Play();
            play.Run("wait 0.1", "click Panel_Login FastLogin_ButtonClick", "wait 0.5");
            Assert.NotNull(Active<Panel_Pop_NetDisconnection>());

            // The pop-up's button returns to scene 0 and removes the pop-up.
            play.Run("click Panel_Pop_NetDisconnection OnClick", "wait 0.1");
            Assert.Equal(0, Host.loadedScene);
            Assert.Null(Active<Panel_Pop_NetDisconnection>());

            // A new GameServer listens on the GAME_SERVER address and the fixed port, and it
            // replaces the variable so that finally stops whichever server is current.
            server = new GameServer(System.Net.IPAddress.Parse(Environment.GetEnvironmentVariable("GAME_SERVER")), GameServer.Port);
            server.Start();
            play.Run("wait 0.1", "click Panel_Login FastLogin_ButtonClick", "wait 2");
            Assert.Equal(2, Host.loadedScene);
        }
        finally
        {
            // The client is closed before the server stops, whichever path reached here.
            Net.CloseClient();
            server.Stop();
        }
    }

    [Fact]
    public void AWarningAGetItemPopUpAndTheLoadingOverlayShowAndClose()
    {
        Play play = new Play();
        // ShowWarning gets 0 and hello; the text is read from the cloned pop-up through show.
        string warning = play.Run("wait 0.1", "click WarningManager ShowWarning 0 hello", "show");
        Assert.Contains("Panel_Pop_Warning(Clone)/text_warning: hello", warning);
        play.Run("click Panel_Pop_Warning WarningCloseEvent", "wait 0.1");
        Assert.Null(Active<Panel_Pop_Warning>());

        bool ok = false;
        // getItemData(100, 5, null) is expected to give two rows, money label 0 times 100 and
        // label 1 times 5; ok is set only by the close callback.
        GetItemManager.instance.ShowGetItem(ToolFunc.getItemData(100, 5, null), () => ok = true);
        string items = play.Run("show");
        Assert.Contains("/text_item: " + StaticText.MONEY_LABLE[0] + "*100", items);
        Assert.Contains("/text_item: " + StaticText.MONEY_LABLE[1] + "*5", items);
        Panel_Pop_GetItem getItem = Active<Panel_Pop_GetItem>();
        // OK only moves the animator to state 1; the callback runs at PopGetItemCloseEvent, so the
        // test calls that directly before checking ok.
        play.Run("click Panel_Pop_GetItem PopGetItemOKButtonClick");
        Assert.Equal(1, getItem.GetComponent<Animator>().GetInteger("PopGetItemState"));
        play.Run("click Panel_Pop_GetItem PopGetItemCloseEvent");
        Assert.True(ok);
        Assert.False(getItem.gameObject.activeSelf);

        play.Run("click LoadingManager ShowLoading");
        Assert.NotNull(Active<Pop_Loading>());
        play.Run("click LoadingManager HideLoading");
        Assert.Null(Active<Pop_Loading>());
    }
}
