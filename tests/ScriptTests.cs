using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts a scene or an animation holds, added from the Player as the scene would hold them.
public class ScriptTests
{
    static T One<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Last();
    }

    // One panel at a time: the log-in first, the tutorial on the first play, then the menu; the
    // versus intro runs its stages to the play panel, counting the stakes into the pool.
    [Fact]
    public void ThePanelsShowOneAtATimeAndTheIntroEndsOnThePlayPanel()
    {
        Play play = GameTests.Start("wait 0.1", "add PanelManager", "wait 0.1");
        UIPanel[] panels = One<PanelManager>().allPanel;
        Assert.True(panels[PanelManager.PANEL_LOGIN].gameObject.activeSelf);
        play.Run("click PanelManager ShowMainOrTut");
        Assert.Equal(new[] { false, true }, new[] { panels[PanelManager.PANEL_LOGIN].gameObject.activeSelf, panels[PanelManager.PANEL_TUTORIAL].gameObject.activeSelf });
        play.Run("click PanelManager ShowMainOrTut");
        Assert.Equal(new[] { false, true }, new[] { panels[PanelManager.PANEL_TUTORIAL].gameObject.activeSelf, panels[PanelManager.PANEL_MAIN_MENU].gameObject.activeSelf });

        play.Run("add BurstCoinsSystem", "add PlayerAnimationQueue", "set PlayerAnimationQueue.moneyLeft 100", "set PlayerAnimationQueue.moneyRight 100",
            "wait 0.1", "click PlayerAnimationQueue BeginPlayerAnimation", "wait 1", "click PlayerAnimationQueue StopHeadTigerMachine", "wait 13");
        Assert.Equal("200", One<PlayerAnimationQueue>().moneyAll.text);
        Assert.Equal(new[] { false, true }, new[] { panels[PanelManager.PANEL_MAIN_MENU].gameObject.activeSelf, panels[PanelManager.PANEL_PLAY].gameObject.activeSelf });
    }

    // The reel's slots stay one slot apart, in order, as each wraps from the top to the bottom.
    [Fact]
    public void TheReelKeepsItsSlotsInOrderAsTheyWrap()
    {
        Play play = GameTests.Start("wait 0.1");
        GameObject go = new GameObject("reel");
        go.SetActive(false);
        TigerMachine reel = go.AddComponent<TigerMachine>();
        reel.slotHeight = 1;
        reel.slots = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            reel.slots[i] = new GameObject("slot" + i);
            reel.slots[i].transform.localPosition = new Vector3(0, -i, 0);
        }
        go.SetActive(true);
        // 46 frames of 4/30 each, each slot wrapping from 1 down to the bottom.
        play.Run("wait 1.5");
        Assert.Equal(new[] { 0.133, -0.867, -1.867 }, reel.slots.Select(s => Math.Round(s.transform.localPosition.y, 3)));
    }

    // A group's finish comes when its longest tweener ends, wherever it stands in the group.
    [Fact]
    public void AGroupFinishesWithItsLongestTweener()
    {
        Play play = GameTests.Start("wait 0.1");
        GameObject go = new GameObject("tweens");
        TweenGroup group = new TweenGroup(new[] { 3f, 1f, 2f }.Select(d => { TweenAlpha t = go.AddComponent<TweenAlpha>(); t.duration = d; return (UITweener)t; }).ToArray());
        bool finished = false;
        group.SetFinishMethod(() => finished = true);
        group.PlayForward();
        play.Run("wait 2.5");
        Assert.False(finished);
        play.Run("wait 1");
        Assert.True(finished);
    }

    // Stopping the falling coins stops new ones too.
    [Fact]
    public void StoppedFallingCoinsStopComing()
    {
        Play play = GameTests.Start("wait 0.1", "add BurstCoinsSystem", "wait 0.1");
        BurstCoinsSystem coins = One<BurstCoinsSystem>();
        coins.BurstFallCoins(coins.transform, Holoville.HOTween.EaseType.EaseInOutCubic);
        play.Run("wait 0.1");
        coins.StopBurstFallCoins();
        play.Run("wait 0.2");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<PathGenerator>());
    }

    // The waiting signs light as players join, until the tournament is full and its bracket shows.
    [Fact]
    public void TheTournamentWaitLightsASignAPlayerThenShowsTheBracket()
    {
        Net.Served(() =>
        {
        Play me = MenuTests.Menu();
        Messager.Instance.EnrollTournaments(201, (h, s) => PlayerManager.Instance.TournamentsId = JsonParser.ToObject<EnrollTournamentsResp>(s).data.tournamentid);
        me.Run("wait 0.3", "add PanelManager", "add PanelTournamentLoading", "wait 2.5");
        PanelTournamentLoading loading = One<PanelTournamentLoading>();
        int lit = loading.playerSign.Count(s => s.activeSelf);
        Assert.InRange(lit, 1, 7);
        me.Run("wait 10");
        Assert.All(loading.playerSign, s => Assert.True(s.activeSelf));
        Assert.True(One<PanelManager>().allPanel[PanelManager.PANEL_TOURNMENTS].gameObject.activeSelf);
        Assert.NotNull(PlayerManager.Instance.TournamentsDetails);
        });
    }

    // The winner's panel counts the prize over into the winnings; the other's shows the winner's
    // record; both lead back to the main menu panel.
    [Fact]
    public void TheTournamentResultPanelsCountThePrizeAndShowTheRecord()
    {
        PlayerManager.Instance.CurGameInfo = new GameInfo { ruleid = 201, winaward = 3000, wincuename = "shop_cue2.png" };
        PlayerManager.Instance.TourWinnerInfo = new PlayerInfo { nickname = "Ace", level = 3, tournamentwon = 3, totaltournament = 4, winnings = 9000 };
        Play play = GameTests.Start("wait 0.1", "add PanelManager", "add BurstCoinsSystem", "add PanelTourSelfWin", "wait 3");
        PanelTourSelfWin self = One<PanelTourSelfWin>();
        Assert.Equal(new[] { "0", "3000" }, new[] { self.lbl_awardCoins.text, self.lbl_winCoins.text });
        Assert.Equal("shop_cue2", self.sprite_cue.spriteName);
        play.Run("add PanelTourOtherWin", "wait 0.1");
        PanelTourOtherWin other = One<PanelTourOtherWin>();
        Assert.Equal(new[] { "Ace", "3 - 4", "75.00%", "9000" }, new[] { other.lbl_nickname.text, other.lbl_tourWins.text, other.lbl_winRate.text, other.lbl_totalWins.text });
        play.Run("pointer PanelTourOtherWin.btn_backToMainMenu down 0 0", "pointer PanelTourOtherWin.btn_backToMainMenu up 0 0");
        Assert.True(One<PanelManager>().allPanel[PanelManager.PANEL_MAIN_MENU].gameObject.activeSelf);
    }

    // Every quarter over and one semi played: the bracket is at the semis, four players at two
    // tables, for a player out of the running too.
    [Fact]
    public void TheBracketIsAtTheSemisOnceEveryQuarterIsOver()
    {
        GameTests.Start("wait 0.1", "click Panel_Login OnButtonClick_OffLineGame", "wait 0.5");
        PlayerManager.Instance.SelfInfo = new PlayerInfo { uid = 900001 };
        Func<long, SearchOppenentRespData> table = winner => new SearchOppenentRespData { roles = new[] { new PlayerInfo { uid = 900002 }, new PlayerInfo { uid = 900003 } }, winnerPlayer = winner };
        TournamentsDetailsRespData detail = new TournamentsDetailsRespData
        {
            Quarter = new[] { table(900002), table(900002), table(900002), table(900002) },
            Semi = new[] { table(900002), table(0) },
            Final = new[] { new SearchOppenentRespData() },
        };
        object state = typeof(PanelTournaments).GetMethod("getInfoState", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(GameMain.instance.panel_tournaments, new object[] { detail });
        Assert.Equal(2, state);
        Assert.Equal(new[] { 4, 2 }, new[] { GameMain.instance.leftWinCount, GameMain.instance.rightWinCount });
    }

    // The canvas matches height on wide screens and width on narrow ones; a depth sorts a canvas
    // or, outside the UI, every renderer below it.
    [Fact]
    public void TheCanvasMatchesTheScreenAndDepthsSortCanvasOrRenderers()
    {
        Screen.width = 2340;
        Screen.height = 1080;
        try
        {
            Play play = GameTests.Start("wait 0.1", "add Canvas_UI", "wait 0.1");
            Assert.Equal(1f, One<Canvas_UI>().GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight);
            Screen.width = 1024;
            Screen.height = 768;
            play.Run("add Canvas_UI", "wait 0.1");
            Assert.Equal(0f, One<Canvas_UI>().GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight);
        }
        finally
        {
            Screen.width = 1138;
            Screen.height = 640;
        }
        Play depths = GameTests.Start("wait 0.1", "add UIDepth", "set UIDepth.order 5", "wait 0.1");
        Assert.Equal(5, One<UIDepth>().GetComponent<Canvas>().sortingOrder);
        GameObject particles = new GameObject("particles");
        Renderer renderer = particles.AddComponent<MeshRenderer>();
        UIDepth depth = particles.AddComponent<UIDepth>();
        depth.isUI = false;
        depth.order = 7;
        depths.Run("wait 0.1");
        Assert.Equal(7, renderer.sortingOrder);
    }

    // The channel SDK's data signs its values, not its instance key or an earlier sign.
    [Fact]
    public void TheTypeSdkDataSignsItsValuesNotItsInstanceKey()
    {
        U3DTypeBaseData a = new U3DTypeBaseData();
        U3DTypeBaseData b = new U3DTypeBaseData();
        foreach (U3DTypeBaseData d in new[] { a, b })
        {
            d.SetData("item", "gold");
            d.SetData("paid", true);
            d.freshSign();
        }
        Assert.NotEqual(a.GetData("data_ins_key"), b.GetData("data_ins_key"));
        Assert.Equal(TypeSDKTool.StringTool.MD5StringByString("gold|1|"), a.GetData("sign"));
        Assert.Equal(a.GetData("sign"), b.GetData("sign"));
        Assert.True(a.GetBool("paid"));
        // Signed again, or copied from signed data and signed, the same values keep their sign.
        a.freshSign();
        U3DTypeBaseData copy = new U3DTypeBaseData();
        copy.copyData(b);
        copy.freshSign();
        Assert.Equal(new[] { b.GetData("sign"), b.GetData("sign") }, new[] { a.GetData("sign"), copy.GetData("sign") });
    }
}
