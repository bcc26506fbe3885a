/*
 * Buys through the store scene's item buttons from a fresh launch with 5000 coins, then checks
 * coins, saved item keys, button states and the way back. The second test checks the camera sizes
 * for the landscape screen.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class StoreTests
{
    static string Button(string item) { return Host.Find(item).GetComponent<StoreItemSprite>().buyButtonLable.GetComponent<UISprite>().spriteName; }

    [Fact]
    public void TheStoreSellsRolesItemsAndUpgradesForCoinsAndItsBackKeyReturnsToTheLevelMap()
    {
        Host.Start();
        Host.Click("main_menu", "gotoStore");
        Play.WaitFor("StoreScene");
        // The first click buys the chicken role for 2000. The second click equips it, saving
        // status 2 for it and 1 for the native role it replaced.
        Host.Click("02_store_item", "itemBuyClicked");
        Assert.Equal(3000, Play.Int("TOTAL_COINS"));
        Assert.Equal("zhuangbei", Button("02_store_item"));
        Host.Click("02_store_item", "itemBuyClicked");
        Assert.Equal("Item_Role_Chicken", ObscuredPrefs.GetString("EQUIP_TOFU_KEY"));
        Assert.Equal(2, Play.Int("Item_Role_ChickenTOFU_STATUS_KEY"));
        Assert.Equal(1, Play.Int("Item_Role_NativeTOFU_STATUS_KEY"));
        Assert.Equal("zhuangbei", Button("01_store_item"));

        Host.Click("Ability");
        Host.Click("013_store_item", "itemBuyClicked");
        Assert.Equal(1, Play.Int("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY"));
        Assert.Equal(2500, Play.Int("TOTAL_COINS"));

        ObscuredPrefs.SetInt("TOTAL_COINS", 20000);
        // Four upgrades from level 1 to level 5 cost 500, 1000, 2000 and 4000, doubling each time.
        // At level 5 the buy button is hidden.
        for (int i = 0; i < 4; i++) Host.Click("016_store_item", "itemBuyClicked");
        Assert.Equal(5, Play.Int("Item_Upgrade_Rush__LEVEL_KEY"));
        Assert.Equal(20000 - 500 - 1000 - 2000 - 4000, Play.Int("TOTAL_COINS"));
        // The ternary turns the active flag into a string, so a failure reports "shown".
        Assert.Null(Host.Find("016_store_item").transform.FindChild("buyButton").gameObject.activeSelf ? "shown" : null);

        ObscuredPrefs.SetInt("TOTAL_COINS", 100);
        Host.Click("010_store_item", "itemBuyClicked");
        Assert.Contains("¥6.00元购买6000金币", Play.Text("messageLable"));
        // Play.Printed captures console output, and the failed purchase event is read from there.
        // No revive is granted.
        string printed = Play.Printed(() => Host.Click("buy_button"));
        Assert.Contains("Event_Store_Purchase_Failed ITEMID=Item_Coins_2000,FAILEDID=1", printed);
        Assert.Equal(0, Play.Int("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY"));

        Host.Start();
        Host.Click("main_menu", "StartLevelMode");
        Play.WaitFor("LevelChooseScene");
        Host.Click("level_map", "GoStoreScene");
        Play.WaitFor("StoreScene");
        // Escape is held for three frames so the store sees the key. It then returns to the level
        // map it was opened from.
        Input.keysHeld.Add(KeyCode.Escape);
        Host.Frames(3);
        Input.keysHeld.Remove(KeyCode.Escape);
        Play.WaitFor("LevelChooseScene");
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void StoreAndScoreCamerasFollowTheLandscapeScreen()
    {
        Host.Start();
        Host.Click("main_menu", "gotoStore");
        Play.WaitFor("StoreScene");
        // Integer division: 800 * 854 / 480 / 2 is 683200 / 480 = 1423, then 711. The view camera
        // works out as 729316 / 480 = 1519, then 759.
        Assert.Equal(800 * 854 / 480 / 2, Play.Get<Camera>("Camera").orthographicSize);
        Assert.Equal(854 * 854 / 480 / 2, Play.Get<Camera>("View Camera").orthographicSize);
        Camera clip = Play.Get<Camera>("Clip Camera");
        Assert.Equal(new Rect(0, 40f / 480, 0.5f, 400f / 480), clip.rect);
        Assert.Equal(400f / 480, clip.orthographicSize, 4);

        Engine.LoadLevel("ScoreScene");
        // The score camera's size is 854 / 2.
        Assert.Equal(427, Play.Get<Camera>("Camera").orthographicSize);
    }
}
