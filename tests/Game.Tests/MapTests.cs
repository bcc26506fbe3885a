/*
 * Checks the level map and the lines printed for analytics. With 20 levels unlocked, the map
 * marks, locks and scrolls its levels. A level without energy, or coins to buy it, opens a buy
 * dialog in place of the briefing. Store purchases and abandoned levels print Umeng lines, which
 * are read back with Play.Printed.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MapTests
{
    [Fact]
    public void TheLevelMapShowsProgressFocusesOnItAndAsksForEnergyBeforeALevel()
    {
        Host.Start();
        ObscuredPrefs.SetInt("CAN_PLAY_SMALL_LEVEL", 20);
        Host.Click("main_menu", "StartLevelMode");
        Play.WaitFor("LevelChooseScene");
        Assert.NotNull(Host.Find("levle_choose(Clone)"));
        // The chooser marker sits under level 20, the furthest unlocked. Level 5 shows finished
        // and 20 not yet, while 21 is greyed out with its button off.
        Assert.Same(Host.Find("level_20").transform, Host.Find("levle_choose(Clone)").transform.parent);
        Assert.Equal("level_bean", Play.Get<LevelChooseSprite>("level_5").beanSprite.spriteName);
        Assert.True(Play.Get<LevelChooseSprite>("level_5").finishedSign.activeSelf);
        Assert.False(Play.Get<LevelChooseSprite>("level_20").finishedSign.activeSelf);
        Assert.Equal("level_bean_disable", Play.Get<LevelChooseSprite>("level_21").beanSprite.spriteName);
        Assert.False(Play.Get<UIButton>("level_21").enabled);
        Assert.Null(Host.Find("cloud1"));
        Assert.NotNull(Host.Find("cloud3"));
        // With 20 unlocked, cloud1 is gone, cloud3 remains, and the scroll stands at x = -1200.
        Assert.Equal(-1200, Host.Find("level_scroll").transform.localPosition.x);

        // The locked level opens no briefing; level 5 does, and CloseDialog removes it.
        Host.Click("level_21");
        Assert.Null(Host.Find("task"));
        Host.Click("level_5");
        Assert.Equal("使用磁铁道具", Play.Text("task1Label"));
        Host.Click("task_dialog", "CloseDialog");
        Assert.Null(Host.Find("task"));

        // With no energy and 499 coins, level 3 shows the 3D buy dialog and sets
        // IsGoStoreFromLevelMap. Go Store opens the coin tab, and Back leads to LevelChooseScene
        // rather than MainScene.
        ObscuredPrefs.SetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
        ObscuredPrefs.SetInt("TOTAL_COINS", 499);
        Host.Click("level_3");
        Assert.Null(Host.Find("task"));
        Assert.NotNull(Host.Find("BuyByMoneyDialog_3D(Clone)"));
        Assert.True(GameManager.IsGoStoreFromLevelMap);
        Host.Click("BuyByMoneyDialog_3D(Clone)", "ClickGoStore");
        Play.WaitFor("StoreScene");
        Assert.False(Play.Get<UIButton>("Coins").isEnabled);
        Host.Click("Back");
        Play.WaitFor("LevelChooseScene");

        Host.Click("level_3");
        Host.Click("BuyByMoneyDialog_3D(Clone)", "ClickCancel");
        Host.Click("level_map", "BackMainScene");
        Play.WaitFor("MainScene");
        // Without energy, classic mode stays on MainScene and shows the 2D dialog.
        Host.Click("main_menu", "StartClassicMode");
        Host.Wait(1);
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.NotNull(Host.Find("BuyByMoneyDialog_2D(Clone)"));
        Host.Click("main_menu", "AddLifes");
        Play.WaitFor("StoreScene");
        Host.Click("Back");
        Play.WaitFor("MainScene");
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void StorePurchasesAndLevelFailuresAreReported()
    {
        Host.Start();
        Host.Click("main_menu", "gotoStore");
        Play.WaitFor("StoreScene");
        // Buying the role item prints the purchase event, a GA.Buy of 1 at 5000, and the success
        // event.
        string printed = Play.Printed(() => Host.Click("03_store_item", "itemBuyClicked"));
        Assert.Contains("umeng Analytics.Event Event_Store_Purchase Item_Role_Rabbit", printed);
        Assert.Contains("umeng GA.Buy Item_Role_Rabbit 1 5000", printed);
        Assert.Contains("umeng Analytics.Event Event_Store_Purchase_Successed Item_Role_Rabbit", printed);

        // A fresh StartLevel then abandons level 3 from the pause menu, which reports it failed as
        // 1-3.
        LevelTests.StartLevel(3, "DinningScene");
        Host.Click("pause_button");
        printed = Play.Printed(() => Host.Click("MainMenu"));
        Assert.Contains("umeng GA.FailLevel 1-3", printed);
    }
}
