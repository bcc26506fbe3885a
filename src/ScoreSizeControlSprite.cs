/*
 * Fits the orthographic camera to a fixed width in either orientation: width 640 on 1280x720 gives
 * height 1137 and size 568 by integer division.
 */
using UnityEngine;

public class ScoreSizeControlSprite : MonoBehaviour {
	public int cameraWidth;			// 宽度，保持不变
	public int cameraHeight;		// 计算后的高度，呈比例变化
	
	// Use this for initialization
	void Awake () {
		// 计算
		int minv =Mathf.Min (Screen.width, Screen.height);
		int maxv =Mathf.Max (Screen.width, Screen.height);
		
		if(minv == 0 || maxv == 0) {
			return;
		}
		cameraHeight = cameraWidth * maxv / minv;
		camera.orthographicSize = cameraHeight /2;
	}
}
