/*
 * Thorn death disables collision and physics, then reads the stored contact to see whether the
 * tofu was jumping. It shifts the thorn and picks frames and icon to match.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class thornSprite : ObstacleScript {
	public override void WillDead() {
		this.gameObject.GetComponent<BoxCollider2D>().enabled = false;

		Destroy(this.rigidbody2D);

		TofuScript tofuScript = enterObject.GetComponent<TofuScript>();

		if(tofuScript.action == TofuAction.TofuActionJump) {
			// Translate works in local space: jumping moves the thorn 30 units up, and otherwise
			// it moves 20 units left.
			this.gameObject.transform.Translate(new Vector3(0, 30, 0));
			this.deadImageNameTitle = "dead_13_";
			ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_12");
		} else {
			this.gameObject.transform.Translate(new Vector3(-20, 0, 0));
			this.deadImageNameTitle = "dead_8_";
			ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_8");
		}
		
		ObscuredPrefs.Save();
	}
	
	public override void Dead() {
		base.Dead ();
	}
}
