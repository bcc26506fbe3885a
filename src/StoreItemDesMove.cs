using UnityEngine;

/// <summary>
/// 描述字符串跑动
/// </summary>
public class StoreItemDesMove : MonoBehaviour {
	private UILabel label = null;
	private Transform labelTrans = null;
	private float defaultXpos = 0;				//描述的初始位置
	private float moveXPos = 0;					//每个字左移的位置

}
