/*
 * Water obstacle with its own contact handling. A protect or Viking charge removes it through
 * runDestory. Otherwise a fake tofu appears, the water icon is stored, the sound plays, the game
 * freezes and the tofu dies. There is no rush escape and no death animation.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class WaterSprite : ObstacleScript {
    public GameObject fakeTofu;

    // Use this for initialization
    void Awake() {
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
            }
            else if (tofuScript && tofuScript.isViking && tofuScript.GetVikingProtectCount() > 0)
            {
                runDestory();
                tofuScript.ResetVikingProtect(true);
                return;
            }

            fakeTofu.SetActive(true);
            this.deadImageNameTitle = string.Empty;
            ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_11");
            ObscuredPrefs.Save();
            (this.gameObject.GetComponent(typeof(AudioSource)) as AudioSource).Play();
			
			GameController.Instance.GameFreezing(this);
			tofuScript.tofuDead();
			
			// Dead is empty here, so nothing follows.
			Dead();

        }
    }

    public override void WillDead()
    {
		base.WillDead();
    }

    public override void Dead()
    {
    }
}
