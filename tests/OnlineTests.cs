using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// Online play: the test's Player and a peer Player in its own process, at one server stand-in.
public class OnlineTests
{
    // A role made here for the peer, which then logs in to the menu.
    // A test with the server stand-in, this side's Player and a peer's, both in the menu.
    static void AgainstAPeer(Action<Play, Peer> test)
    {
        Net.Served(() =>
        {
        using (Peer peer = PeerInMenu())
        {
            Play me = MenuTests.Menu();
            peer.WaitFor(me, "> show");
            test(me, peer);
        }
        });
    }

    static Peer PeerInMenu()
    {
        string uid = "peer-" + Guid.NewGuid().ToString("N");
        Quick_SDK.quick_uid = uid;
        new Play().Run("wait 0.1", "click Panel_Login FastLogin_ButtonClick", "wait 2");
        Peer peer = new Peer(uid);
        peer.Type("wait 0.2", "click Panel_Login FastLogin_ButtonClick", "wait 0.5", "click Panel_Login FastLogin_ButtonClick", "wait 2",
            "click MainMenuMain setStateOpen", "wait 0.3", "show");
        return peer;
    }

    // Until the test's Player has its table (the enrolment head settles first).
    static void AtTable(Play play)
    {
        for (int i = 0; i < 300 && (Host.loadedScene != 2 || GameEngine.Instance == null || GameEngine.Instance.smTable == null); i++)
            play.Run("wait 0.1");
        Assert.Equal(2, Host.loadedScene);
    }

    static string[] Shot(int x, int y, double power)
    {
        return new[] { "pointer GameEngine down " + x + " " + y, "pointer GameEngine up " + x + " " + y,
            "set Panel_GamePowerSlider.slider " + power.ToString(CultureInfo.InvariantCulture), "click Panel_GamePowerSlider OnReleasePower" };
    }

    // The last shot's outcome in a log, without its end, which each side names as its own.
    static string Outcome(string log)
    {
        string line = log.Split('\n').Last(l => l.StartsWith("Shot over:"));
        return line.Substring(0, line.IndexOf(", end"));
    }

    // The same place for a ball on both tables, typed as positions in physics units.
    static string[] Place(int ball, int x, int y)
    {
        string at = "set GameEngine.smTable.allBalls[" + ball + "].mMovement.";
        return new[] { at + "mFromPoint.mXCoord " + (x << 12), at + "mFromPoint.mYCoord " + (y << 12), at + "mToPoint.mXCoord " + (x << 12), at + "mToPoint.mYCoord " + (y << 12) };
    }

    // Both tables set alike; the one to play sinks the 8 too early and loses. Returns this
    // side's log of it, once the peer has its shot's end too.
    static string SinkTheEight(Play me, Peer peer, int shots)
    {
        string[] setUp = Enumerable.Range(1, 15).Where(i => i != 8 && !GameEngine.Instance.smTable.allBalls[i].mIsPocketed)
            .SelectMany(i => Place(i, 420 + i * 30, 380)).Concat(Place(8, 196, 422)).Concat(Place(0, 300, 300)).ToArray();
        me.Run(setUp);
        peer.Type(setUp);
        string end;
        if (!Rules.smAITurn)
        {
            end = me.Run(Shot(196, 422, 0.3).Concat(new[] { "wait 10" }).ToArray());
        }
        else
        {
            peer.Type(Shot(196, 422, 0.3));
            peer.WaitFor(me, "Shot over:", shots);
            end = me.Run("wait 10");
        }
        peer.WaitFor(me, "Shot over:", shots);
        return end + me.Run("wait 3");
    }

    [Fact]
    public void TwoPlayersAreMatchedPlayTheSameTableChatAndFinishWithThePrize()
    {
        AgainstAPeer((me, peer) =>
        {
            string myName = PlayerManager.Instance.SelfInfo.nickname;
            me.Run("click MainMenuMain GameMode0_ButtonClick", "wait 0.5", "click Panel_Pop_GameMode0 PopGameMode0ItemClick 0", "wait 0.5");
            Assert.True(MainMenuMain.instance.panel_pop_enrollGame1V1.gameObject.activeSelf);
            peer.Type("click MainMenuMain GameMode0_ButtonClick", "wait 0.5", "click Panel_Pop_GameMode0 PopGameMode0ItemClick 0");
            AtTable(me);
            peer.WaitFor(me, "GameMode : 0");
            peer.Type("wait 0.5", "show");
            peer.WaitFor(me, "HUD/rightPlayer/lbl_nickname: " + myName);
            Assert.Contains("HUD/rightPlayer/lbl_nickname: Guest", me.Run("show"));

            // The one who waited breaks; the peer's table plays the same shot to the same end.
            Assert.False(Rules.smAITurn);
            string brk = me.Run(Shot(783, 276, 1).Concat(new[] { "wait 20" }).ToArray());
            peer.WaitFor(me, "Shot over:");
            Assert.Equal(Outcome(brk), Outcome(peer.Output));

            me.Run("set Panel_GameChat.input_chat hello", "click Panel_GameChat OnClick_Send", "wait 0.5");
            Assert.Equal("hello", HUD.Instance.leftPlayer.lbl_chat.text);
            peer.Type("show");
            peer.WaitFor(me, "HUD/rightPlayer/lbl_chat: hello");
            Assert.Contains("text_chat: hello", peer.Output);

            string end = SinkTheEight(me, peer, 2);
            Assert.Contains("Pocketed: ball 8", end);
            Assert.Equal(Outcome(end), Outcome(peer.Output));
            Panel_GameFinish finish = GameMain.instance.panel_gameFinish;
            Assert.True(finish.gameObject.activeSelf);
            Pfb_GameFinishPlayer winner = end.Contains("end " + Rules.GAME_END_AI) ? finish.player_right : finish.player_left;
            Assert.True(winner.sprite_win.activeSelf);
            Assert.Equal(StaticText.FINISH1V1_GET_MONEY + 180, winner.text_money.text);
            Assert.Contains("text_warning: " + StaticText.TISP_ADDFRIEND_SUCCESS, me.Run("click Pfb_GameFinishPlayer OnClickAddFriend", "wait 0.5", "show"));

            // The peer continues, and this side hears it; with both in, a new rack.
            peer.Type("click Panel_GameFinish OnClick_Continue");
            for (int i = 0; i < 100 && GameMain.instance._gameMainFinishData == null; i++) me.Run("wait 0.1");
            Assert.True(GameMain.instance._gameMainFinishData.isContinue);
            me.Run("click Panel_GameFinish OnClick_Continue", "wait 1");
            peer.WaitFor(me, "start1V1ContinueGame 2");
            Assert.False(finish.gameObject.activeSelf);
            Assert.False(GameEngine.Instance.smTable.allBalls[8].mIsPocketed);

            // At the next end this side leaves, and the peer hears it.
            SinkTheEight(me, peer, 3);
            me.Run("click Panel_GameFinish OnClick_Back", "wait 1");
            peer.WaitFor(me, "收到3303 : " + PlayerManager.Instance.SelfInfo.uid + " False");
            Assert.Equal(1, Host.loadedScene);
        });
    }

    [Fact]
    public void AWagerShowsTheStakeAndBallOneDownWinsIt()
    {
        AgainstAPeer((me, peer) =>
        {
            me.Run("click MainMenuMain GameMode3_ButtonClick", "wait 0.5");
            Assert.True(MainMenuMain.instance.panel_pop_enrollGambling.gameObject.activeSelf);
            peer.Type("click MainMenuMain GameMode3_ButtonClick");
            AtTable(me);
            Assert.Equal(4, GameInfoManager.instance.gameMode);
            Assert.Equal(2, GameEngine.Instance.smTable.allBalls.Length);
            Assert.Equal("200", HUD.Instance.vsCount.text_gambling_left_coin.text);

            string end = me.Run(Shot(775, 143, 0.5).Concat(new[] { "wait 13" }).ToArray());
            peer.WaitFor(me, "Shot over:");
            Assert.Contains("Pocketed: ball 1", end);
            Assert.Equal(Outcome(end), Outcome(peer.Output));
            Panel_GameFinish finish = GameMain.instance.panel_gameFinish;
            Assert.True(finish.player_left.sprite_win.activeSelf);
            Assert.Equal(StaticText.FINISH1V1_GET_MONEY + 360, finish.player_left.text_money.text);

            // The peer has quit: this side leaves all the same, and its menu is served.
            peer.Dispose();
            me.Run("wait 0.5", "click Panel_GameFinish OnClick_Back", "wait 1");
            Assert.Contains("Pfb_FriendMain_Item0/text_name: " + PlayerManager.Instance.SelfInfo.nickname, me.Run("show"));
        });
    }

    [Fact]
    public void ACancelledSearchClosesAndTheServerForgetsIt()
    {
        Net.Served(() =>
        {
        Play me = MenuTests.Menu();
        me.Run("click MainMenuMain GameMode0_ButtonClick", "wait 0.5", "click Panel_Pop_GameMode0 PopGameMode0ItemClick 0", "wait 0.5");
        me.Run("click Panel_Pop_EnrollGame1V1 exitButtonClick", "wait 0.5");
        Assert.False(MainMenuMain.instance.panel_pop_enrollGame1V1.gameObject.activeSelf);
        Net.Send(3003, new CancelSearchOppenentReq());
        Assert.False(JsonParser.ToObject<CancelSearchOppenentResp>(Net.Next().resp).data);
        });
    }

    // Two players and six stand-ins: the two meet in a quarter-final, the rest goes by without
    // games, and the final's winner has the prize.
    [Fact]
    public void ATournamentFillsPlaysItsTableAndEndsWithTheChampion()
    {
        AgainstAPeer((me, peer) =>
        {
            me.Run("click MainMenuMain GameMode1_ButtonClick", "wait 0.5", "click Panel_Pop_GameMode1 PopGameMode1ItemClick 0", "wait 0.5");
            Assert.True(MainMenuMain.instance.panel_pop_enrollGame8.gameObject.activeSelf);
            peer.Type("click MainMenuMain GameMode1_ButtonClick", "wait 0.5", "click Panel_Pop_GameMode1 PopGameMode1ItemClick 0");
            AtTable(me);
            peer.WaitFor(me, "start1V1ContinueGame 2");
            Assert.Equal(1, GameInfoManager.instance.gameMode);
            TournamentsDetailsRespData bracket = PlayerManager.Instance.TournamentsDetails;
            Assert.Equal(8, bracket.Quarter.SelectMany(x => x.roles).Count());
            Assert.Equal(3, bracket.Quarter.Count(x => x.winnerPlayer != 0));

            // This side, which breaks, lets its time run out: the peer wins the table without a
            // shot, then every round without a game, and has the prize.
            Assert.False(Rules.smAITurn);
            me.Run("set HUD.countLeft 1", "wait 3");
            Assert.True(GameMain.instance.panel_gameFinish.gameObject.activeSelf);
            Assert.True(GameMain.instance.panel_gameFinish.player_right.sprite_win.activeSelf);
            peer.Type("show");
            peer.WaitFor(me, StaticText.FINISH1V1_GET_EXP + 10);
            me.Run("click Panel_GameFinish OnClick_Back");
            peer.Type("click Panel_GameFinish OnClick_Back");
            for (int i = 0; i < 400 && Host.loadedScene == 2; i++) me.Run("wait 0.1");
            Assert.Equal(1, Host.loadedScene);
            peer.WaitFor(me, "奖金3000");
            Assert.NotEqual(PlayerManager.Instance.SelfInfo.uid, PlayerManager.Instance.TourWinnerInfo.uid);
            Assert.Contains("lbl_nickname: " + PlayerManager.Instance.TourWinnerInfo.nickname, me.Run("add PanelTourOtherWin", "show"));
        });
    }

    // A friend's table watched from the friend list: its shots play here too, the watchers and
    // their chat show, and leaving goes back to the menu.
    [Fact]
    public void AFriendsTableIsWatchedWithItsWatchersAndChat()
    {
        Net.Served(() =>
        {
        using (Peer first = PeerInMenu())
        using (Peer second = PeerInMenu())
        {
            Play me = MenuTests.Menu();
            first.WaitFor(me, "> show");
            second.WaitFor(me, "> show");
            long friend = long.Parse(System.Text.RegularExpressions.Regex.Match(first.Output, "\"accountid\":(\\d+)").Groups[1].Value);
            Net.Send(6000, new FriendAddReq { targetUid = friend });
            Net.Next();
            first.Type("click MainMenuMain GameMode0_ButtonClick", "wait 0.5", "click Panel_Pop_GameMode0 PopGameMode0ItemClick 0", "wait 1");
            second.Type("wait 1", "click MainMenuMain GameMode0_ButtonClick", "wait 0.5", "click Panel_Pop_GameMode0 PopGameMode0ItemClick 0");
            first.WaitFor(me, "GameMode : 0");
            second.WaitFor(me, "GameMode : 0");

            me.Run("click MainMenuMain PopFriendOpen true", "wait 0.5", "click Pop_Friend_Item OnClick_Watch");
            AtTable(me);
            Assert.Equal(1, GameInfoManager.instance.gameSubMode);
            Assert.False(GameMain.instance.panel_play.panel_gameChat.gameObject.activeSelf);
            me.Run("wait 0.5");
            Assert.Single(UnityEngine.Object.FindObjectsOfType<Pfb_WatchPlayer>());

            first.Type(Shot(783, 276, 1));
            string watched = first.WaitFor(me, "Shot over:") + me.Run("wait 12");
            Assert.Equal(Outcome(first.Output), Outcome(watched));

            me.Run("click Panel_Watch OnClick_WatchChat", "set Panel_WatchChat.input_msg nice shot", "click Panel_WatchChat OnClick_Send", "wait 0.5");
            Assert.Contains("nice shot", me.Run("show"));
            me.Run("click Panel_Watch OnClick_ExitWatch", "wait 1");
            Assert.Equal(1, Host.loadedScene);
            // The watch panel's push handlers went with it.
            var receivers = (System.Collections.Generic.Dictionary<int, DelegateSocketCallBack>)typeof(MessageDispatcher)
                .GetField("receivers", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(MessageDispatcher.Instance);
            Assert.DoesNotContain(receivers.Keys, cmd => cmd == 3007 || cmd == 3402 || cmd == 3206);
            // Practice after watching is played, not watched.
            me.Run("click MainMenuMain setStateOpen", "click MainMenuMain GameMode2_ButtonClick", "wait 0.5");
            Assert.Equal(0, GameInfoManager.instance.gameSubMode);
            Assert.Contains("Shot:", me.Run("pointer GameEngine down 783 276", "pointer GameEngine up 783 276", "set Panel_GamePowerSlider.slider 1", "click Panel_GamePowerSlider OnReleasePower"));
        }
        });
    }
}
