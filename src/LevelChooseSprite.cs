/*
 * Sets up one level button on the map from the number in its label and the stored
 * CAN_PLAY_SMALL_LEVEL, which defaults to 1. That level is current, lower levels are finished and
 * higher ones are locked. Clicking an unlocked button stores the run settings and asks the map
 * manager for the level's task dialog.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class LevelChooseSprite : MonoBehaviour
{

	public UISprite beanSprite;
	public UILabel levelLable;
	public GameObject finishedSign;
	LevelMapSceneManager manager;

	void Start ()
	{
		int level = int.Parse (levelLable.text);
		UIButton btn = gameObject.GetComponent<UIButton> ();
		// With a stored value of 5, level 5 gets the marker, levels 1 to 4 get the finished sign,
		// and levels 6 upward get the disabled sprite.
		if (level == ObscuredPrefs.GetInt ("CAN_PLAY_SMALL_LEVEL", 1)) {
			beanSprite.spriteName = "level_bean";
			finishedSign.SetActive (false);
			GameObject level_choose = (GameObject)Resources.Load ("levle_choose");
			GameObject chooseObj = NGUITools.AddChild (gameObject, level_choose);
			chooseObj.transform.localPosition = new Vector3 (-30, 28, 0);
			chooseObj.SetActive (true);
			btn.enabled = true;
		} else if (level < ObscuredPrefs.GetInt ("CAN_PLAY_SMALL_LEVEL", 1)) {
			beanSprite.spriteName = "level_bean";
			finishedSign.SetActive (true);
			btn.enabled = true;
		} else {
			beanSprite.spriteName = "level_bean_disable";
			finishedSign.SetActive (false);
			btn.enabled = false;
		}
		btn.normalSprite = beanSprite.spriteName;
		GameObject go = GameObject.FindGameObjectWithTag ("LevelMain");
		manager = go.GetComponent<LevelMapSceneManager> ();
	}

	void OnClick ()
	{
		if (beanSprite.spriteName == "level_bean_disable") {
			return;
		}

		int level = int.Parse (levelLable.text);
		if (manager != null) {
			ObscuredPrefs.SetInt ("GameSceneIndex", -1);
			ObscuredPrefs.SetInt ("GAME_MODE", 1);
			ObscuredPrefs.SetInt ("PLAY_SMALL_LEVEL", level);
			ObscuredPrefs.Save ();
			manager.ShowTaskDialog (level);
		}
	}
}
