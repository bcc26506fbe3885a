/*
 * On click, starts the game through GameController unless SetClickable(false) has disabled it,
 * then sets the IMGUI hot control to 1.
 */
using UnityEngine;

/// <summary>
/// 开始按钮脚本
/// </summary>
public class StartButtonScript : MonoBehaviour {
	private bool isClickable = true;		//是否可用

	public void SetClickable(bool clickable) {
		isClickable = clickable;
	}
	
	// 按钮事件
	void OnClick() {
		if(isClickable) {
			GameController.Instance.GameStart();
			GUIUtility.hotControl = 1;
		}
		
	}
}
