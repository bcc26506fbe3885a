/*
 * Checks the game's static rules by calling them directly rather than by playing: level and shop
 * lookup tables at their boundaries, the energy refill clock, level goals and store upgrade
 * prices. The first three tests work on cleared or hand-set prefs. Only the upgrade test opens a
 * scene, the store, from a fresh launch.
 */
using System.Collections;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class RulesTests
{
    const string Energy = "Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY";

    [Fact]
    public void LevelAndShopTablesHoldAtTheirEdges()
    {
        // Big levels come in blocks of 20, so 20 maps to 1 and 21 maps to 2. Level 0 still maps to
        // 1.
        Assert.Equal(new[] { 1, 1, 2, 2, 3 }, new[] { 0, 20, 21, 40, 41 }.Select(LevelDataConstants.GetBigLevel));
        Assert.Equal(new[] { "1-20", "2-1", "2-20", "3-1" }, new[] { 20, 21, 40, 41 }.Select(LevelEventManager.GetGALevelString));
        // Level 27 is 20 after level 7 and shares its floors, so the floor table repeats for each
        // big level. Level 61 is past the tables: it gets one floor, no obstacles and an empty
        // coins-and-life entry.
        Assert.Equal(LevelDataConstants.GetFloorsByLevel(7), LevelDataConstants.GetFloorsByLevel(27));
        Assert.Equal(new[] { 1 }, LevelDataConstants.GetFloorsByLevel(61));
        Assert.Empty(LevelDataConstants.GetObstaclesByLevel(61));
        Assert.Empty(LevelDataConstants.GetEarnCoinsCountAndLifeByLevel(61));
        Assert.Equal(new[] { 100, 2 }, LevelDataConstants.GetEarnCoinsCountAndLifeByLevel(3));

        // Flying obstacles have three distinct results: an empty list (level 16), a filled list
        // (level 44), or null for a level with no entry (level 3).
        Assert.Empty(LevelEventManager.GetFlyObstaclesInLevel(16));
        Assert.Equal(new ArrayList { "obstacle_cans" }, LevelEventManager.GetFlyObstaclesInLevel(44));
        Assert.Null(LevelEventManager.GetFlyObstaclesInLevel(3));

        Assert.Equal("0", GameManager.GetPayKey(GameManager.CoinsKey01));
        Assert.Equal("10", GameManager.GetPayKey(GameManager.TofuPackage08Key));
        Assert.Equal(string.Empty, GameManager.GetPayKey(GameManager.CoinsKey05));
        Assert.Equal(string.Empty, GameManager.GetPayKey(GameManager.TofuPackage06Key));
        Assert.Equal(new[] { 1000, 2000, 6000 }, new[] { 1, 2, 3 }.Select(GameManager.GetReviveNeedCoins));
    }

    [Fact]
    public void EnergyRefillsOnlyForWholeIntervalsOnAForwardClockBelowAFullBar()
    {
        PlayerPrefs.DeleteAll();
        ObscuredPrefs.SetInt(Energy, 2);
        ObscuredPrefs.SetString("DEVICES_RUNNING_TIME", "100000");
        // The stored time 100000 is ahead of 50000, so the clock ran backward. No energy is added,
        // the stamp is reset to 50000, and the countdown shows a full 600.
        GameManager.CalculateLifeByTime(50000);
        Assert.Equal(2, Play.Int(Energy));
        Assert.Equal("50000", ObscuredPrefs.GetString("DEVICES_RUNNING_TIME"));
        Assert.Equal(600, GameManager.AddLifeLeftTime);

        // 599999 ms after the stamp is one short of the 600 s interval, so neither the energy nor
        // the stamp changes.
        GameManager.CalculateLifeByTime(50000 + 599999);
        Assert.Equal(2, Play.Int(Energy));
        Assert.Equal("50000", ObscuredPrefs.GetString("DEVICES_RUNNING_TIME"));

        ObscuredPrefs.SetInt(Energy, 5);
        // At 5 energy nothing is added even after 3000000 ms, but the stamp still moves to the new
        // time.
        GameManager.CalculateLifeByTime(50000 + 3000000);
        Assert.Equal(5, Play.Int(Energy));
        Assert.Equal("3050000", ObscuredPrefs.GetString("DEVICES_RUNNING_TIME"));

        ObscuredPrefs.SetInt(Energy, 0);
        ObscuredPrefs.SetString("DEVICES_RUNNING_TIME", com.ValvoDex.CrazyTofu.Unitls.GetDeviceRunningTime());
        ObscuredPrefs.SetInt("TOTAL_COINS", 600);
        // With no energy, 600 coins count as enough. One life then costs 500 coins, and at 100
        // coins a second ReduceOneLife takes nothing.
        Assert.True(GameManager.IsHasEnoughLifeOrCoins());
        GameManager.ReduceOneLife();
        Assert.Equal(100, Play.Int("TOTAL_COINS"));
        Assert.False(GameManager.IsHasEnoughLifeOrCoins());
        GameManager.ReduceOneLife();
        Assert.Equal(100, Play.Int("TOTAL_COINS"));
    }

    [Fact]
    public void ANeverUseGoalIsMetUntilTheItemIsUsed()
    {
        PlayerPrefs.DeleteAll();
        ObscuredPrefs.SetInt("GAME_MODE", 1);
        LevelEventManager.SetLevelAnim(12);
        LevelEventManager.SetDistanceAndBeans(450, 100);
        // Level 12's goals pass at 450 distance and 100 beans until a use_rush event. After it the
        // level fails, and the detail list is true only for the first two of its six entries.
        Assert.True(LevelEventManager.IsPassThisLevel());
        LevelEventManager.Event("use_rush");
        Assert.False(LevelEventManager.IsPassThisLevel());
        Assert.Equal(new ArrayList { true, true, false, false, false, false }, LevelEventManager.IsFailedDetals());

        // Level 61, which lies past the tables, passes with the same state.
        LevelEventManager.SetLevelAnim(61);
        Assert.True(LevelEventManager.IsPassThisLevel());
    }

    [Fact]
    public void AnUpgradeCostsThePriceOfItsNextLevelAndStopsAtFive()
    {
        Host.Start();
        ObscuredPrefs.SetInt("Item_Upgrade_Magnet__LEVEL_KEY", 3);
        ObscuredPrefs.SetInt("Item_Upgrade_Protect__LEVEL_KEY", 5);
        Host.Click("main_menu", "AddLifes");
        Play.WaitFor("StoreScene");
        StoreItemSprite magnet = Play.Get<StoreItemSprite>("017_store_item"), protect = Play.Get<StoreItemSprite>("018_store_item");
        Assert.Equal(new[] { "LV3", "2000" }, new[] { magnet.ablityLevelLable.text, magnet.priceLable.text });
        Assert.Equal("Max", protect.ablityLevelLable.text);
        Assert.False(protect.buyButton.activeSelf);
        // The magnet at level 3 costs 2000 to reach level 4, leaving 3000 of the 5000 coins. The
        // price shown then doubles to 4000.
        Host.Click("017_store_item", "itemBuyClicked");
        Assert.Equal(new[] { "LV4", "4000" }, new[] { magnet.ablityLevelLable.text, magnet.priceLable.text });
        Assert.Equal(3000, Play.Int("TOTAL_COINS"));
    }
}
