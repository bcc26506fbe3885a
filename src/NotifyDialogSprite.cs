/*
 * Handles notice-dialog buttons by dispatching on the clicked object's name. exit reports a failed
 * level and passes the Android activity to a native exit call. goon calls the scene's pause entry
 * point. The no-life pair opens the store on tab 2 or returns to the main menu, and any other name
 * shows the cooker.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class NotifyDialogSprite : MonoBehaviour {
	public GameObject dialog;
	public GameObject listCamera;

	[DllImport ("sfunityoffline")]
	private static extern void onExit(IntPtr context);

	// Use this for initialization
	void Start () {
		
	}
	
	void OnClick() {
      	if(gameObject.name == "exit") {
			// Level mode reports the level being played, while other play reports the fixed label
			// "0-0".
			if(ObscuredPrefs.GetInt("GAME_MODE", 0) == 1) {
				int smallLevel = ObscuredPrefs.GetInt("PLAY_SMALL_LEVEL", 1);
				Umeng.GA.FailLevel(LevelEventManager.GetGALevelString(smallLevel));
			} else {
				Umeng.GA.FailLevel("0-0");
			}
			// The using blocks release both Java references once the native call returns.
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					onExit (jo.GetRawObject());
				}
			}
		} else if(gameObject.name == "goon") {
			int gameSceneIndex = ObscuredPrefs.GetInt("GameSceneIndex");
			// Scenes 1, 3 and 5 are run by the transition controller, and all other scenes by the
			// main game controller.
			if(gameSceneIndex == 1 || gameSceneIndex == 3 || gameSceneIndex == 5) {
				TransitionGameController.Instance.GamePause();
			} else {
				GameController.Instance.GamePause(true);
			}
			Destroy(dialog);
      	} else if(gameObject.name == "buy_no_life") {
			// Inside the store, the dialog only refocuses tab 2. Elsewhere, the tab index is
			// stored in GameManager before the store loads.
			if(Application.loadedLevelName == "StoreScene") {
				StoreTabStausControl storeControl = gameObject.GetComponentInParent<StoreTabStausControl>();
				if(storeControl != null) {
					if(listCamera != null) {
						listCamera.GetComponent<StoreListCameraSprite>().resetPosition();
					}
					storeControl.setFocusTab(2);
				}
				Destroy(dialog);
			} else {
				GameManager.defaultGoStoreTabIndex = 2;
				Application.LoadLevel("StoreScene");
			}
		} else if(gameObject.name == "cancel_no_life") {
			Application.LoadLevel("MainScene");
		} else {
			GameController.Instance.ShowCookerWithoutAction();
			Destroy(dialog);
		}
	}
}
