/*
 * Handles the score-screen buttons by GameObject name. Retry reloads a play scene when GameManager
 * reports enough life or coins, and otherwise shows the no-life dialog. The store button records
 * whether GAME_MODE is 1 for the store's Back and Play buttons, and back_main loads the main
 * scene.
 */
using UnityEngine;
using Umeng;
using CodeStage.AntiCheat.ObscuredTypes;

public class ScoreButtonClick : MonoBehaviour {
	void OnClick() {
		if(gameObject.name.Equals ("retry_button")) {		// 挑战下一个
			if(GameManager.IsHasEnoughLifeOrCoins()) {
				if(ObscuredPrefs.GetInt ("GAME_MODE", 0) == 1) {
					string name = "DinningScene";
					int tempSmallLevel = ObscuredPrefs.GetInt("PLAY_SMALL_LEVEL", 1);
					// Level 20 or below loads DinningScene, 21 to 40 YardScene, above 40
					// StreetScene; e.g. level 25 loads YardScene.
					if(tempSmallLevel <= 20) {
						name = "DinningScene";
					}
					else if(tempSmallLevel > 40){
						name = "StreetScene";
					}
					else {
						name = "YardScene";
					}

					Application.LoadLevel(name);
				}
				else {
					Application.LoadLevel("DinningScene");
				}
			}
			else {
				GameManager.ShowNoLifeNotifyDialog(gameObject.transform.parent.parent.gameObject, false, false, null);
			}
		}
		else if(gameObject.name.Equals ("store_button")) { 		// 商店按钮
			if(ObscuredPrefs.GetInt ("GAME_MODE", 0) == 1) {
				GameManager.IsGoStoreFromLevelMap = true;
			}
			else {
				GameManager.IsGoStoreFromLevelMap = false;
			}
			// 进入商店场景
			Application.LoadLevel("StoreScene");
		}
		else if(gameObject.name.Equals ("back_main")) {
			Application.LoadLevel("MainScene");
		}
	}
}
