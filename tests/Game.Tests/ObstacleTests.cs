/*
 * Checks obstacle deaths and what breaks obstacles. Each obstacle kills with its own sprite and
 * saved dead icon. The rush given by a revive and the protect capsule destroy what they hit. A
 * level counts the obstacles fled, and a block pushes the tofu until it dies.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ObstacleTests
{
    [Fact]
    public void AnObstacleKillsWithItsOwnPictureUnlessRushOrShieldBreaksItAndFleeingCountsInLevels()
    {
        Play.StartClassic();
        Host.Hit("tofu", "obstacle_dishs");
        // The obstacle swaps to its own death sprite, the matching icon is saved, and the game
        // pauses.
        Assert.Equal("dead_9_01", Play.SpriteName("obstacle_dishs"));
        Assert.Equal("over_dead_9", ObscuredPrefs.GetString("DEAD_ICON_NAME"));
        Assert.Equal(GameStatus.GameStatusPause, GameManager.gameStatus);

        Host.Click("Restart");
        // Reviving from the board gives a rush.
        Assert.Equal(TofuAction.TofuActionRush, Play.Get<TofuScript>("tofu").itemAction);
        GameObject toothpick = Host.Find("obstacle_toothpick");
        Host.Hit("tofu", "obstacle_toothpick");
        Host.Wait(0.3f);
        // Unity's == reports a destroyed object as null, so this shows the rush destroyed the
        // toothpick.
        Assert.True(toothpick == null);

        Host.Wait(3.5f);
        Host.Click("capsule_protect");
        Host.Wait(0.2f);
        Assert.Equal(TofuAction.TofuActionProtect, Play.Get<TofuScript>("tofu").itemAction);
        GameObject oven = Host.Find("obstacle_oven");
        Host.Hit("tofu", "obstacle_oven");
        Host.Wait(0.5f);
        Assert.True(oven == null);
        Assert.Equal(GameStatus.GameStatusRun, GameManager.gameStatus);

        LevelTests.StartLevel(8, "DinningScene");
        Assert.Contains("umeng GA.FinishLevel 1-8", Play.Printed(LevelTests.WaitForFinishBox));
        // Level 8 passes, and its run counts three fled knife obstacles.
        Assert.Equal(3, LevelEventManager.GetOtherAnimResultByKey("flee_obstacle_fix_knife"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ABlockPushesTheRunningTofuBackUntilItIsOffTheScreen()
    {
        LevelTests.StartLevel(25, "YardScene");
        Host.Hit("tofu", "floor");
        Host.Hit("tofu", "obstacle_big_stone");
        // The first hit pushes the tofu back to an x between 1300 and 1400.
        Assert.InRange(Play.Get<TofuScript>("tofu").transform.position.x, 1300, 1400);
        // Hits repeat a quarter second apart, up to 200 of them, until the run stops. The death
        // uses icon over_dead_0, and the stone still exists.
        for (int i = 0; i < 200 && GameManager.gameStatus == GameStatus.GameStatusRun; i++)
        {
            Host.Hit("tofu", "obstacle_big_stone");
            Host.Wait(0.25f);
        }
        Assert.Equal("over_dead_0", ObscuredPrefs.GetString("DEAD_ICON_NAME"));
        Assert.NotNull(Host.Find("obstacle_big_stone"));
    }
}
