/*
 * Sets the level map's scroll limits and a starting scroll offset chosen from the highest unlocked
 * level, and hides the cloud covers as levels unlock.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class LevelMapScrollSetting : MonoBehaviour {
	public float positionRangFrom = 0;
	public float positionRangTo = -3070;
	public GameObject cloud1;
	public GameObject cloud2;
	public GameObject cloud3;
	private float defaultFocusXPos;

	void Awake() {
		defaultFocusXPos = 0;
		// At 38 or more, all clouds hide and the focus is 3000. From 19 to 37, only the third
		// cloud shows and the focus is 1200. Below 19, the focus stays 0 and the clouds keep their
		// scene state.
		if (ObscuredPrefs.GetInt ("CAN_PLAY_SMALL_LEVEL", 1) >= 38) {
			cloud1.SetActive (false);
			cloud2.SetActive (false);
			cloud3.SetActive (false);
			defaultFocusXPos = 3000;
		} else if (ObscuredPrefs.GetInt ("CAN_PLAY_SMALL_LEVEL", 1) >= 19) {
			cloud1.SetActive (false);
			cloud2.SetActive (false);
			cloud3.SetActive (true);
			defaultFocusXPos = 1200;
		}
	}

	// Use this for initialization
	void Start () {
		UIScrollView scrollView = gameObject.transform.GetComponent<UIScrollView>();
		scrollView.positionRangXFrom = positionRangFrom;
		scrollView.positionRangXTo = positionRangTo;
		scrollView.isXSetRange = true;
		scrollView.ResetPosition();
		// Content and clip offset move by the same amount in opposite directions, e.g. a focus of
		// 1200 gives x = -1200 and clipOffset.x = 1200.
		scrollView.transform.localPosition = new Vector3(-defaultFocusXPos, scrollView.transform.localPosition.y, 0);
		gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(defaultFocusXPos, 0);
	}
}
