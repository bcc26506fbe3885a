/*
 * On death, hides the handle parts and selects the knife death frames and icon. For objects named
 * "knife", the base handler animates the parent.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class KnifeScript : ObstacleScript {
    public GameObject handle;
    public GameObject handleBlock;

	public override void WillDead() {
        handle.SetActive(false);
        handleBlock.SetActive(false);
		this.deadImageNameTitle = "dead_1_";
		
		ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_1");
		ObscuredPrefs.Save();
	}
	
	public override void Dead() {
		base.Dead ();
	}
}
