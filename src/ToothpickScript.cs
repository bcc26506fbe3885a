/*
 * Picks death frames and game-over icon by name: toothpick obstacles get the dead_2 set, and every
 * other obstacle using this component gets the dead_9 set.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ToothpickScript : ObstacleScript {
	public override void WillDead() {
		if(this.gameObject.name.Contains("obstacle_toothpick")) {
			this.deadImageNameTitle = "dead_2_";
			ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_2");
		} else {
			this.deadImageNameTitle = "dead_9_";
			ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_9");
		}
		
		ObscuredPrefs.Save();
	}

	public override void Dead ()
	{
		base.Dead ();
	}
}
