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
        Assert.Equal("dead_9_01", Play.SpriteName("obstacle_dishs"));
        Assert.Equal("over_dead_9", ObscuredPrefs.GetString("DEAD_ICON_NAME"));
        Assert.Equal(GameStatus.GameStatusPause, GameManager.gameStatus);

        Host.Click("Restart");
        Assert.Equal(TofuAction.TofuActionRush, Play.Get<TofuScript>("tofu").itemAction);
        Host.Hit("tofu", "obstacle_toothpick");
        Host.Wait(0.3f);
        Assert.Null(Host.Find("obstacle_toothpick"));

        Host.Wait(3.5f);
        Host.Click("capsule_protect");
        Host.Wait(0.2f);
        Assert.Equal(TofuAction.TofuActionProtect, Play.Get<TofuScript>("tofu").itemAction);
        Host.Hit("tofu", "obstacle_oven");
        Host.Wait(0.5f);
        Assert.Null(Host.Find("obstacle_oven"));
        Assert.Equal(GameStatus.GameStatusRun, GameManager.gameStatus);

        LevelTests.StartLevel(9, "DinningScene");
        Time.timeScale = 20;
        Host.Frames(80);
        Time.timeScale = 1;
        Assert.Equal(1, LevelEventManager.GetOtherAnimResultByKey("flee_obstacle_toothpick"));
        Assert.Empty(Engine.errors);
    }
}
