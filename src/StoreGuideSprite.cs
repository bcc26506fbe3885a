/*
 * Runs in-game guide buttons that lead to the store. The double_coins button shows the stored
 * double-coins item count. Clicking it spends one item to turn on the double-coins flag, moves its
 * sign toward GameController's double-coins sign and slides itself away. With no items left, or on
 * any other button, a click stops the game and opens the store on tab 1.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 商店指导类
/// </summary>
public class StoreGuideSprite : MonoBehaviour {

	public GameObject doubleSign = null;
	
	UILabel lable = null;					//监听物体的改变
	int count = 0;

	// Use this for initialization
	void Start () {
		if(gameObject.name == "double_coins") {
			count = ObscuredPrefs.GetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
			lable = gameObject.GetComponentInChildren<UILabel>();		// 显示的数量
			if(lable != null) {
				lable.text = "" + count;
			}
		}
	}

	// 鼠标在UGUI上起作用
	void OnClick() {
		if(gameObject.name =="double_coins") {
			if(count > 0) {			// 大于
				// An item is spent only while the flag is off, but GameController is told to
				// double coins whenever count is above zero.
				if(ObscuredPrefs.GetInt ("TOFU_ABILITY_DOUBLE_ACTIVE_KEY", 0) == 0) {
					ObscuredPrefs.SetInt ("TOFU_ABILITY_DOUBLE_ACTIVE_KEY", 1);
					ObscuredPrefs.SetInt ("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", count-1);
					ObscuredPrefs.Save();
					// 激活动态变化
					lable.text = "" + (count -1);

					// 动态开始
					ActionActiveDoubleCoins();
				}

				GameController.Instance.resetIsDoubleCoins(true);
			}
			else {
				GameManager.gameStatus = GameStatus.GameStatusStop;				// 暂停游戏
				GameManager.defaultGoStoreTabIndex = 1;					// 0 默认套购页 1 道具页面 2 欧币页面 3 礼包页面
				GameController.Instance.gotoStore();
			}
		}
		else {
			GameManager.gameStatus = GameStatus.GameStatusStop;				// 暂停游戏
			GameManager.defaultGoStoreTabIndex = 1;					// 0 默认套购页 1 道具页面 2 欧币页面 3 礼包页面
			GameController.Instance.gotoStore();
		}
	}

	/**
	 * 操作动画
	 */
	void ActionActiveDoubleCoins() {
		if(doubleSign != null) {
			doubleSign.SetActive(true);

			iTween.MoveTo(doubleSign, iTween.Hash("y", GameController.Instance.doubleCoinsSign.transform.position.y,"time", 0.4f
			                                      ,"EaseType", iTween.EaseType.easeInBack, "oncomplete", "FinishGuideStoreShow", "oncompletetarget", gameObject));
		}

		// Moves the button to x = -Screen.width over 0.5 seconds.
		iTween.MoveTo(gameObject, iTween.Hash("x", -Screen.width, "time", 0.5f
		                                      ,"EaseType", iTween.EaseType.easeOutBack));
	}

	/**
	 * 动画播放完成回调
	 */
	void FinishGuideStoreShow() {
		// Checks that the object still exists, since iTween calls this when the 0.4 second sign
		// move ends.
		if(gameObject) {
			doubleSign.SetActive(false);
		}
	}
}
