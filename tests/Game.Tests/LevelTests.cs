/*
 * Tests level mode. StartLevel walks from a fresh start through the level map and briefing into a
 * level's scene. The tests then check the three task lines, their finish marks, the finish box,
 * and what passing or failing grants or takes back. WaitForFinishBox runs a level fast until its
 * result box is up, and other test classes use it as well.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>From the main menu through the level map and the level's briefing into its run.</summary>
    internal static void StartLevel(int level, string scene, System.Action setup = null)
    {
        Host.Start();
        // Unlocking up to the chosen level lets its map button be clicked. Setup runs after that
        // and before the level is entered, so anything it saves is in place when the level starts.
        ObscuredPrefs.SetInt("CAN_PLAY_SMALL_LEVEL", level);
        setup?.Invoke();
        Host.Click("main_menu", "StartLevelMode");
        Play.WaitFor("LevelChooseScene");
        Host.Click("level_" + level);
        Host.Click("task_dialog", "StartGame");
        Play.WaitFor(scene);
    }

    /// <summary>
    /// Sprite names of the three task finish signs in line order; a line with no sign gives null,
    /// as the second test expects.
    /// </summary>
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

        // 500 EarnScore calls meet the 500-bean second line, and only its mark turns finished.
        for (int i = 0; i < 500; i++) GameController.Instance.EarnScore();
        Host.Wait(3);
        Assert.Equal(new[] { "unfinished", "finished", "unfinished" }, Marks());

        // The first item pool entry is placed under Panel and given a frame to exist before the
        // tofu touches it; picking it up meets the third line.
        GameObject mustard = NGUITools.AddChild(Host.Find("Panel"), GameController.Instance.itemsPool[0]);
        Host.Frames(1);
        Host.Hit("tofu", mustard.name);
        Host.Wait(1);
        Assert.Equal(new[] { "unfinished", "finished", "finished" }, Marks());
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheMarksFollowTheLinesWhenALevelHasNoCoinOrNoDistanceGoal()
    {
        StartLevel(28, "YardScene");
        Assert.Equal("使用开局冲刺道具", Play.Text("task2Label"));
        Host.Wait(1);
        // Using the start rush meets line two, and line three has no sign, so its mark is null.
        Host.Click("rush");
        Host.Wait(1);
        Assert.Equal(new[] { "unfinished", "finished", null }, Marks());

        StartLevel(1, "DinningScene");
        Assert.Equal("跳跃3次", Play.Text("task1Label"));
        // A floor hit followed by a touch makes a jump, and three of them finish line one.
        for (int i = 0; i < 3; i++)
        {
            Host.Hit("tofu", "floor");
            Host.Touch();
        }
        Host.Wait(1);
        Assert.Equal(new[] { "finished", "unfinished", null }, Marks());
    }

    /// <summary>Runs the level until its finish box opens and its buttons answer.</summary>
    internal static void WaitForFinishBox()
    {
        // Time runs twenty times faster while looking for the box, for at most 2000 frames. It is
        // set back to 1 so the 0.6 s wait and later tests run at normal speed.
        Time.timeScale = 20;
        for (int i = 0; i < 2000 && Host.Find("Task_dialog(Clone)") == null; i++) Host.Frames(1);
        Time.timeScale = 1;
        Host.Wait(0.6f);
        Assert.NotNull(Host.Find("Task_dialog(Clone)"));
    }

    static TaskDialogControl FinishBox() { return Host.Find("Task_dialog(Clone)").GetComponentInChildren<TaskDialogControl>(); }

    [Fact]
    public void APassedLevelAwardsAndUnlocksTheNextOneAndNextStartsIt()
    {
        StartLevel(1, "DinningScene");
        for (int i = 0; i < 3; i++)
        {
            Host.Hit("tofu", "floor");
            Host.Touch();
            Host.Touch();
        }
        string printed = Play.Printed(WaitForFinishBox);
        Assert.Contains("umeng GA.FinishLevel 1-1", printed);
        Assert.Equal("✌ 胜利 ✌", FinishBox().resultTitle.text);
        // Passing pays 50 coins (5000 → 5050) and unlocks level 2.
        Assert.Equal(5050, Play.Int("TOTAL_COINS"));
        Assert.Equal(2, Play.Int("CAN_PLAY_SMALL_LEVEL"));

        // GoNextLevel goes straight into level 2, whose first line reads 150CM.
        Host.Click("task_dialog", "GoNextLevel");
        Host.Wait(1);
        Assert.Equal(2, Play.Int("PLAY_SMALL_LEVEL"));
        Assert.Equal("达到150CM", Play.Text("task1Label"));
        Assert.Null(Host.Find("Task_dialog(Clone)"));
    }

    [Fact]
    public void AFailedLevelRetriedTakesBackTheUnusedFreeItemOnce()
    {
        const string headStarts = "Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY";
        StartLevel(28, "YardScene", () => ObscuredPrefs.SetInt(headStarts, 4));
        // The 4 stored head starts read 5 once the level starts, one extra for the run.
        Assert.Equal(5, Play.Int(headStarts));
        string printed = Play.Printed(WaitForFinishBox);
        Assert.Contains("umeng GA.FailLevel 2-8", printed);
        Assert.Equal("闯关失败", FinishBox().resultTitle.text);
        // A failed level leaves the unlock at 28.
        Assert.Equal(28, Play.Int("CAN_PLAY_SMALL_LEVEL"));

        Host.Click("task_dialog", "RetryThisLevel");
        Host.Wait(1);
        Assert.Null(Host.Find("Task_dialog(Clone)"));
        // A retry gives no further extra, so the count stays 5.
        Assert.Equal(5, Play.Int(headStarts));

        WaitForFinishBox();
        Host.Click("task_dialog", "BackLevelMap");
        Play.WaitFor("LevelChooseScene");
        // Leaving for the map takes back the unused extra, which returns the count to 4.
        Assert.Equal(4, Play.Int(headStarts));
        Assert.Empty(Engine.errors);
    }
}
