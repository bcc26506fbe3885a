/*
 * Oven obstacle with its own contact handling. A protect or Viking charge destroys the oven.
 * Otherwise the fire is hidden, a fake tofu appears, the oven icon is stored, the sound plays, the
 * game freezes and the tofu dies. No death animation is used, and rush gives no escape here.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class OvenScript : ObstacleScript {
    public GameObject fakeTofu;
    public GameObject fire;
	
	// Use this for initialization
	void Awake () {
        // The fake tofu stays hidden until a fatal contact.
        if (fakeTofu != null)
        {
		    fakeTofu.SetActive(false);
        }
	}
	
    private void OnTriggerEnter2D(Collider2D anObject)
    {
        if (isCloseContact || GameManager.gameStatus != GameStatus.GameStatusRun) {
			return;
		}
		
		if(anObject.tag == "Tofu"){
            TofuScript tofuScript = anObject.gameObject.GetComponent<TofuScript>();
            if (tofuScript.itemAction == TofuAction.TofuActionProtect)
            {
                runDestory();
                tofuScript.destoryProtected();
                return;
            } else if (tofuScript && tofuScript.isViking && tofuScript.GetVikingProtectCount() > 0) {
                runDestory();
                tofuScript.ResetVikingProtect(true);
                return;
			}
			
			if(fire) {
				fire.SetActive(false);
			}
            fakeTofu.SetActive(true);
            this.deadImageNameTitle = string.Empty;
            ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_4");
            ObscuredPrefs.Save();
            (this.gameObject.GetComponents(typeof(AudioSource))[0] as AudioSource).Play();
			
			GameController.Instance.GameFreezing(this);
			tofuScript.tofuDead();
			
			// Dead is overridden as empty, so nothing follows.
			Dead();
        }
    }
	
	public override void WillDead()
	{
		base.WillDead ();
	}
	
	public override void Dead ()
	{
	}
}
