/*
 * Pan obstacle with its own contact handling. A protect or Viking charge removes the pan through
 * runDestory. Any other tofu contact hides the smoke, shows a fake tofu, stores the pan icon,
 * plays the sound, freezes the game and kills the tofu. Rush gives no escape, and no death
 * animation is used.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PanScript : ObstacleScript {
    public GameObject fakeTofu;
    public GameObject smoke;
	
	// Use this for initialization
	void Awake () {
        // Hidden at wake, and shown only when the tofu dies in the pan.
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
			
			if(smoke) {
				smoke.SetActive(false);
			}
            fakeTofu.SetActive(true);
            this.deadImageNameTitle = string.Empty;
            ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_3");
            ObscuredPrefs.Save();
            (this.gameObject.GetComponents(typeof(AudioSource))[0] as AudioSource).Play();
			
			GameController.Instance.GameFreezing(this);
			tofuScript.tofuDead();
			
			// Dead is empty here.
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
