/*
 * Pause button: stops time, then asks the scene's controller to pause. A click while already
 * paused does nothing.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PauseScript : MonoBehaviour {
	void OnClick() {
		if (GameManager.gameStatus == GameStatus.GameStatusPause) {
			return;
		}
		Time.timeScale = 0;
		
		int gameSceneIndex = ObscuredPrefs.GetInt("GameSceneIndex");
		if(gameSceneIndex == 1 || gameSceneIndex == 3 || gameSceneIndex == 5) {
			TransitionGameController.Instance.GamePause();
		} else {
			GameController.Instance.GamePause(true);
		}
	}
}
