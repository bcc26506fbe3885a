/*
 * Plays classic runs from launch and checks them through scene objects and GameManager's static
 * speed: the distance and score labels, speed-up, item warnings, jumps, rush and death.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class RunTests
{
    /// <summary>
    /// The tofu is looked up on every use, so after the second StartClassic it finds the new
    /// scene's tofu.
    /// </summary>
    static TofuScript Tofu { get { return Play.Get<TofuScript>("tofu"); } }

    [Fact]
    public void AClassicRunTicksScoresSpeedsUpAndSendsFlyingObstaclesAndBubbles()
    {
        Play.StartClassic();
        Host.Wait(1);
        Assert.EndsWith(" CM", Play.Text("distanceText"));
        Assert.NotEqual("0 CM", Play.Text("distanceText"));
        Host.Hit("tofu", "bean_1");
        Assert.Equal("1", Play.Text("scoreText"));

        // With the bean already hit, 409 more give 410. That is past half of the 800 that
        // ReachBonus uses for a full bar, and the speed then reads 720.
        for (int i = 0; i < 409; i++) GameController.Instance.EarnScore();
        Host.Wait(0.2f);
        Assert.Equal(720, GameManager.speed);
        Assert.True(Play.Get<UISlider>("progress").value > 0.5f);

        // Runs up to 600 frames until the warning appears. Exactly one item tagged Mustard, Magnet
        // or Protect must then be present.
        for (int i = 0; i < 600 && Host.Find("warningInfo") == null; i++) Host.Frames(1);
        Assert.NotNull(Host.Find("warningInfo"));
        Assert.Equal(1, GameObject.FindGameObjectsWithTag("Mustard").Length + GameObject.FindGameObjectsWithTag("Magnet").Length
            + GameObject.FindGameObjectsWithTag("Protect").Length);
        Host.Wait(1.1f);
        Assert.Null(Host.Find("warningInfo"));
        Assert.Single(GameObject.FindGameObjectsWithTag("fly_obstacle"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheTofuJumpsTwiceLandsRushesForItsUpgradeLengthAndDiesOffScreen()
    {
        Play.StartClassic();
        Host.Hit("tofu", "floor");
        Host.Touch();
        Assert.Equal(1600, Tofu.rigidbody2D.velocity.y);
        Host.Touch();
        Assert.Equal(1300, Tofu.rigidbody2D.velocity.y);
        // Zeroing the velocity mid-air shows that a third touch is ignored: only two jumps are
        // allowed until the tofu lands again.
        Tofu.rigidbody2D.velocity = new Vector2(0, 0);
        Host.Touch();
        Assert.Equal(0, Tofu.rigidbody2D.velocity.y);
        Host.Hit("tofu", "floor");
        Host.Touch();
        Assert.Equal(1600, Tofu.rigidbody2D.velocity.y);

        // A mustard is spawned from the first pool entry under Panel and given one frame to start
        // before the hit.
        GameObject mustard = NGUITools.AddChild(Host.Find("Panel"), GameController.Instance.itemsPool[0]);
        Host.Frames(1);
        Host.Hit("tofu", mustard.name);
        Host.Wait(0.2f);
        Assert.Equal(2400, GameManager.speed);
        Host.Click("pause_button");
        Host.Click("Continue");
        Assert.True(Tofu.rigidbody2D.isKinematic);
        // Pausing and continuing keeps the rush going: the speed is still 2400 at 2.9 s of waiting
        // after pickup and is back to 700 by 3.2 s.
        Host.Wait(2.7f);
        Assert.Equal(2400, GameManager.speed);
        Host.Wait(0.3f);
        Assert.Equal(700, GameManager.speed);

        // At y = -400 the tofu is below the screen, and one frame is enough for the death to
        // register.
        Tofu.transform.position = new Vector3(0, -400, 0);
        Host.Frames(1);
        Assert.Equal("over_dead_0", ObscuredPrefs.GetString("DEAD_ICON_NAME"));
        Assert.NotNull(Host.Find("revive_board"));

        Play.StartClassic(() => ObscuredPrefs.SetString("EQUIP_TOFU_KEY", "Item_Role_Rabbit"));
        Host.Hit("tofu", "floor");
        Host.Touch();
        Host.Touch();
        Tofu.rigidbody2D.velocity = new Vector2(0, 0);
        Host.Touch();
        // With the rabbit role, a third jump is allowed at 1300 and uses its big-jump sprite.
        Assert.Equal(1300, Tofu.rigidbody2D.velocity.y);
        Assert.Equal("rabbit_tofu_big_jump_001", Play.SpriteName("tofuMask"));
        Assert.Empty(Engine.errors);
    }
}
