/*
 * Drives the main menu through scripted clicks while Net.Served answers its requests, then checks
 * the coins, golds and equipped items in PlayerManager and the text that a "show" step returns.
 * Each test starts from MenuTests.Menu, with a player whose counts read 5000 coins and 20 golds in
 * the first assertions, and traces each purchase, equip or cue rise through those totals. A "wait"
 * follows each click that talks to the server so the reply is in before the next check; clicks run
 * back to back with no wait check what becomes of a reply that arrives after the screen has moved
 * on.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Shop, money, inventory and cue upgrades in the main menu, with the server stand-in.
public class ShopTests
{
    /// <summary>
    /// The cue tab opens first with the Maple cue at 3000 against 5000 coins, so buying it leaves
    /// 5000 - 3000 = 2000, seen both in SelfInfo and in the money panel; the next cue asks for more
    /// diamonds than are held, is refused, and golds stay at 20.
    /// </summary>
    [Fact]
    public void TheShopListsItsTabsAndSellsForCoinsOrDiamonds()
    {
        Net.Served(() =>
        {
        Play menu = MenuTests.Menu();
        string cues = menu.Run("click MainMenuMain PopShopOpen true", "wait 0.5", "show");
        Assert.Contains("text_cueName: Maple cue", cues);
        Assert.Contains("text_price: 3000", cues);
        Assert.Contains("text_coins: 5000", cues);
        // The other four tabs are only checked to list at least one priced item, not any
        // particular goods.
        foreach (string tab in new[] { "1", "2", "3", "4" })
            Assert.Contains("text_price: ", menu.Run("click Panel_Pop_Shop PopShopLableButtonClick " + tab, "wait 0.5", "show"));

        // Back to the cue tab first, so the cue items clicked next are the ones on show.
        menu.Run("click Panel_Pop_Shop PopShopLableButtonClick 0", "wait 0.5");
        string bought = menu.Run("click Pop_ShopCue_Item#1 BuyButtonClick", "wait 0.5", "show");
        Assert.Equal(2000, PlayerManager.Instance.SelfInfo.coins);
        Assert.Contains("panel_money/text_coinsNum: 2000", bought);
        Assert.Contains("text_warning: " + StaticText.TISP_BUY_OK, bought);
        string refused = menu.Run("click Pop_ShopCue_Item#2 BuyButtonClick", "wait 0.5", "show");
        Assert.Contains("text_warning: not enough diamonds", refused);
        Assert.Equal(20, PlayerManager.Instance.SelfInfo.golds);

        // The bought cue then appears in the package.
        string package = menu.Run("click MainMenuMain PopPackageOpen true", "wait 0.5", "show");
        Assert.Contains("Maple cue", package);
        });
    }

    /// <summary>
    /// Coin item #1 trades 10 golds for 1000 coins, so 5000 becomes 6000 and 20 becomes 10; a
    /// diamond charge on tab 1 ends in the failure warning and golds stay at 10.
    /// </summary>
    [Fact]
    public void CoinsAreBoughtWithDiamondsAndAChargeStaysUnpaid()
    {
        Net.Served(() =>
        {
        Play menu = MenuTests.Menu();
        string coins = menu.Run("click Panel_Money Panel_Money_OnButtonClick 0", "wait 0.5", "show");
        Assert.Contains("Pop_MoneyCoin_Item0", coins);
        menu.Run("click Pop_MoneyCoin_Item#1 BuyCoinsButtonClick", "wait 0.5");
        Assert.Equal(6000, PlayerManager.Instance.SelfInfo.coins);
        Assert.Equal(10, PlayerManager.Instance.SelfInfo.golds);

        string charges = menu.Run("click Panel_Pop_Money PopMoneyLableButtonClick 1", "wait 0.5", "show");
        Assert.Contains("Pop_MoneyDiamond_Item1", charges);
        Assert.Contains("text_warning: 充值失败，请重新尝试", menu.Run("click Pop_MoneyDiamond_Item#1 BuyDiamondButtonClick", "wait 0.5", "show"));
        Assert.Equal(10, PlayerManager.Instance.SelfInfo.golds);
        });
    }

    // The store stand-in refuses; even a purchase a test's store pays is refused by the server.
    [Fact]
    public void AnApplePurchaseEndsUnpaid()
    {
        Net.Served(() =>
        {
        Play menu = MenuTests.Menu();
        // Init takes both product ids as one comma-separated argument; the 2.5 s wait lets it
        // finish before initOK is read.
        menu.Run("add AppleSDKManager", "click AppleSDKManager Init zs201,zs451", "wait 2.5");
        Assert.True(AppleSDKManager.instance.initOK);
        var results = new System.Collections.Generic.List<bool>();
        // results.Add collects each purchase's bool outcome in call order.
        AppleSDKManager.Pay("zs201", "1200", results.Add);
        menu.Run("wait 0.2");
        Reign.InAppPurchaseManager.TestPurchasesPaid = true;
        try
        {
            AppleSDKManager.Pay("zs451", "3000", results.Add);
            menu.Run("wait 0.5");
        }
        finally
        {
            Reign.InAppPurchaseManager.TestPurchasesPaid = false;
        }
        // Both outcomes are false and golds stay at 20: even the purchase the store paid grants no
        // diamonds.
        Assert.Equal(new[] { false, false }, results);
        Assert.Equal(20, PlayerManager.Instance.SelfInfo.golds);
        });
    }

    [Fact]
    public void ThePackageEquipsAndTheCueRisesByStarsToItsMaximum()
    {
        Net.Served(() =>
        {
        Play menu = MenuTests.Menu();
        // A cue and a table are bought first so the package has a second item of each to equip.
        menu.Run("click MainMenuMain PopShopOpen true", "wait 0.5", "click Pop_ShopCue_Item#1 BuyButtonClick", "wait 0.5",
            "click Panel_Pop_Shop PopShopLableButtonClick 1", "wait 0.5", "click Pop_ShopTable_Item#1 BuyButtonClick", "wait 0.5");
        menu.Run("click MainMenuMain PopPackageOpen true", "wait 0.5", "click Pop_PackageCue_Item#2 UseButtonClick", "wait 0.5");
        // Using package cue #2 equips itemid 2002; the table clicked later equips 1002 the same
        // way.
        Assert.Equal(2002, PlayerManager.Instance.SelfInfo.cue.itemid);
        // A tab left before its reply comes stays hidden.
        menu.Run("click Panel_Pop_Package PopPackageLableButtonClick 0", "click Panel_Pop_Package PopPackageLableButtonClick 1", "wait 0.5");
        // scrollRect_panel holds one scroll view per package tab; after the quick switch only tab
        // 1's may be active.
        ScrollRect[] tabs = MainMenuMain.instance.panel_pop_package.scrollRect_panel;
        Assert.Equal(new[] { false, true }, new[] { tabs[0].gameObject.activeSelf, tabs[1].gameObject.activeSelf });
        menu.Run("click Pop_PackageTable_Item#2 UseButtonClick", "wait 0.5");
        Assert.Equal(1002, PlayerManager.Instance.SelfInfo.table.itemid);

        // The bought cue comes with 300 experience: its first two stars need 100 and 200.
        menu.Run("click Panel_Pop_Package PopPackageLableButtonClick 0", "wait 0.5", "click Panel_Pop_Package PopCueItemClick 1");
        // Before any star text_money reads 200; the first rise turns it to 400 and the first stat
        // from 490 to 500 on the second.
        Assert.Contains("text_money: 200", menu.Run("show"));
        menu.Run("click Panel_Pop_CueInfo OnButtonLvUpClick", "wait 0.5");
        Panel_Pop_CueInfo info = MainMenuMain.instance.panel_pop_cueInfo;
        Assert.True(MainMenuMain.instance.panel_pop_cueLvUp.gameObject.activeSelf);
        Assert.Equal(new[] { "490", "400" }, new[] { info.text_cueInfo[0].text, info.text_money.text });
        Assert.True(info.image_star[0].gameObject.activeSelf);
        menu.Run("click Panel_Pop_CueInfo OnButtonLvUpClick", "wait 0.5");
        Assert.Equal("500", info.text_cueInfo[0].text);
        Assert.True(info.image_star[1].gameObject.activeSelf);
        // No experience is left for the third: the button stays shut.
        menu.Run("click Panel_Pop_CueInfo OnButtonLvUpClick", "wait 0.5");
        // Still 500: the two stars took 100 + 200, the whole 300 experience.
        Assert.Equal("500", info.text_cueInfo[0].text);
        });
    }

    // A cue with all stars rises a grade for diamonds, back to no stars; its max panel shows the top grade's stats.
    [Fact]
    public void TheCueRisesAGradeAndItsMaximumShows()
    {
        // Cue #3 comes with all its stars, so the level-up button raises its grade instead: the
        // first star goes dark again and text_money reads 200.
        Net.Served(() =>
        {
        Play menu = MenuTests.Menu();
        menu.Run("click MainMenuMain PopShopOpen true", "wait 0.5", "click Pop_ShopCue_Item#3 BuyButtonClick", "wait 0.5",
            "click MainMenuMain PopPackageOpen true", "wait 0.5", "click Panel_Pop_Package PopCueItemClick 1");
        menu.Run("click Panel_Pop_CueInfo OnButtonLvUpClick", "wait 0.5");
        Assert.Equal("200", MainMenuMain.instance.panel_pop_cueInfo.text_money.text);
        Assert.True(MainMenuMain.instance.panel_pop_cueLvUp.gameObject.activeSelf);
        Assert.False(MainMenuMain.instance.panel_pop_cueInfo.image_star[0].gameObject.activeSelf);
        // The max panel opens with no server reply, so no wait is needed; the top grade's first
        // three stats are 620, 620 and 58.
        menu.Run("click Panel_Pop_CueInfo OnButtonMaxClick");
        Assert.True(MainMenuMain.instance.panel_pop_cueMax.gameObject.activeSelf);
        Assert.Equal(new[] { "620", "620", "58" }, MainMenuMain.instance.panel_pop_cueMax.text_cueInfo.Take(3).Select(t => t.text));
        });
    }

    [Fact]
    public void TheCharacterIsUsedAndTheTableAndCharacterPreviewsOpen()
    {
        // Heroes sit on shop tab 2; hero #1 costs 10 of the 20 golds, and package hero #2 equips
        // character 5002.
        Net.Served(() =>
        {
        Play menu = MenuTests.Menu();
        menu.Run("click MainMenuMain PopShopOpen true", "wait 0.5", "click Panel_Pop_Shop PopShopLableButtonClick 2", "wait 0.5",
            "click Pop_ShopHero#1 BuyButtonClick", "wait 0.5");
        Assert.Equal(10, PlayerManager.Instance.SelfInfo.golds);
        menu.Run("click MainMenuMain PopPackageOpen true", "wait 0.5", "click Panel_Pop_Package PopPackageLableButtonClick 2", "wait 0.5",
            "click Pop_PackageHero#2 UseButtonClick", "wait 0.5");
        Assert.Equal(5002, PlayerManager.Instance.SelfInfo.character.itemid);

        // The hero and table previews open with no wait; the hero's name comes from
        // StaticText.heroName at the clicked index.
        menu.Run("click Panel_Pop_Package PopHeroClick 1");
        Assert.True(MainMenuMain.instance.panel_pop_heroShow.gameObject.activeSelf);
        Assert.Contains("text_name: " + StaticText.heroName[1], menu.Run("show"));
        menu.Run("click Panel_Pop_Package PopPackageLableButtonClick 1", "wait 0.5", "click Panel_Pop_Package PopTableItemClick 0");
        Assert.True(MainMenuMain.instance.panel_pop_tableShow.gameObject.activeSelf);
        });
    }
}
