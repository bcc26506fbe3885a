/*
 * Holds the text of a store dialog's message label, which comes from UpdateDialogMessage or from a
 * default set at Start.
 */
using UnityEngine;


public class StoreDilaogMessageControl : MonoBehaviour {
	public UILabel messageLable = null;			//弹出需要游戏信息提示的时候更新的值
	public GameObject buyButton = null;			// 购买按钮
	public GameObject cancelButton = null;		// 使用这个按钮上的脚本
	public GameObject okButton = null;			// 确定按钮

	//是否显示文字提示
	private string showText = null;

	// Use this for initialization
	void Start () {
	
		// A message set through UpdateDialogMessage before Start is kept, because the default
		// replaces only null or empty text.
		if(showText == null || showText == string.Empty) {
			showText = "没有足够的金币";
		}
		messageLable.text = showText;
	}

	/**
	 * 用于外部更新提示信息
	 */
	public void UpdateDialogMessage(int type, string message) {
		showText = message;
		messageLable.text = showText;
	}
}
