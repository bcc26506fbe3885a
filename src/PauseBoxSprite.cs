/*
 * Handles the pause-box buttons. Every button except Continue reports a failed level, and time
 * runs again. Restart without enough lives or coins opens the no-life dialog instead. Otherwise
 * restart, continue or main menu goes to the scene's controller, and the box is destroyed.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PauseBoxSprite : MonoBehaviour {
	void OnClick() {
		if(gameObject.name != "Continue") {
			if(ObscuredPrefs.GetInt("GAME_MODE", 0) == 1) {
				int smallLevel = ObscuredPrefs.GetInt("PLAY_SMALL_LEVEL", 1);
				Umeng.GA.FailLevel(LevelEventManager.GetGALevelString(smallLevel));
			} else {
				Umeng.GA.FailLevel("0-0");
			}
		}
		// Restores the time scale that the pause button set to 0.
		Time.timeScale = 1.0f;
		
		if (gameObject.name == "Restart" && !GameManager.IsHasEnoughLifeOrCoins ()) {
			GameManager.ShowNoLifeNotifyDialog(gameObject.transform.parent.parent.gameObject, false, false, null);
			// The box is kept, and the dialog hangs under its grandparent.
			return;
		}

		int gameSceneIndex = ObscuredPrefs.GetInt("GameSceneIndex");
		if(gameSceneIndex == 1 || gameSceneIndex == 3 || gameSceneIndex == 5) {
			if (gameObject.name == "Restart"){
				TransitionGameController.Instance.GameRestart();
			} else if(gameObject.name == "Continue") {
				TransitionGameController.Instance.GamePause();
			} else {
				TransitionGameController.Instance.gotoMainScene();
			}
		} else {
			if (gameObject.name == "Restart"){
				GameController.Instance.GameRestart();
			} else if(gameObject.name == "Continue") {
				GameController.Instance.GamePause(true);
			} else {
				GameController.Instance.gotoMainScene();
			}
		}
		
		Destroy(gameObject.transform.parent.gameObject);
	}
}
