/*
 * Reaches the main menu through two quick log-ins of a fresh account, then checks the menu's
 * panels against the server's data. These cover the player and money readouts, friends, badges,
 * the ticker, profile tabs, the head change, the account upgrade, settings, achievements, the mode
 * pop-ups, notices and activities. Menu() is the shared entry point. Most tests run inside
 * Net.Served, while the empty-list test starts its own GameServer and empties its catalog by
 * reflection before logging in. Panels are driven by click, set and pointer commands and read back
 * through show output and the instances MainMenuMain holds.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The main menu (MainMenuMain and its panels) with the server stand-in, from the Player.
public class MenuTests
{
    // A new account's second log-in, which reaches the menu; the menu opens as its animation's
    // event would open it.
    public static Play Menu()
    {
        // A new GUID per call gives each test its own account, so the first log-in takes the
        // new-player path and the second reaches the menu.
        Quick_SDK.quick_uid = "menu-" + Guid.NewGuid().ToString("N");
        // This first Play only registers the account, and its output is not kept.
        new Play().Run("wait 0.1", "click Panel_Login FastLogin_ButtonClick", "wait 2");
        Play menu = new Play();
        // setStateOpen comes after the log-in's wait, so the menu scene is already loaded when it
        // is called.
        menu.Run("wait 0.1", "click Panel_Login FastLogin_ButtonClick", "wait 2", "click MainMenuMain setStateOpen");
        Assert.Equal(1, Host.loadedScene);
        return menu;
    }

    /// <summary>
    /// Gives the first object found, or null when there is none, so Assert.Null can show that a
    /// pop-up closed.
    /// </summary>
    static T Active<T>() where T : UnityEngine.Object
    {
        T[] found = UnityEngine.Object.FindObjectsOfType<T>();
        return found.Length > 0 ? found[0] : null;
    }

    [Fact]
    public void TheMenuShowsThePlayerTheFriendsTheBadgesAndTheTicker()
    {
        Net.Served(() =>
        {
        // The expected figures are a new account's: level 1, 5000 coins, 20 golds, and the player
        // as the first friend item.
        string shown = Menu().Run("show");
        string name = PlayerManager.Instance.SelfInfo.nickname;
        Assert.Contains("panel_player/text_nickName: " + name, shown);
        Assert.Contains("panel_player/text_lvNum: 1", shown);
        Assert.Contains("panel_money/text_coinsNum: 5000", shown);
        Assert.Contains("panel_money/text_goldsNum: 20", shown);
        Assert.Contains("Pfb_FriendMain_Item0/text_name: " + name, shown);
        Assert.Contains("panel_message/text_message: Welcome to the pool hall!", shown);
        // Of the menu's badge dots, index 1 is expected lit and index 0 unlit for a new account.
        Assert.True(MainMenuMain.instance.panel_menu.obj_redPoint[1].activeSelf);
        Assert.False(MainMenuMain.instance.panel_menu.obj_redPoint[0].activeSelf);
        });
    }

    [Fact]
    public void TheProfileShowsTheStatsSwitchesTabsAndChangesTheHead()
    {
        Net.Served(() =>
        {
        Play menu = Menu();
        // The wait lets the profile pop-up open before show; a new account's 1v1 win rate reads
        // 0%.
        string profile = menu.Run("click Panel_Player Panel_Player_OnOpenClick", "wait 0.5", "show");
        Assert.Contains("text_1v1_winrate: " + StaticText.PLAYER_INFO[2] + "0%", profile);
        Panel_Pop_Player pop = MainMenuMain.instance.panel_pop_player;
        Assert.True(pop.panel_info[0].activeSelf);
        // Label 1 replaces panel 0 with panel 1: each label shows only its own info panel.
        menu.Run("click Panel_Pop_Player PopPlayerLableButtonClick 1");
        Assert.True(pop.panel_info[1].activeSelf);
        Assert.False(pop.panel_info[0].activeSelf);

        // Head 3 should reach both the menu's head image and the pop-up's button, whose Image is
        // the one on the button's own object, as the path Sprites/player_head3.
        menu.Run("click Panel_Pop_Player OnClick_PlayerHead", "click ChangeHeadManager ChangeHead 3", "wait 0.5");
        Assert.Equal("3", PlayerManager.Instance.SelfInfo.face);
        Assert.Equal("Sprites/player_head3", MainMenuMain.instance.panel_player.img_head.overrideSprite.name);
        Assert.Equal("Sprites/player_head3", pop.btn_playerHead.image.overrideSprite.name);
        });
    }

    [Fact]
    public void AGuestAccountIsUpgradedOnlyWithValidInput()
    {
        Net.Served(() =>
        {
        Play menu = Menu();
        menu.Run("click Panel_Player Panel_Player_OnOpenClick", "wait 0.5", "click Panel_Pop_Player OnClick_AccountInfo");
        // Each attempt changes one field and keeps the others. Accounts of 4 and 18 letters give
        // the same warning and 5 letters pass it. Then password 1234 is refused, then a
        // mismatching repeat, and the last run supplies the matching repeat.
        Assert.Contains("text_warning: 账号长度不符合要求！", menu.Run("set Panel_Pop_AccountInfo.input_account abcd", "click Panel_Pop_AccountInfo OnClick_FillAccount", "show"));
        Assert.Contains("text_warning: 账号长度不符合要求！", menu.Run("set Panel_Pop_AccountInfo.input_account abcdefghijklmnopqr", "click Panel_Pop_AccountInfo OnClick_FillAccount", "show"));
        Assert.Contains("text_warning: 密码长度不符合要求！", menu.Run("set Panel_Pop_AccountInfo.input_account abcde", "set Panel_Pop_AccountInfo.input_password 1234", "click Panel_Pop_AccountInfo OnClick_FillAccount", "show"));
        Assert.Contains("text_warning: 两次密码输入不一致！", menu.Run("set Panel_Pop_AccountInfo.input_password 12345", "set Panel_Pop_AccountInfo.input_passwordAgain 12346", "click Panel_Pop_AccountInfo OnClick_FillAccount", "show"));
        string done = menu.Run("set Panel_Pop_AccountInfo.input_passwordAgain 12345", "click Panel_Pop_AccountInfo OnClick_FillAccount", "wait 0.5", "show");
        Assert.Contains("text_warning: 注册成功！", done);
        // On success, the account name typed becomes the registration user id.
        Assert.Equal("abcde", PlayerManager.Instance.RegInfo.userid);
        });
    }

    [Fact]
    public void SettingsSwitchMusicAndSoundAndShowTheAccount()
    {
        Net.Served(() =>
        {
        Play menu = Menu();
        string set = menu.Run("click Panel_Player Panel_Player_OnOpenClick", "wait 0.5", "click Panel_Pop_Player PopPlayerSetButtonClick", "show");
        Assert.Contains(StaticText.PLAYER_SET_INFO[0] + PlayerManager.Instance.SelfInfo.nickname, set);
        Assert.Contains(StaticText.PLAYER_SET_INFO[1] + PlayerManager.Instance.SelfInfo.uid, set);
        // Music off is expected to drop the background to -1 and music on to restart track 0;
        // sound is checked by its flag alone.
        menu.Run("click Panel_Pop_Set OnButtonMusicClick");
        Assert.False(SoundManager.instance.isMusicOn);
        Assert.Equal(-1, SoundManager.instance.curBackground);
        menu.Run("click Panel_Pop_Set OnButtonMusicClick");
        Assert.True(SoundManager.instance.isMusicOn);
        Assert.Equal(0, SoundManager.instance.curBackground);
        menu.Run("click Panel_Pop_Set OnButtonSoundClick");
        Assert.False(SoundManager.instance.isSoundOn);
        menu.Run("click Panel_Pop_Set OnButtonSoundClick");
        Assert.True(SoundManager.instance.isSoundOn);
        });
    }

    [Fact]
    public void AchievementsFillTheirTabsAndOpenTheirInfo()
    {
        Net.Served(() =>
        {
        Play menu = Menu();
        string tab = menu.Run("click Panel_Player Panel_Player_OnOpenClick", "wait 0.5", "click Panel_Pop_Player PopPlayerAchievementButtonClick", "wait 0.5", "show");
        Assert.Contains("Pop_Achievement_Item0/text_name: First win", tab);
        Assert.Contains("Pop_Achievement_Item1/text_name: Ten wins", tab);
        // The # count starts at 1 while item names start at 0, so Pop_Achievement_Item#2 is Item1,
        // Ten wins. A down then up with no drag between reaches it as a click.
        string info = menu.Run("pointer Pop_Achievement_Item#2 down 0 0", "pointer Pop_Achievement_Item#2 up 0 0", "show");
        Assert.Contains("panel_pop_achievementInfo/text_name: Ten wins", info);
        // Label 1 opens the second tab, whose list holds Potter.
        string second = menu.Run("click Panel_Pop_Achievement PopAchievementLableButtonClick 1", "wait 0.5", "show");
        Assert.Contains("text_name: Potter", second);
        });
    }

    [Fact]
    public void TheSideIconsWarnTheModeBackCloses_AndPracticeStarts()
    {
        Net.Served(() =>
        {
        Play menu = Menu();
        // Icon 0's activity is closed, so only a warning shows.
        Assert.Contains("text_warning: " + StaticText.TISP_ACTIVITY_CLOSE, menu.Run("click Panel_Icon Click_Icon0", "show"));
        menu.Run("click MainMenuMain GameMode0_ButtonClick", "wait 0.5");
        Assert.True(MainMenuMain.instance.panel_pop_gameMode0.gameObject.activeSelf);
        menu.Run("click MainMenuMain PlayerBack_ButtonClick", "click Panel_Pop_GameMode0 PopGameMode0Off");
        Assert.False(MainMenuMain.instance.panel_pop_gameMode0.gameObject.activeSelf);
        // Practice is mode 2 and loads scene 2, the game scene that GameTests' practice also uses.
        menu.Run("click MainMenuMain setStateOpen", "click MainMenuMain GameMode2_ButtonClick", "wait 0.5");
        Assert.Equal(2, Host.loadedScene);
        Assert.Equal(2, GameInfoManager.instance.gameMode);
        });
    }

    // A server with no notices and no activities: both tabs open, empty.
    [Fact]
    public void EmptyNoticeAndActivityListsOpenEmpty()
    {
        // Starts its own server rather than using Net.Served, so the catalog can be emptied before
        // the menu loads.
        GameServer server = Net.StartServer();
        try
        {
            // World and Catalog are reached through private instance fields; if either field is
            // renamed, GetField returns null and the test fails with a NullReferenceException.
            const BindingFlags own = BindingFlags.Instance | BindingFlags.NonPublic;
            World world = (World)typeof(GameServer).GetField("world", own).GetValue(server);
            Catalog catalog = (Catalog)typeof(World).GetField("catalog", own).GetValue(world);
            // The lists are emptied with zero-length arrays, not null.
            catalog.notices = new SystemNotifyRespData[0];
            catalog.activities = new ActivityRespData[0];
            // Opening either tab with an empty list must not put an exception in the output, and
            // the activity panel, tab 1, ends up shown.
            string tabs = Menu().Run("click MainMenuMain PopActivitiesOpen true", "wait 0.5", "click Panel_Pop_Activities PopActivitiesLableButtonClick 1", "wait 0.5");
            Assert.DoesNotContain("Exception", tabs);
            Assert.True(MainMenuMain.instance.panel_pop_activities.panel_activity.activeSelf);
        }
        finally
        {
            // The client is closed before the server stops, as in the log-in reconnect test.
            Net.CloseClient();
            server.Stop();
        }
    }

    [Fact]
    public void NoticesAndActivitiesFillTheirTabsAndTheEventImagesShowInTurn()
    {
        Net.Served(() =>
        {
        // A run shows the start-up event images once: this is a fresh run's first menu, with
        // nothing cached.
        GameInfoManager.instance.isShowAct = false;
        // Deleting the two cached images forces fresh downloads; File.Delete does not throw when a
        // file is missing, so a first run still passes.
        string[] cached = { Application.dataPath + "/Resources/activity1.png", Application.dataPath + "/Resources/activity2.png" };
        foreach (string file in cached) File.Delete(file);
        Play menu = Menu();
        // The start-up event images, one after another, as each closes. A download that fails
        // leaves the default image up, and caches nothing.
        Assert.Contains("Panel_Pop_GetImage/text_name: Diamond bonus", menu.Run("show"));
        Panel_Pop_GetImage image = Active<Panel_Pop_GetImage>();
        Assert.Equal(new[] { true, false }, new[] { image.image_default.gameObject.activeSelf, image.image_get.gameObject.activeSelf });
        // Each CloseEvent brings the next image, Diamond bonus then Cue sale, and after the second
        // close none is left.
        Assert.Contains("Panel_Pop_GetImage/text_name: Cue sale", menu.Run("click Panel_Pop_GetImage CloseEvent", "show"));
        menu.Run("click Panel_Pop_GetImage CloseEvent");
        Assert.Null(UnityEngine.Object.FindObjectsOfType<Panel_Pop_GetImage>().FirstOrDefault());

        string notices = menu.Run("click MainMenuMain PopActivitiesOpen true", "wait 0.5", "show");
        Assert.Contains("Pop_Notice_Item1: Maintenance", notices);
        // go_notice_item[1] is the second notice, Maintenance; pressing and releasing it shows its
        // text.
        string notice = menu.Run("pointer Panel_Pop_Activities.go_notice_item[1] down 0 0", "pointer Panel_Pop_Activities.go_notice_item[1] up 0 0", "show");
        Assert.Contains("text_noticeInfo: The server restarts every Monday at 04:00.", notice);

        menu.Run("click Panel_Pop_Activities PopActivitiesLableButtonClick 1", "wait 0.5");
        string activity = menu.Run("pointer Panel_Pop_Activities.go_activity_item[1] down 0 0", "pointer Panel_Pop_Activities.go_activity_item[1] up 0 0", "show");
        Assert.Contains("text_activityName: Cue sale", activity);
        Assert.Contains("text_activityInfo: Every cue in the shop at a discount.", activity);
        // Checked after both the start-up pop-ups and the activity tab have shown the images, so
        // neither path wrote a cache file.
        Assert.False(File.Exists(cached[0]) || File.Exists(cached[1]));
        // Go on the Cue sale activity is expected to open the shop.
        menu.Run("click Panel_Pop_Activities OnClick_Go", "wait 0.5");
        Assert.True(MainMenuMain.instance.panel_pop_shop.gameObject.activeSelf);
        });
    }
}
