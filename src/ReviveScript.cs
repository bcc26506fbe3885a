/*
 * Drives the two revive buttons: the one named fuhuoBtn spends a stored revive charge, which its
 * sprite reflects, and any other button with this script revives through GameController with true
 * and spends nothing.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ReviveScript : MonoBehaviour {

	//判断 UI 是两个复活按钮中的哪一个
	public UILabel lable;

	//初始化,只执行 1 次
	void Awake() {
		if(lable!=null) {		//如果1个按钮拥有Lable组件，则认为这个按钮是倒计时复活，挂载这个脚本没有意义，直接返回
			return;
		}

		if(gameObject.name == "fuhuoBtn") {
			int revive_count = ObscuredPrefs.GetInt("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
			UISprite reviveSprite = gameObject.GetComponentInChildren<UISprite>();
			if(revive_count > 0) {
				reviveSprite.spriteName = "revive_btn";
			}
			else {
				reviveSprite.spriteName = "revive_btn_disable";
			}
		}
	}

	//按下按钮触发的事件,不同按钮处理方式不同
	void OnClick() {
		//复活按钮
		if(gameObject.name == "fuhuoBtn") {
			int revive_count = ObscuredPrefs.GetInt("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
			//判断技能是否可用
			if(revive_count > 0) {
				// With zero charges the click does nothing; the lowered count is saved before the
				// revive call, so it cannot go below zero.
				ObscuredPrefs.SetInt ("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", revive_count-1);		//消耗一次复活技能的可用次数
				ObscuredPrefs.Save();
				//回调游戏控制类的复活方法
				GameController.Instance.GameRevivi(false);
			}
		}
		//在线复活按钮
		else {
			GameController.Instance.GameRevivi(true);
		}
	}
}
