/*
 * Counts down the revive offer on a slider from 1 to 0 and ends the game with a failure report
 * when it empties. The revive button looks enabled only while revives are owned.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class RetryFrameSprite : MonoBehaviour {
	public UISlider slider;
	public UISprite reviveBtn;

	// Use this for initialization
	void Start () {
		slider.value = 1.0f;
	}
	
	public void StartTimer(bool isResetTime) {
		if(isResetTime) {
			slider.value = 1.0f;
		}

		// Called with an empty slider and no reset, it ends the game at once.
		if(slider.value <= 0) {
			SendGAFailed();
			GameController.Instance.GameOver();
		} else {
			StartCoroutine(Timer());
		}

		if(reviveBtn != null) {
			int reviveCount = ObscuredPrefs.GetInt("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
			if(reviveCount > 0) {
				reviveBtn.spriteName = "revive_btn";
			} else {
				reviveBtn.spriteName = "revive_btn_disable";
			}
		}
	}

	public bool isFinishedTimer() {
		if(slider.value > 0) {
			return false;
		}

		return true;
	}
	
	IEnumerator Timer() {
		while(slider.value > 0) {
			yield return new WaitForSeconds(0.1f);
			// 0.01 every 0.1 s empties a full slider in about ten seconds of scaled time, so the
			// countdown halts while timeScale is 0.
			slider.value -= 0.01f;
		}
		
		if(slider.value <= 0) {
			SendGAFailed();
			GameController.Instance.GameOver();
		}
	}
	
	void SendGAFailed() {
		if(ObscuredPrefs.GetInt("GAME_MODE", 0) == 1) {
			int smallLevel = ObscuredPrefs.GetInt("PLAY_SMALL_LEVEL", 1);
			Umeng.GA.FailLevel(LevelEventManager.GetGALevelString(smallLevel));
		} else {
			Umeng.GA.FailLevel("0-0");
		}
	}
}
