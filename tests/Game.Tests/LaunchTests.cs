/*
 * Checks that a first launch writes the starting save, and that a second launch over the same file
 * keeps coins but resets per-round values.
 */
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchSeedsTheSaveAndALaterLaunchKeepsItButResetsTheRound()
    {
        // Deleting the temporary file gives Host.Start a path with no save, as on a first launch.
        string file = Path.GetTempFileName();
        File.Delete(file);
        Host.Start(file);
        Assert.Equal("5000", Play.Text("totalCoins"));
        Assert.Equal(5, Play.Int("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY"));
        Assert.All(new[] { "life_1", "life_2", "life_3", "life_4", "life_5" }, life => Assert.NotNull(GameObject.Find(life)));
        Assert.Equal("Item_Role_Native", ObscuredPrefs.GetString("EQUIP_TOFU_KEY"));
        Assert.Equal(2, Play.Int("Item_Role_NativeTOFU_STATUS_KEY"));

        ObscuredPrefs.SetInt("TOTAL_COINS", 1234);
        ObscuredPrefs.SetInt("ROUND_BEANS", 77);
        ObscuredPrefs.SetInt("VIKING_TOFU_PROTECT_COUNT_KEY", 1);
        // Save writes the changes, so the second Start over the same file reads them.
        ObscuredPrefs.Save();

        Host.Start(file);
        Assert.Equal("1234", Play.Text("totalCoins"));
        // ROUND_BEANS goes back to 0 and the Viking protect count to 3, while coins keep 1234.
        Assert.Equal(0, Play.Int("ROUND_BEANS"));
        Assert.Equal(3, Play.Int("VIKING_TOFU_PROTECT_COUNT_KEY"));
        Assert.Empty(Engine.errors);
        File.Delete(file);
    }
}
