/*
 * Supplies death images for plain obstacles, choosing the water frames and icon for water
 * variants. It removes the object once it has scrolled far past the left edge, and reports a flee
 * event when level mode is on.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BasicObstacle : ObstacleScript {
	public override void WillDead() {
		if(this.gameObject.name.Contains("obstacle_water")) {
			this.deadImageNameTitle = "dead_11_";
			ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_11");
		}
		
		ObscuredPrefs.Save();
	}

	public override void Dead ()
	{
		base.Dead ();
	}

	
	private void OnTriggerEnter2D(Collider2D anObject){
			
	}

	public new virtual void Update () {
		if(this.gameObject.transform.position.x < -Screen.width/2 - 300){
			if(ObscuredPrefs.GetInt("GAME_MODE", 0) == 1) {
				// The clone suffix is stripped, so "obstacle_water(Clone)" reports
				// "flee_obstacle_water".
				LevelEventManager.Event("flee_" + this.gameObject.name.Replace("(Clone)", string.Empty));
			}
			NGUITools.Destroy(this.gameObject);
		}
	}
}
