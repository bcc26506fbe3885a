/*
 * Handles flying obstacles. They are removed once they leave the screen bounds cached at start. On
 * a fatal hit their motion stops and the death frames and game-over icon are picked by object
 * name, before the shared contact handling continues.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class FlyKnifeScript : ObstacleScript {
    private Vector3 rightTopPos;
    private Vector3 leftXPos;

    // Use this for initialization
	void Start () {
        // World positions of the screen's top-right and top-left corners, read once. Update
        // compares the object's local position against their y and x.
        rightTopPos = UICamera.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        leftXPos = UICamera.mainCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
	}

    public override void Update() {
        if (this.gameObject.transform.localPosition.y < -Screen.height || this.gameObject.transform.localPosition.y > rightTopPos.y || this.gameObject.transform.localPosition.x < leftXPos.x)
        {
            if (this.gameObject.name.Contains("obstacle_cans"))
            {
                // Cans report their flee event whatever the game mode is.
                LevelEventManager.Event("flee_obstacle_cans");
            }

            NGUITools.Destroy(this.gameObject);
        }
    }

	public override void WillDead ()
	{
		base.WillDead ();

		this.gameObject.rigidbody2D.velocity = new Vector2(0.0f, 0.0f);
		
		if(this.gameObject.name.Contains("obstacle_fly_fishbone")) {
			this.deadImageNameTitle = "dead_6_";
			ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_6");
		} else if(this.gameObject.name.Contains("obstacle_fly_bamboo")){
			this.deadImageNameTitle = "dead_10_";
			ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_10");
		} else if(this.gameObject.name.Contains("obstacle_tire") || this.gameObject.name.Contains("obstacle_cans")) {
            ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_0");
		} else {
			this.deadImageNameTitle = "dead_5_";
			ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_5");
		}
		
		ObscuredPrefs.Save();
	}

	public override void Dead ()
	{
		base.Dead ();
	}
}
