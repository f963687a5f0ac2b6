/*
 * Drives mail, missions, login rewards, friends and rankings through clicks on the main menu while
 * Net.Served answers requests, reading the results from the money panel text, the active state of
 * objects and PlayerManager. Again goes round the screen, resending a claim straight through Net
 * and reading the reply code, so a test can show that a reward paid once is refused a second time.
 * The friend test calls MenuTests.Menu three times, and its last call decides whose menu the
 * clicks reach and whose SelfInfo is read.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Mail, missions, the login rewards, rankings and friends in the main menu, with the server stand-in.
public class SocialTests
{
    [Fact]
    public void MailIsReadItsAttachmentCollectedOnceAndDeleted()
    {
        // The first mail's attachment adds 1000 coins and 10 golds: 5000 to 6000 and 20 to 30.
        Net.Served(() =>
        {
        Play menu = MenuTests.Menu();
        Assert.True(MainMenuMain.instance.panel_menu.obj_redPoint[2].activeSelf); // the mail badge
        string list = menu.Run("click MainMenuMain PopMailOpen true", "wait 0.5", "show");
        Assert.Contains("Pop_Mail_Item0/text_mailTite: Welcome", list);
        Assert.Contains("Pop_Mail_Item1/text_mailTite: House rules", list);

        menu.Run("click Panel_Pop_Mail PopMailItemClick 0", "wait 0.5", "click Panel_Pop_MailContent GetItemButtonClick", "wait 0.5");
        // Collecting opens the item panel; the money is read after it is closed.
        Assert.True(GameObject.Find("Panel_Pop_GetItem").activeSelf);
        string paid = menu.Run("click Panel_Pop_GetItem PopGetItemCloseEvent", "show");
        Assert.Contains("panel_money/text_coinsNum: 6000", paid);
        Assert.Contains("panel_money/text_goldsNum: 30", paid);

        // The list comes back with the mail read and its attachment gone, so only deleting is offered.
        menu.Run("click Panel_Pop_MailContent PopMailContentCloseEvent", "wait 0.5", "click Panel_Pop_Mail PopMailItemClick 0");
        // The row is picked by name because FindObjectsOfType promises no order.
        Pop_Mail_Item first = UnityEngine.Object.FindObjectsOfType<Pop_Mail_Item>().First(x => x.name == "Pop_Mail_Item0");
        Assert.Equal("Sprites/mil_stateIcon0", first.image_mailState.overrideSprite.name);
        Panel_Pop_MailContent content = MainMenuMain.instance.panel_pop_mailContent;
        Assert.False(content.button_get.gameObject.activeSelf);
        Assert.True(content.button_delete.gameObject.activeSelf);

        // Deleting one mail and then all empties the list, and with none left the badge is off
        // once the list closes.
        menu.Run("click Panel_Pop_MailContent DeleteMailButtonClick", "wait 0.5", "click Panel_Pop_MailContent PopMailContentCloseEvent", "wait 0.5");
        Assert.DoesNotContain("text_mailTite: Welcome", menu.Run("show"));
        menu.Run("click Panel_Pop_Mail OnClickDeleteAll", "wait 1");
        Assert.DoesNotContain("Pop_Mail_Item", menu.Run("show"));
        menu.Run("click Panel_Pop_Mail PopMailCloseEvent", "wait 0.5");
        Assert.False(MainMenuMain.instance.panel_menu.obj_redPoint[2].activeSelf);
        });
    }

    // A claim the screen no longer offers, sent again: the server refuses it.
    static int Again(int cmd, Req req)
    {
        // Net.Next gives the reply whose header code is returned; the tests take 0 as accepted and
        // any other code as refused.
        Net.Send(cmd, req);
        return Net.Next().respHeader.code;
    }

    [Fact]
    public void AFinishedMissionAndTheDayRewardsAreClaimedOnce()
    {
        Net.Served(() =>
        {
        Play menu = MenuTests.Menu();
        menu.Run("click MainMenuMain PopMissionOpen true", "wait 0.5");
        string[] names = { "Play a game", "Win three games", "New player", "Potter" };
        for (int tab = 0; tab < 4; tab++)
            Assert.Contains("text_missionName: " + names[tab], menu.Run("click Panel_Pop_Mission PopMissionButtonClick " + tab, "wait 0.5", "show"));
        // The growth tab on index 2 shows its bar full at 1/1, so its mission pays 300 coins: 5000
        // becomes 5300 and the row leaves the list.
        Assert.Contains("text_barInfo: 1/1", menu.Run("click Panel_Pop_Mission PopMissionButtonClick 2", "wait 0.5", "show"));
        // The rows of all four tabs stand side by side here: the third is the growth tab's.
        menu.Run("click Pop_Mission_Item#3 CompleteMissionButtonClick", "wait 0.5", "click Panel_Pop_GetItem PopGetItemCloseEvent");
        string claimed = menu.Run("wait 0.5", "show");
        Assert.Contains("panel_money/text_coinsNum: 5300", claimed);
        Assert.DoesNotContain("New player", claimed);
        Assert.NotEqual(0, Again(3602, new MissionCompleteReq { id = 3 }));

        // The day's reward opened with the menu.
        Assert.True(MainMenuMain.instance.panel_pop_dailyReward.gameObject.activeSelf);
        // A Monday-first day number: DayOfWeek counts Sunday as 0, so Sunday gives (0 + 6) % 7 + 1
        // = 7 and Monday (1 + 6) % 7 + 1 = 1; the day's reward is 100 coins times it, 5300 + 300
        // on a Wednesday.
        int today = ((int)DateTime.Today.DayOfWeek + 6) % 7 + 1;
        menu.Run("click Panel_Pop_DailyReward WeekLoginRewardButtonClick", "wait 0.5", "click Panel_Pop_GetItem PopGetItemCloseEvent");
        Assert.Contains("panel_money/text_coinsNum: " + (5300 + 100 * today), menu.Run("show"));
        Assert.NotEqual(0, Again(4104, new GetWeekLoginRewardReq()));

        // One total-login button starts shut; claiming pays 200 more, 5300 + 100 × today becoming
        // 5500 + 100 × today, and the other then shuts too.
        Pfb_Total_Button[] totals = UnityEngine.Object.FindObjectsOfType<Pfb_Total_Button>();
        Assert.False(totals[1].button_get.interactable);
        menu.Run("click Pfb_Total_Button OnClick_Get", "wait 0.5", "click Panel_Pop_GetItem PopGetItemCloseEvent");
        Assert.Contains("panel_money/text_coinsNum: " + (5500 + 100 * today), menu.Run("show"));
        Assert.False(totals[0].button_get.interactable);
        Assert.NotEqual(0, Again(4105, new GetTotalLoginRewardReq { totalLoginDays = 1 }));

        // Asking for the daily reward again once it is claimed leaves the panel closed.
        menu.Run("click Panel_Pop_DailyReward PopDailyRewardCloseEvent", "click MainMenuMain ShowDailyReward", "wait 0.5");
        Assert.False(MainMenuMain.instance.panel_pop_dailyReward.gameObject.activeSelf);
        });
    }

    // A friend made as the finish screen makes one; the gift goes to them, which ranks them first.
    [Fact]
    public void AFriendGetsAGiftOnceAndTheRankingsListBothInOrder()
    {
        Net.Served(() =>
        {
        MenuTests.Menu();
        PlayerInfo friend = PlayerManager.Instance.SelfInfo;
        MenuTests.Menu();
        string stranger = PlayerManager.Instance.SelfInfo.nickname;
        Play menu = MenuTests.Menu();
        string self = PlayerManager.Instance.SelfInfo.nickname;
        // The friend request sent by hand comes back with code 0, so the first player is a friend
        // of the third and the second is not.
        Assert.Equal(0, Again(6000, new FriendAddReq { targetUid = friend.uid }));

        Assert.Contains("text_name: " + friend.nickname, menu.Run("click MainMenuMain PopFriendOpen true", "wait 0.5", "show"));
        Pop_Friend_Item row = UnityEngine.Object.FindObjectsOfType<Pop_Friend_Item>()[0];
        Assert.True(row.button_giveMoney.gameObject.activeSelf);
        // The gift shows its tip and switches the row to its given button; a resend is refused,
        // and the reopened list still shows it given.
        Assert.Contains("text_warning: " + StaticText.TISP_GIVEMONEY, menu.Run("click Pop_Friend_Item giveMoneyButtonClick", "wait 0.5", "show"));
        Assert.True(row.button_giveMoneyOK.gameObject.activeSelf);
        Assert.NotEqual(0, Again(6006, new FriendGiveMoneyReq { targetUid = friend.uid }));
        menu.Run("click Panel_Pop_Friend PopFriendCloseEvent", "click MainMenuMain PopFriendOpen true", "wait 0.5");
        Assert.True(UnityEngine.Object.FindObjectsOfType<Pop_Friend_Item>()[0].button_giveMoneyOK.gameObject.activeSelf);

        menu.Run("click Panel_Pop_Friend PopFriendItemClick 0", "wait 0.5");
        // The friend's coins read 5100, above the 5000 the menu's player starts with in the shop
        // tests.
        Assert.Equal(new[] { friend.nickname, "5100" }, new[] { Other().text_nickName.text, Other().text_coinsNum.text });
        menu.Run("click Panel_Pop_OtherPlayer CloseEvent");

        menu.Run("click MainMenuMain PopRankingOpen true", "wait 0.5");
        // Under both ranking types every tab lists the player, and on tab 1 the friend's higher
        // coins put them above.
        foreach (int type in new[] { 0, 1 })
        {
            menu.Run("click Panel_Pop_Ranking PopRackingTypeButtonClick " + type, "wait 0.5");
            for (int tab = 0; tab < 4; tab++)
            {
                string rows = menu.Run("click Panel_Pop_Ranking PopRankingLableButtonClick " + tab, "wait 0.5", "show");
                Assert.Contains("text_playerName: " + self, rows);
            }
            string coins = menu.Run("click Panel_Pop_Ranking PopRankingLableButtonClick 1", "wait 0.5", "show");
            Assert.True(coins.IndexOf("text_playerName: " + friend.nickname) < coins.IndexOf("text_playerName: " + self));
        }
        // The world list asked for just before the friends' is not shown as theirs.
        string friends = menu.Run("click Panel_Pop_Ranking PopRackingTypeButtonClick 0", "click Panel_Pop_Ranking PopRackingTypeButtonClick 1", "wait 0.5", "show");
        Assert.Contains("text_playerName: " + friend.nickname, friends);
        Assert.DoesNotContain("text_playerName: " + stranger, friends);
        // With the friend first on the coins tab, row 1 is the player's own, opened in the
        // other-player panel.
        menu.Run("click Panel_Pop_Ranking PopRankingMoneyItemClick 1", "wait 0.5");
        Assert.Equal(self, Other().text_nickName.text);
        });
    }

    static Panel_Pop_OtherPlayer Other()
    {
        // Reads the first other-player panel found; the tests call it while one is open.
        return UnityEngine.Object.FindObjectsOfType<Panel_Pop_OtherPlayer>()[0];
    }
}
