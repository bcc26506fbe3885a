using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>From the main menu through the level map and the level's briefing into its run.</summary>
    internal static void StartLevel(int level, string scene)
    {
        Host.Start();
        ObscuredPrefs.SetInt("CAN_PLAY_SMALL_LEVEL", level);
        Host.Click("main_menu", "StartLevelMode");
        Play.WaitFor("LevelChooseScene");
        Host.Click("level_" + level);
        Host.Click("task_dialog", "StartGame");
        Play.WaitFor(scene);
    }

    static string[] Marks()
    {
        return new[] { Play.SpriteName("task1FinishedSign"), Play.SpriteName("task2FinishedSign"), Play.SpriteName("task3FinishedSign") };
    }

    [Fact]
    public void TheTaskNotifyShowsTheGoalsAndMarksTheCoinGoalThenTheNextOne()
    {
        StartLevel(17, "DinningScene");
        Assert.True(Host.Find("task_notify").activeSelf);
        Assert.Equal(new[] { "达到750CM", "吃到500豆子", "吃到1次冲刺道具" }, new[] { Play.Text("task1Label"), Play.Text("task2Label"), Play.Text("task3Label") });
        Assert.Equal("游戏金币x120，游戏体力x2", Play.Text("awardLabel"));
        Assert.Equal(new[] { "unfinished", "unfinished", "unfinished" }, Marks());

        for (int i = 0; i < 500; i++) GameController.Instance.EarnScore();
        Host.Wait(3);
        Assert.Equal(new[] { "unfinished", "finished", "unfinished" }, Marks());

        GameObject mustard = NGUITools.AddChild(Host.Find("Panel"), GameController.Instance.itemsPool[0]);
        Host.Frames(1);
        Host.Hit("tofu", mustard.name);
        Host.Wait(1);
        Assert.Equal(new[] { "unfinished", "finished", "finished" }, Marks());
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheNotifyMarksANeverUseGoalWhileNothingIsUsed()
    {
        StartLevel(12, "DinningScene");
        Assert.Equal("不使用任何主动道具", Play.Text("task3Label"));
        Host.Wait(1);
        Assert.Equal(new[] { "unfinished", "unfinished", "finished" }, Marks());
    }

    [Fact]
    public void TheMarksFollowTheLinesWhenALevelHasNoCoinOrNoDistanceGoal()
    {
        StartLevel(28, "YardScene");
        Assert.Equal("使用开局冲刺道具", Play.Text("task2Label"));
        Host.Wait(1);
        Host.Click("rush");
        Host.Wait(1);
        Assert.Equal(new[] { "unfinished", "finished", null }, Marks());

        StartLevel(1, "DinningScene");
        Assert.Equal("跳跃3次", Play.Text("task1Label"));
        for (int i = 0; i < 3; i++)
        {
            Host.Hit("tofu", "floor");
            Host.Touch();
        }
        Host.Wait(1);
        Assert.Equal(new[] { "finished", "unfinished", null }, Marks());
    }
}
