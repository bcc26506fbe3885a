/*
 * Checks what happens when the tofu dies in classic mode and when a run is paused. Each test
 * starts a run with Play.StartClassic, whose optional callback saves values before the run begins.
 * It then drives the run with Host hits, clicks and timed waits, and reads the outcome from
 * on-screen text, sprite names, GameManager.gameStatus and ObscuredPrefs. Coin totals are compared
 * with 5000, the count before any spending.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class DeathTests
{
    /// <summary>
    /// Three deaths happen in one run. The first revive is bought with 1000 coins, and the second
    /// costs 2000 and is paid with the single revive item. The third also costs 2000 but only 1500
    /// coins are left, so the board's countdown runs out into the score scene.
    /// </summary>
    [Fact]
    public void ReviveCostsRiseThenTheItemThenTooFewCoinsAndTheCountdownEndsTheGame()
    {
        const string reviveItems = "Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY";
        // One revive item is stored before the run, so the second death can spend it.
        Play.StartClassic(() => ObscuredPrefs.SetInt(reviveItems, 1));
        Host.Hit("tofu", "obstacle_toothpick");
        Host.Wait(0.3f);
        Assert.Equal("1000", Play.Text("cookerNeedCoinsText"));
        // Restart on the revive board revives for coins here: 5000 − 1000 = 4000, and the board
        // closes.
        Host.Click("Restart");
        Assert.Equal(4000, Play.Int("TOTAL_COINS"));
        Assert.Null(Host.Find("revive_board"));

        Host.Wait(3.5f);
        Host.Hit("tofu", "knife");
        Host.Wait(0.3f);
        Assert.Equal("2000", Play.Text("cookerNeedCoinsText"));
        Assert.Equal("revive_btn", Host.Find("fuhuoBtn").GetComponentInChildren<UISprite>().spriteName);
        Host.Click("fuhuoBtn");
        // Paying with the item leaves the coins untouched at 4000.
        Assert.Equal(0, Play.Int(reviveItems));
        Assert.Equal(4000, Play.Int("TOTAL_COINS"));

        Host.Wait(3.5f);
        // Coins drop below the 2000 cost, and moving the tofu to y = -400 ends the run without an
        // obstacle.
        ObscuredPrefs.SetInt("TOTAL_COINS", 1500);
        Play.Get<TofuScript>("tofu").transform.position = new Vector3(0, -400, 0);
        Host.Wait(0.3f);
        // The cost stays at 2000, so the item revive did not raise it, and 1500 < 2000 gives the
        // disabled sprite.
        Assert.Equal("2000", Play.Text("cookerNeedCoinsText"));
        Assert.Equal("revive_btn_disable", Host.Find("fuhuoBtn").GetComponentInChildren<UISprite>().spriteName);
        // Restart with too few coins opens the buy dialog instead of reviving; cancelling it
        // brings the revive board back.
        Host.Click("Restart");
        Assert.Null(Host.Find("revive_board"));
        Assert.NotNull(Host.Find("BuyByMoneyDialog_2D(Clone)"));
        Host.Click("BuyByMoneyDialog_2D(Clone)", "ClickCancel");
        Assert.NotNull(Host.Find("revive_board"));
        // Nothing more is clicked, so only the countdown can reach ScoreScene, which reports the
        // classic run as failed with 0-0.
        string printed = Play.Printed(() => Play.WaitFor("ScoreScene"));
        Assert.Contains("umeng GA.FailLevel 0-0", printed);
        Assert.Equal("over_dead_0", Play.SpriteName("tofuIconObj"));
        Assert.Empty(Engine.errors);
    }

    /// <summary>
    /// The round revive item saves the first death without the board or any coins and removes its
    /// sign. The second death falls back to the revive board.
    /// </summary>
    [Fact]
    public void TheRoundReviveSavesTheFirstDeathOnly()
    {
        Play.StartClassic(() => ObscuredPrefs.SetInt("Item_Usage_ROUND_REVIVE_KEYTOFU_SPECIAL_ABILITY_COUNT_KEY", 10));
        Assert.NotNull(Host.Find("roundReviveSign"));
        Host.Hit("tofu", "obstacle_toothpick");
        Host.Wait(1);
        Assert.Equal(GameStatus.GameStatusRun, GameManager.gameStatus);
        Assert.Null(Host.Find("revive_board"));
        Assert.Null(Host.Find("roundReviveSign"));
        Assert.Equal(5000, Play.Int("TOTAL_COINS"));

        Host.Wait(3);
        Host.Hit("tofu", "obstacle_dishs");
        Host.Wait(0.3f);
        Assert.NotNull(Host.Find("revive_board"));
    }

    [Fact]
    public void PauseHoldsTheRunUntilContinueAndRestartOrMainMenuLeaveIt()
    {
        Play.StartClassic();
        Host.Wait(1);
        Host.Click("pause_button");
        Assert.NotNull(Host.Find("PauseFrame(Clone)"));
        // The distance read while paused must be unchanged a second later, and must differ a
        // second after Continue.
        string distance = Play.Text("distanceText");
        Host.Wait(1);
        Assert.Equal(distance, Play.Text("distanceText"));
        Host.Click("Continue");
        Assert.Null(Host.Find("PauseFrame(Clone)"));
        Host.Wait(1);
        Assert.NotEqual(distance, Play.Text("distanceText"));

        // The back key opens the same pause frame as the button.
        Host.Back();
        Assert.NotNull(Host.Find("PauseFrame(Clone)"));
        // Restart from pause begins a new run, which uses energy: the count is 3 afterwards and
        // time runs again at scale 1.
        Host.Click("Restart");
        Host.Wait(1);
        Assert.Equal(3, Play.Int("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY"));
        Assert.Null(Host.Find("PauseFrame(Clone)"));
        Assert.Equal(1f, Time.timeScale);

        Host.Click("pause_button");
        Host.Click("MainMenu");
        Play.WaitFor("MainScene");

        // In the bonus stage, Back opens the exit prompt and pauses the game, and goon resumes it.
        Play.StartClassic();
        Play.ReachBonus();
        Host.Back();
        Assert.NotNull(Host.Find("ExitGameNotify(Clone)"));
        Assert.Equal(GameStatus.GameStatusPause, GameManager.gameStatus);
        Host.Click("goon");
        Assert.Null(Host.Find("ExitGameNotify(Clone)"));
        Assert.Equal(GameStatus.GameStatusRun, GameManager.gameStatus);

        // With no energy and 300 coins, Restart stops on TransitionScene with the buy dialog
        // instead of starting a run.
        ObscuredPrefs.SetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
        ObscuredPrefs.SetInt("TOTAL_COINS", 300);
        Host.Click("pause_button");
        Host.Click("Restart");
        Host.Wait(1);
        Assert.Equal("TransitionScene", Application.loadedLevelName);
        Assert.NotNull(Host.Find("BuyByMoneyDialog_2D(Clone)"));
        Assert.Empty(Engine.errors);
    }
}
