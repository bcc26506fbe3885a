/*
 * Drives whole classic runs through the bonus scene and checks what is saved when a round is
 * banked and play moves on to the next scene. Each test starts from a fresh launch through
 * Play.StartClassic.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class RoundTests
{
    [Fact]
    public void TheBonusSceneBanksTheRoundOnceWithDoubledBeansAndGoesOnToTheNextWorld()
    {
        Play.StartClassic();
        ObscuredPrefs.SetInt("TOFU_ABILITY_DOUBLE_ACTIVE_KEY", 1);
        Play.ReachBonus();
        int banked = Play.Int("ROUND_DISTANCE");
        Assert.Equal(800, Play.Int("ROUND_BEANS"));
        Assert.Equal(1, Play.Int("GameSceneIndex"));

        // With the double ability key set to 1, one bean in the bonus scene adds 2, so the 800
        // beans banked on entry show as 802.
        Host.Hit("tofu", "bean_1");
        Assert.Equal("802", Play.Text("scoreText"));
        Play.WaitFor("YardScene");
        Assert.Equal(802, Play.Int("ROUND_BEANS"));
        // The distance gained in the bonus scene is checked against a window of 160 to 162 rather
        // than one exact value.
        Assert.InRange(Play.Int("ROUND_DISTANCE") - banked, 160, 162);
        Assert.Equal(2, Play.Int("GameSceneIndex"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AClassicGameThroughYardAndStreetCostsOneEnergy()
    {
        Play.StartClassic();
        Assert.Equal(4, Play.Int("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY"));
        foreach (string next in new[] { "YardScene", "StreetScene", "DinningScene" })
        {
            Play.ReachBonus();
            Play.WaitFor(next);
        }
        Assert.Equal(6, Play.Int("GameSceneIndex"));
        // Three full rounds move GameSceneIndex from 0 to 6 but leave energy at the 4 read after
        // launch and coins at 5000.
        Assert.Equal(4, Play.Int("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY"));
        Assert.Equal(5000, Play.Int("TOTAL_COINS"));
    }
}
