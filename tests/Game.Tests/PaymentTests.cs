/*
 * Checks purchases paid with money. Billing.sfunityoffline_set_paid turns payment success on and
 * off. An unpaid buy reports Event_Store_Purchase_Failed with FAILEDID=1 and changes nothing,
 * while a paid one grants its contents. The finally blocks set payments back to unpaid even when
 * an assertion fails.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class PaymentTests
{
    [Fact]
    public void StorePurchasesWithMoneyFailUnpaidAndGrantWhenPaid()
    {
        Host.Start();
        Host.Click("main_menu", "BuyCoins");
        Play.WaitFor("StoreScene");
        try
        {
            string printed = Play.Printed(() => Host.Click("021_store_item", "itemBuyClicked"));
            Assert.Contains("umeng Analytics.Event Event_Store_Purchase_Failed ITEMID=Item_Coins_2000,FAILEDID=1", printed);
            Assert.Equal(5000, Play.Int("TOTAL_COINS"));

            // Once paid, the coin item adds 6000 (5000 → 11000), and totalCoinsObj shows the same.
            Billing.sfunityoffline_set_paid(1);
            printed = Play.Printed(() => Host.Click("021_store_item", "itemBuyClicked"));
            Assert.Contains("Event_Store_Purchase_Successed", printed);
            Assert.Equal(11000, Play.Int("TOTAL_COINS"));
            Assert.Equal("11000", Play.Text("totalCoinsObj"));

            Host.Click("Package");
            // The package adds 200 coins and one revive, uses up its single allowed purchase, and
            // turns its buy button off.
            Host.Click("031_store_item", "itemBuyClicked");
            Assert.Equal(11200, Play.Int("TOTAL_COINS"));
            Assert.Equal(1, Play.Int("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY"));
            Assert.Equal(0, Play.Int("Item_Package_StartupTOFU_PACKAGE_LIMIT_COUNT"));
            Assert.False(Host.Find("031_store_item").transform.FindChild("buyButton").GetComponent<UIButton>().enabled);
        }
        finally { Billing.sfunityoffline_set_paid(0); }
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ThePackPopupFailsUnpaidGrantsWhenPaidAndTheFreePackCostsNothing()
    {
        Host.Start();
        Host.Click("Item_Package_Startup");
        // Bought unpaid from the main menu popup, the startup pack fails and coins stay at 5000.
        string printed = Play.Printed(() => Host.Click("Package", "BuyPackage"));
        Assert.Contains("Event_Store_Purchase_Failed ITEMID=Item_Package_Startup,FAILEDID=1", printed);
        Assert.Equal(5000, Play.Int("TOTAL_COINS"));

        Billing.sfunityoffline_set_paid(1);
        try { Host.Click("Package", "BuyPackage"); }
        finally { Billing.sfunityoffline_set_paid(0); }
        // Once paid, it adds 200 coins, uses up its limit, closes, and changes the icon sprite.
        Assert.Equal("5200", Play.Text("totalCoins"));
        Assert.Equal(0, Play.Int("Item_Package_StartupTOFU_PACKAGE_LIMIT_COUNT"));
        Assert.Null(Host.Find("Package"));
        Assert.Equal("xinshouhaohua_pkg_btn", Play.SpriteName("icon"));

        Host.Click("main_menu", "StartClassicMode");
        Play.WaitFor("DinningScene");
        // A death in classic mode offers a free package. Taking it adds 100 coins (5200 → 5300),
        // raises revives to 2 and head starts to 1.
        Host.Hit("tofu", "obstacle_toothpick");
        Assert.Equal("免费领取", Play.Text("buttonNameLable"));
        Host.Click("Package", "BuyPackage");
        Assert.Equal(5300, Play.Int("TOTAL_COINS"));
        Assert.Equal(2, Play.Int("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY"));
        Assert.Equal(1, Play.Int("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY"));
        Assert.Empty(Engine.errors);
    }
}
