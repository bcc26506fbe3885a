/*
 * Checks the score scene that turns a round's beans into coins, and, in the capsules test, the
 * in-run items and double-coins offers that feed it. ShowScore seeds the round prefs, opens the
 * score scene, checks the beans label, then touches once and waits two seconds before the totals
 * are read.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ScoreTests
{
    /// <summary>
    /// Round coins are seeded as beans / 10 with integer division, so 87 beans give 8.
    /// </summary>
    static void ShowScore(int beans, int distance)
    {
        ObscuredPrefs.SetInt("ROUND_BEANS", beans);
        ObscuredPrefs.SetInt("ROUND_COINS", beans / 10);
        ObscuredPrefs.SetInt("ROUND_DISTANCE", distance);
        Engine.LoadLevel("ScoreScene");
        Host.Frames(1);
        Assert.Equal(beans.ToString(), Play.Text("beansLableObj"));
        Host.Touch();
        Host.Wait(2);
    }

    [Fact]
    public void TheScoreScreenTurnsBeansIntoCoinsWithItsBonusesAndKeepsTheBestDistance()
    {
        Host.Start();
        ObscuredPrefs.SetInt("BEST_DISTANCE", 500);
        ShowScore(87, 300);
        // 87 beans give 8 coins on top of the starting 5000. A distance of 300 leaves the best at
        // 500, and all three round values are cleared afterwards.
        Assert.Equal("8", Play.Text("coinsLableObj"));
        Assert.Equal("5008", Play.Text("totalCoinsLableObj"));
        Assert.Equal(500, Play.Int("BEST_DISTANCE"));
        Assert.Equal(0, Play.Int("ROUND_BEANS") + Play.Int("ROUND_COINS") + Play.Int("ROUND_DISTANCE"));

        ObscuredPrefs.SetInt("TOFU_ABILITY_DOUBLE_ACTIVE_KEY", 1);
        ShowScore(87, 800);
        // With the double key set, the 8 coins become 16, for a total of 5008 + 16 = 5024.
        Assert.Equal("16", Play.Text("coinsLableObj"));
        Assert.Equal(5024, Play.Int("TOTAL_COINS"));
        Assert.Equal(800, Play.Int("BEST_DISTANCE"));

        ObscuredPrefs.SetString("EQUIP_TOFU_KEY", "Item_Role_Magician");
        ShowScore(87, 100);
        Assert.Equal(5024 + 17, Play.Int("TOTAL_COINS"));

        ObscuredPrefs.SetInt("GameSceneIndex", 2);
        ShowScore(0, 900);
        Assert.Equal("0", Play.Text("coinsLableObj"));
        Assert.Equal(900, Play.Int("BEST_DISTANCE"));
        // A GameSceneIndex of 2 is set back to 0 once the score scene has run.
        Assert.Equal(0, Play.Int("GameSceneIndex"));

        // Each button is checked from a freshly loaded score scene.
        Host.Click("store_button");
        Play.WaitFor("StoreScene");
        Engine.LoadLevel("ScoreScene");
        Host.Click("retry_button");
        Play.WaitFor("DinningScene");
        Engine.LoadLevel("ScoreScene");
        Host.Click("back_main");
        Play.WaitFor("MainScene");
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void CapsulesSpendStockThenCoinsAndTheDoubleCoinsButtonDoublesTheScore()
    {
        Play.StartClassic(() =>
        {
            ObscuredPrefs.SetInt("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", 1);
            ObscuredPrefs.SetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", 1);
        });
        // The first attract capsule spends the single magnet in stock and no coins. After 4.5 s, a
        // second press with no stock left costs 500 coins.
        Host.Click("capsule_attract");
        Host.Wait(0.2f);
        Assert.Equal(TofuAction.TofuActionAttract, Play.Get<TofuScript>("tofu").itemAction);
        Assert.Equal(0, Play.Int("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY"));
        Assert.Equal(5000, Play.Int("TOTAL_COINS"));
        Host.Wait(4.5f);
        Host.Click("capsule_attract");
        Assert.Equal(4500, Play.Int("TOTAL_COINS"));

        Host.Click("doubleCoins");
        Assert.Equal(0, Play.Int("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY"));
        Assert.NotNull(Host.Find("doubleCoinsSign"));
        // 87 beans with double coins on bank 16 coins once the run ends on the toothpick and the
        // score scene settles.
        for (int i = 0; i < 87; i++) GameController.Instance.EarnScore();
        Host.Hit("tofu", "obstacle_toothpick");
        Host.Wait(0.3f);
        Host.Click("CloseButton");
        Play.WaitFor("ScoreScene");
        Host.Wait(1);
        Assert.Equal(4500 + 16, Play.Int("TOTAL_COINS"));

        Play.StartClassic(() => ObscuredPrefs.SetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", 1));
        // When it is not pressed during the run, the double-coins stock is offered again after
        // death. Pressing it there uses the stock and sets the active key.
        Host.Hit("tofu", "obstacle_toothpick");
        Host.Wait(0.3f);
        Assert.Equal("1", Play.Text("double_coins_count"));
        Host.Click("double_coins");
        Assert.Equal("0", Play.Text("double_coins_count"));
        Assert.Equal(1, Play.Int("TOFU_ABILITY_DOUBLE_ACTIVE_KEY"));
        Assert.NotNull(Host.Find("doubleCoinsSign"));
        Assert.Empty(Engine.errors);
    }
}
