/*
 * Checks that energy refills from the saved device uptime mark, and how the countdown label reads
 * below, at and above the cap of five.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class EnergyTests
{
    const string Energy = "Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY";

    /// <summary>
    /// Moves the saved uptime mark back by the given minutes in milliseconds; for example, 25 gives
    /// now − 1 500 000.
    /// </summary>
    static void MarkMinutesAgo(int minutes)
    {
        long now = long.Parse(com.ValvoDex.CrazyTofu.Unitls.GetDeviceRunningTime());
        ObscuredPrefs.SetString("DEVICES_RUNNING_TIME", (now - minutes * 60 * 1000) + string.Empty);
    }

    [Fact]
    public void EnergyRefillsFromTheUptimeClockWithACountdownUpToFive()
    {
        Host.Start();
        ObscuredPrefs.SetInt(Energy, 2);
        MarkMinutesAgo(25);
        Engine.LoadLevel("MainScene");
        Host.Frames(1);
        // Twenty-five minutes lifts 2 to 4 and leaves 05:00 on the countdown, which reads 04:59 a
        // second later.
        Assert.Equal(4, Play.Int(Energy));
        Assert.Null(Host.Find("life_5"));
        Assert.NotNull(Host.Find("life_4"));
        Assert.Equal("05:00", Play.Text("calculater"));
        Host.Wait(1.1f);
        Assert.Equal("04:59", Play.Text("calculater"));

        ObscuredPrefs.SetInt(Energy, 4);
        MarkMinutesAgo(25);
        Host.Away();
        // From 4, the same 25 minutes stops at the cap of 5, and the countdown then shows --:--.
        Assert.Equal(5, Play.Int(Energy));
        Host.Wait(1);
        Assert.Equal("--:--", Play.Text("calculater"));

        ObscuredPrefs.SetInt(Energy, 7);
        Host.Away();
        // Seven is above the cap, and the label shows the 2 over five.
        Assert.Equal(" +2", Play.Text("calculater"));
    }
}
