/*
 * Runs every button on the store screen and tells them apart by GameObject name. Back and Play
 * pick a scene name and start loadingScene, which plays the loading-page tween when the tagged
 * camera and loading page exist and then loads the scene asynchronously. Tab buttons reset the
 * list camera, fill the item list and focus the matching tab. IsGoStoreFromLevelMap, set before
 * entering the store, decides where Back goes and which GAME_MODE Play saves.
 */
using UnityEngine;
using System.Collections;
using Umeng;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 商店按钮脚本
/// </summary>
public class StoreButtonClick : MonoBehaviour {

	public GameObject storeItemView = null;			//商品视图 选中的时候执行及时刷新 默认加载第一个面板
	public GameObject listCamera = null;			//用于复位列表的位置
	public GameObject tabGroupView = null;			//标题组视图
	public GameObject dialogView = null;			//弹框视图
	public GameObject buyDialog = null;				//购买体力胶囊的时候转换显示
	public GameObject errorDialog = null;			//错误的弹框提示

	/// <summary>
	/// Empty until Back or Play picks a destination; Update reads it so that the back key fires
	/// only once.
	/// </summary>
	private string sceneName = string.Empty;

	void Update () {
		// Every tab button carries this script: only the Back button answers the back key, once,
		// as a tap on it would.
		if (Input.GetKey(KeyCode.Escape) && gameObject.name.Equals("Back") && sceneName == string.Empty)		//监听返回物理键
		{
			OnClick();
		}
	}

	void OnClick() {
		if (gameObject.name.Equals("Back")) {						// 返回按钮
			//直接回到主场景
			if(GameManager.IsGoStoreFromLevelMap) {
				sceneName = "LevelChooseScene";
			}
			else {
				sceneName = "MainScene";
			}
			// Once cleared, later store visits use the main-scene case unless a caller sets the
			// flag again.
			GameManager.IsGoStoreFromLevelMap = false;
			// Stopping by name before starting again keeps a single loadingScene running if the
			// button is pressed twice.
			StopCoroutine("loadingScene");
			StartCoroutine("loadingScene");
		}
		else if(gameObject.name == "PlayButton") {			// 查看是否有卡片可以打 或者 体力胶囊
			if(GameManager.IsHasEnoughLifeOrCoins()) {				//有体力胶囊可以方式
				if(GameManager.IsGoStoreFromLevelMap) {
					ObscuredPrefs.SetInt("GAME_MODE", 1);
				}
				else {
					ObscuredPrefs.SetInt ("GAME_MODE", 0);
				}
				ObscuredPrefs.Save();
				sceneName = "DinningScene";
				// GAME_MODE 1 picks the scene by PLAY_SMALL_LEVEL (default 1): e.g. 25 falls in 21
				// to 40 and loads YardScene; mode 0 keeps DinningScene.
				if(ObscuredPrefs.GetInt ("GAME_MODE", 0) == 1) {
					int tempSmallLevel = ObscuredPrefs.GetInt("PLAY_SMALL_LEVEL", 1);
					if(tempSmallLevel <= 20) {
						sceneName = "DinningScene";
					}
					else if(tempSmallLevel > 40){
						sceneName = "StreetScene";
					}
					else {
						sceneName = "YardScene";
					}
				}
				StopCoroutine("loadingScene");
				StartCoroutine("loadingScene");
			}
			else {
				// 弹出框提示
				dialogView.SetActive(true);
				errorDialog.SetActive(false);
				buyDialog.SetActive(true);
				StoreDilaogMessageControl storeControl = buyDialog.GetComponent<StoreDilaogMessageControl>();
				DialogBuyButtonSprite dialogControl = buyDialog.GetComponentInChildren<DialogBuyButtonSprite>();
				dialogControl.setBuyByMoneyInfo(string.Empty, string.Empty, -1, 0);
				storeControl.UpdateDialogMessage(1, "啊哦，豆腐君体力用完了，让它休息下吧，要不买点体力胶囊?");
			}
		}
		else if(gameObject.name.Equals("Ability")) { 				// 道具页面
			// Tab indices shared by the item list and the tab group: Role 0, Ability 1, Coins 2,
			// Package 3.
			listCamera.GetComponent<StoreListCameraSprite>().resetPosition();
			storeItemView.GetComponent<StoreItemListSprite>().setTabContentByIndex(1);
			tabGroupView.GetComponent<StoreTabStausControl>().setFocusTab(1);
		}
		else if(gameObject.name.Equals("Role")) {						// 角色页面
			listCamera.GetComponent<StoreListCameraSprite>().resetPosition();
			storeItemView.GetComponent<StoreItemListSprite>().setTabContentByIndex(0);
			tabGroupView.GetComponent<StoreTabStausControl>().setFocusTab(0);
		}
		else if(gameObject.name.Equals("Coins")) { 					// 金币页面
			listCamera.GetComponent<StoreListCameraSprite>().resetPosition();
			storeItemView.GetComponent<StoreItemListSprite>().setTabContentByIndex(2);
			tabGroupView.GetComponent<StoreTabStausControl>().setFocusTab(2);
		}
		else if(gameObject.name.Equals("Package")) { 					// 礼包页面
			listCamera.GetComponent<StoreListCameraSprite>().resetPosition();
			storeItemView.GetComponent<StoreItemListSprite>().setTabContentByIndex(3);
			tabGroupView.GetComponent<StoreTabStausControl>().setFocusTab(3);
		}
	}

	IEnumerator loadingScene() {
		GameObject cameraObj = GameObject.FindGameObjectWithTag ("StoreListCamera");
		GameObject loading = GameObject.FindGameObjectWithTag ("loadingpage");
		if(cameraObj != null && loading != null) {
			cameraObj.SetActive (false);
			//执行加载页动画
			TweenPosition[] tween = loading.GetComponentsInChildren<TweenPosition>();
			// Expects at least two TweenPosition components under the loading page; the 0.3 second
			// wait lets the tween run before loading starts.
			tween[0].enabled = true;
			tween[1].enabled = true;
			yield return new WaitForSeconds(0.3f);
		}
		AsyncOperation async = Application.LoadLevelAsync(sceneName);
		print (sceneName + "scene loading finished");
		yield return async;
	}
}
