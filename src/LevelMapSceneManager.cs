/*
 * Drives the level map screen: the coin label, five life icons, the countdown to the next life,
 * and scene changes through a loading overlay. Start refreshes the display and starts the
 * per-second CalculateTime loop. updateCoinsAndLife reads the stored coins and lives and sets
 * GameManager.AddLifeLeftTime, a timer shared with GameManager that CalculateTime counts down and
 * renders. Every navigation method sets sceneName and then restarts loadingScene, which reads that
 * field when it loads. Update handles Escape only while sceneName is still null.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;        //引用命名空间
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class LevelMapSceneManager : MonoBehaviour
{
	public GameObject taskDialog;
	public TaskDialogControl control;
	public UILabel totalCoins;
	/// <summary>
	/// Scene for loadingScene to open; it stays null until a load is requested, so Update acts on
	/// Escape at most once.
	/// </summary>
	string sceneName;
	GameObject buyCoinsBox;
	/// <summary>
	/// Life icons at indexes 0 to 4; CalculateLifeCount touches each index, so the array needs at
	/// least five entries.
	/// </summary>
	public GameObject[] lifes;
	/// <summary>
	/// Below DEFAULT_LIFE_COUT the countdown runs, -1 shows fixed text, and above the default the
	/// surplus is shown as +N.
	/// </summary>
	int lifeCount;
	public UILabel calculater;

	// Use this for initialization
	void Start ()
	{
		updateCoinsAndLife ();
		StopCoroutine (CalculateTime ());
		StartCoroutine (CalculateTime ());
	}
	public void updateCoinsAndLife ()
	{
		totalCoins.text = string.Empty + ObscuredPrefs.GetInt ("TOTAL_COINS", 0);
		calculater.enabled = true;
		// May change the stored life count, so the count is read again after it.
		GameManager.CalculateLifeByTime (-1);
		lifeCount = ObscuredPrefs.GetInt ("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
		if (lifeCount >= 0 && lifeCount < GameManager.DEFAULT_LIFE_COUT) {
			// Seconds left in the current 600-second cycle; for example, 725 elapsed gives 725 %
			// 600 = 125, so 475 remain.
			long leftTime = GameManager.GetAddLiftSeconds ();
			GameManager.AddLifeLeftTime = 600 - leftTime % 600;
		} else {
			GameManager.AddLifeLeftTime = 600;
		}
		CalculateLifeCount ();
	}

	/// <summary>
	/// Resets all five icons to visible with the life sprite, then hides them from the top down so
	/// that count N from 0 to 4 leaves N icons; 5, higher counts and -1 fall to default and show
	/// all five.
	/// </summary>
	void CalculateLifeCount ()
	{
		lifes [4].SetActive (true);
		lifes [3].SetActive (true);
		lifes [2].SetActive (true);
		lifes [1].SetActive (true);
		lifes [0].SetActive (true);
		lifes [4].GetComponent<UISprite> ().spriteName = "life";
		lifes [3].GetComponent<UISprite> ().spriteName = "life";
		lifes [2].GetComponent<UISprite> ().spriteName = "life";
		lifes [1].GetComponent<UISprite> ().spriteName = "life";
		lifes [0].GetComponent<UISprite> ().spriteName = "life";
		lifeCount = ObscuredPrefs.GetInt ("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
		if (lifeCount >= 0 && lifeCount < GameManager.DEFAULT_LIFE_COUT) {
			// On Android only, lives are recomputed from elapsed time before drawing, so the count
			// can rise while this screen is open.
			if (Application.platform == RuntimePlatform.Android) {
				calculater.enabled = true;
				GameManager.CalculateLifeByTime (-1);
				lifeCount = ObscuredPrefs.GetInt ("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
			}
		} else if (lifeCount > GameManager.DEFAULT_LIFE_COUT) {
			calculater.enabled = true;
			// Shows only the lives above the default, as " +2" when the count is two over.
			calculater.text = " +" + (lifeCount - GameManager.DEFAULT_LIFE_COUT);

		} else if (lifeCount == -1) {
			calculater.enabled = true;
			calculater.text = "无限";
		}

		switch (lifeCount) {
		case 4:
			lifes [4].SetActive (false);
			break;
		case 3:
			lifes [4].SetActive (false);
			lifes [3].SetActive (false);
			break;
		case 2:
			lifes [4].SetActive (false);
			lifes [3].SetActive (false);
			lifes [2].SetActive (false);
			break;
		case 1:
			lifes [4].SetActive (false);
			lifes [3].SetActive (false);
			lifes [2].SetActive (false);
			lifes [1].SetActive (false);
			break;
		case 0:
			lifes [4].SetActive (false);
			lifes [3].SetActive (false);
			lifes [2].SetActive (false);
			lifes [1].SetActive (false);
			lifes [0].SetActive (false);
			break;
		default:
			lifes [4].SetActive (true);
			lifes [3].SetActive (true);
			lifes [2].SetActive (true);
			lifes [1].SetActive (true);
			lifes [0].SetActive (true);
			break;
		}
	}

	/// <summary>
	/// On pause or resume, clears the labels, starts a load of LevelChooseScene and refreshes;
	/// sceneName is now set, so Escape is ignored afterwards.
	/// </summary>
	void OnApplicationPause ()
	{
		calculater.enabled = false;
		calculater.text = string.Empty;
		totalCoins.text = string.Empty;
		sceneName = "LevelChooseScene";
		StopCoroutine ("loadingScene");
		StartCoroutine ("loadingScene");
		updateCoinsAndLife ();
	}
	// Update is called once per frame
	void Update ()
	{
		// The key is held over several frames: only the first one starts a load.
		if (Input.GetKey (KeyCode.Escape) && sceneName == null) {
						BackMainScene ();
		}
	}

	public void ShowTaskDialog (int level)
	{
		// Opens the task dialog for the level, or, when GameManager reports neither enough lives
		// nor coins, marks the store route and shows the no-life notice with this object as
		// target.
		if (GameManager.IsHasEnoughLifeOrCoins ()) {
			if (taskDialog != null) {
				taskDialog.SetActive (true);
				control.SetContentByLevel (level, 1, false);
			}	
		} else {
			GameManager.IsGoStoreFromLevelMap = true;
			GameManager.ShowNoLifeNotifyDialog (gameObject, true, false, gameObject);
		}
	}

	public void AddLifes ()
	{
		// Store tab to open: 1 for lives here, 2 for coins in BuyCoins.
		GameManager.defaultGoStoreTabIndex = 1;
		GoStoreScene ();
	}


	public void BuyCoins ()
	{
		GameManager.defaultGoStoreTabIndex = 2;
		GoStoreScene ();
	}

	public void BackMainScene ()
	{
		sceneName = "MainScene";
		StopCoroutine ("loadingScene");
		StartCoroutine ("loadingScene");
	}

	public void GoStoreScene ()
	{
		Umeng.Analytics.Event ("Event_Store_Enter");
		GameManager.IsGoStoreFromLevelMap = true;
		sceneName = "StoreScene";
		StopCoroutine ("loadingScene");
		StartCoroutine ("loadingScene");
	}

	/// <summary>
	/// Adds the loading prefab under this object's parent at 1.4 scale and waits half a second so
	/// it shows. sceneName is read only after that wait, so the latest value set wins.
	/// </summary>
	IEnumerator loadingScene ()
	{
		GameObject loading = (GameObject)Resources.Load ("loading_page");
		GameObject loadingPage = NGUITools.AddChild (gameObject.transform.parent.gameObject, loading);
		loadingPage.transform.localScale = new Vector3 (1.4f, 1.4f, 1.4f);
		yield return new WaitForSeconds (0.5f);
		AsyncOperation async = Application.LoadLevelAsync (sceneName);
		yield return async;
	}

	#region 计算倒计时

	/// <summary>
	/// When below the default, formats AddLifeLeftTime as mm:ss (475 gives sec 55, min 7, "07:55";
	/// 9 gives "00:09"), decrements it, redraws the icons, waits one second and starts a fresh
	/// instance. At exactly the default it shows dashes, resets to 600 and starts no new instance;
	/// above the default or at -1 it does nothing.
	/// </summary>
	IEnumerator CalculateTime ()
	{
		if (lifeCount >= 0 && lifeCount < GameManager.DEFAULT_LIFE_COUT) {
						if (GameManager.AddLifeLeftTime > 0) {
								long sec = GameManager.AddLifeLeftTime % 60;
								long min = 0;
								if (GameManager.AddLifeLeftTime >= 60) {
										min = (GameManager.AddLifeLeftTime - sec) / 60;
								}
								if (min > 9) {
										if (sec > 9) {
												calculater.text = min + ":" + sec;
										} else {
												calculater.text = min + ":0" + sec;
										}
								} else {
										if (sec > 9) {
												calculater.text = "0" + min + ":" + sec;
										} else {
												calculater.text = "0" + min + ":0" + sec;
										}
								}
								GameManager.AddLifeLeftTime--;
						}
						CalculateLifeCount ();
						yield return new WaitForSeconds (1f);
						StopCoroutine (CalculateTime ());
						StartCoroutine (CalculateTime ());
				} else if (lifeCount == GameManager.DEFAULT_LIFE_COUT) {
						calculater.text = "--:--";
						GameManager.AddLifeLeftTime = 600;
				}
		yield return 0;
	}
	#endregion 计算倒计时
}
