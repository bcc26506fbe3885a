/*
 * Handles retry-screen buttons by name. Store and close report a failed level first. Store records
 * whether play was in level mode before loading the store, close ends the game, and Restart
 * revives.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class RetryBoxSprite : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick() {
		if(gameObject.name == "StoreButton") {
			SendGAFailed();
			
			if(ObscuredPrefs.GetInt("GAME_MODE", 0) == 1) {
				GameManager.IsGoStoreFromLevelMap = true;
			} else {
				GameManager.IsGoStoreFromLevelMap = false;
			}
			
			
			Application.LoadLevel("StoreScene");
		} else if(gameObject.name == "CloseButton") {
			SendGAFailed();
			GameController.Instance.GameOver();
		} else if(gameObject.name == "Restart") {
			// Reviving sends no failure report.
			GameController.Instance.GameRevivi(true);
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
