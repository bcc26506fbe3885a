/*
 * Drives the main menu scene. It shows the stored coin total and the life icons, and it runs a
 * once-per-second countdown until the next life. On Android it turns the back key into a native
 * exit dialog, and it loads other scenes behind a loading overlay. updateCoinsAndLife fills
 * lifeCount and GameManager.AddLifeLeftTime, and the CalculateTime coroutine counts that value
 * down into the calculater label. The button handlers save mode values through ObscuredPrefs and
 * set sceneName, which loadingScene reads when it starts the load.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Runtime.InteropServices;
using CodeStage.AntiCheat.ObscuredTypes;

public class MainSceneManager : MonoBehaviour
{
    /// <summary>
    /// Filled lazily by Instance on first access.
    /// </summary>
    private static MainSceneManager _instance;
    string sceneName;
    public UILabel calculater;
    public UILabel totalCoins;
    public GameObject[] lifes;
    /// <summary>
    /// CalculateTime picks its branch from this value, so updateCoinsAndLife must set it before the
    /// coroutine starts.
    /// </summary>
    int lifeCount;
	public GameObject packageObject;
	public GameObject aboutBox;
    public GameObject aboutBoxForAiyouxi;
    public GameObject guideBox;
    public GameObject moreGameButton;

    /// <summary>
    /// Both native calls need the current Android activity as a raw pointer, so callers use them
    /// only on Android.
    /// </summary>
    [DllImport ("sfunityoffline")]
    private static extern void onExitWithUI(IntPtr context, string gameObject, string listener);
    
    [DllImport ("sfunityoffline")]
    private static extern void viewMoreGames(IntPtr context);
    
    // Use this for initialization
    void Start()
    {
        if(moreGameButton != null && GameManager.ISFORAIYOUXI) {
            moreGameButton.SetActive(true);
        }
        // Runs before CalculateTime so lifeCount and AddLifeLeftTime hold current values when the
        // countdown begins.
        updateCoinsAndLife();
        StopCoroutine(CalculateTime());
        StartCoroutine(CalculateTime());
    }
    //add the singleton pattern
    public static MainSceneManager Instance
    {
        get
        {
            if (_instance == null) {
                // If no instance is in the scene this stays null, and the next access searches
                // again.
                _instance = FindObjectOfType(typeof(MainSceneManager)) as MainSceneManager;
            }
            return _instance;
        }
    }

    public void updateCoinsAndLife()
    {
        totalCoins.text = string.Empty + ObscuredPrefs.GetInt("TOTAL_COINS", 0);
        calculater.enabled = true;
        GameManager.CalculateLifeByTime(-1);
        lifeCount = ObscuredPrefs.GetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
        if (lifeCount >= 0 && lifeCount < GameManager.DEFAULT_LIFE_COUT)
        {
            // Time left is the rest of the current 600-second cycle: with 1234 seconds passed,
            // 1234 % 600 = 34, so 566 seconds remain.
            long passedSec = GameManager.GetAddLiftSeconds();
            GameManager.AddLifeLeftTime = 600 - (passedSec % 600);
        }
        else
        {
            // When lifeCount is at or above the default, or negative, the timer is parked at a
            // full cycle.
            GameManager.AddLifeLeftTime = 600;
        }
        CalculateLifeCount();
    }

    /// <summary>
    /// Shows all five icons, then hides them from the highest index down to match lifeCount; lifes
    /// needs at least five entries.
    /// </summary>
    void CalculateLifeCount()
    {
        lifes[4].SetActive(true);
        lifes[3].SetActive(true);
        lifes[2].SetActive(true);
        lifes[1].SetActive(true);
        lifes[0].SetActive(true);
        lifes[4].GetComponent<UISprite>().spriteName = "life";
        lifes[3].GetComponent<UISprite>().spriteName = "life";
        lifes[2].GetComponent<UISprite>().spriteName = "life";
        lifes[1].GetComponent<UISprite>().spriteName = "life";
        lifes[0].GetComponent<UISprite>().spriteName = "life";
        lifeCount = ObscuredPrefs.GetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
        if (lifeCount >= 0 && lifeCount < GameManager.DEFAULT_LIFE_COUT)
        {
            // On Android, each tick reruns GameManager.CalculateLifeByTime(-1) and rereads the
            // stored count.
            if (Application.platform == RuntimePlatform.Android)
            {
                calculater.enabled = true;
                GameManager.CalculateLifeByTime(-1);
                lifeCount = ObscuredPrefs.GetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
            }
        }
        else if (lifeCount > GameManager.DEFAULT_LIFE_COUT)
        {
            calculater.enabled = true;
            // The label shows the surplus over the default; for example, two over the default
            // shows " +2".
            calculater.text = " +" + (lifeCount - GameManager.DEFAULT_LIFE_COUT);
        }
        else if (lifeCount == -1)
        {
            // A count of -1 gets a fixed text label instead of a number.
            calculater.enabled = true;
            calculater.text = "无限";
        }
		// Counts 0 to 4 hide icons from index 4 down; for example, 2 hides indices 4, 3 and 2,
		// leaving two. Any other value, including -1 or 5 and up, leaves all five shown.
		switch(lifeCount)
		{
			case 4:
				lifes[4].SetActive(false);
			break;
			case 3:
				lifes[4].SetActive(false);
				lifes[3].SetActive(false);	
			break;
			case 2:
				lifes[4].SetActive(false);
				lifes[3].SetActive(false);
				lifes[2].SetActive(false);	
			break;
			case 1:
				lifes[4].SetActive(false);
				lifes[3].SetActive(false);
				lifes[2].SetActive(false);
				lifes[1].SetActive(false);	
			break;
			case 0:
				lifes[4].SetActive(false);
				lifes[3].SetActive(false);
				lifes[2].SetActive(false);
				lifes[1].SetActive(false);
				lifes[0].SetActive(false);	
			break;
			default:
				lifes[4].SetActive(true);
				lifes[3].SetActive(true);
				lifes[2].SetActive(true);
				lifes[1].SetActive(true);
				lifes[0].SetActive(true);
			break;
		}
    }
    /// <summary>
    /// Debounces the back key. Input.GetKey is true on every frame the key is held, so this flag
    /// blocks repeat dialogs until resetTimes clears it one second later.
    /// </summary>
    int escapeTimes = 0;
    void Update(){
        if (Input.GetKey(KeyCode.Escape) && escapeTimes == 0)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                	using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                	{
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                	onExitWithUI(jo.GetRawObject(), gameObject.name, "exitResult");
                    escapeTimes++;
                    StartCoroutine("resetTimes");
                    }
                	}
            }
        }
    }
    /// <summary>
    /// Ignores its argument and quits whenever it is invoked.
    /// </summary>
    void exitResult(string result){
        Application.Quit();
    }
    IEnumerator resetTimes()
    {
        yield return new WaitForSeconds(1f);
        escapeTimes = 0;
    }

    /// <summary>
    /// Unity calls this on both pause and resume, so coins and lives are reread when the player
    /// returns.
    /// </summary>
    void OnApplicationPause()
    {
        updateCoinsAndLife();
    }
    /// <summary>
    /// Below the default, each run formats AddLifeLeftTime as mm:ss, decrements it, refreshes the
    /// icons, waits a second and starts a new copy of itself. At the default it shows a blank timer
    /// and resets to a full cycle. Otherwise it ends without touching the label.
    /// </summary>
    IEnumerator CalculateTime()
    {
        if (lifeCount >= 0 && lifeCount < GameManager.DEFAULT_LIFE_COUT)
        {
            if (GameManager.AddLifeLeftTime > 0)
            {
                long sec = GameManager.AddLifeLeftTime % 60;
                long min = 0;
                if (GameManager.AddLifeLeftTime >= 60)
                {
                    // With 566 seconds left, sec is 26 and min is (566 - 26) / 60 = 9, which the
                    // branches below pad to 09:26.
                    min = (GameManager.AddLifeLeftTime - sec) / 60;
                }
                if (min > 9)
                {
                    if (sec > 9)
                    {
                        calculater.text = min + ":" + sec;
                    }
                    else
                    {
                        calculater.text = min + ":0" + sec;
                    }
                }
                else
                {
                    if (sec > 9)
                    {
                        calculater.text = "0" + min + ":" + sec;
                    }
                    else
                    {
                        calculater.text = "0" + min + ":0" + sec;
                    }
                }
                // The guard above stops the decrement at zero, so the value never goes below it
                // here.
                GameManager.AddLifeLeftTime--;
            }
            CalculateLifeCount();
            yield return new WaitForSeconds(1.0f);
            StopCoroutine(CalculateTime());
            StartCoroutine(CalculateTime());
        }
        else if (lifeCount == GameManager.DEFAULT_LIFE_COUT)
        {
            calculater.text = "--:--";
            GameManager.AddLifeLeftTime = 600;
        }
        yield return 0;
    }
    #region buttons click event
    public void StartClassicMode()
    {
        // Without enough lives or coins, the no-life dialog opens and no mode is saved.
        if (!GameManager.IsHasEnoughLifeOrCoins())
        {
            ShowNoLifeNotifyDialog();
            return;
        }
        ObscuredPrefs.SetInt("GAME_MODE", 0);
        ObscuredPrefs.Save();
        gotoDinningRoom();
    }

    public void CloseHelp()
    {
        guideBox.SetActive(false);
    }
    public void ShowHelp()
    {
        guideBox.SetActive(true);
    }
    public void CloseAbout()
    {
        if (GameManager.ISFORAIYOUXI)
        {
            aboutBoxForAiyouxi.SetActive(false);
        }
        else
        {
            aboutBox.SetActive(false);
        }
    }
    public void ShowAbout()
    {
        if (GameManager.ISFORAIYOUXI)
        {
            aboutBoxForAiyouxi.SetActive(true);
        }
        else
        {
            aboutBox.SetActive(true);
        }
    }
    public void MoreGame()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    viewMoreGames(jo.GetRawObject());
                }
            }
        }
    }

    // from main menu, show the "no life notify" dialog
    public void ShowNoLifeNotifyDialog()
    {
        GameManager.ShowNoLifeNotifyDialog(gameObject.transform.parent.gameObject, false, false, gameObject);
    }

    public void StartLevelMode()
    {
        // Level mode resets GameSceneIndex to 0 and skips the life check that classic mode makes.
        ObscuredPrefs.SetInt("GameSceneIndex", 0);
        ObscuredPrefs.SetInt("GAME_MODE", 1);
        ObscuredPrefs.Save();
        gotoLevelMap();
    }
    public void gotoDinningRoom()
    {
        sceneName = "DinningScene";
        // Each navigation method sets sceneName first and then restarts loadingScene by name, so
        // the newest target is the one loaded.
        StopCoroutine("loadingScene");
        StartCoroutine("loadingScene");
    }
    public void AddLifes()
    {
        // The store tab to open on arrival is 1 from AddLifes and 2 from BuyCoins.
        GameManager.defaultGoStoreTabIndex = 1;
        gotoStore();
    }
    public void BuyCoins()
    {
        GameManager.defaultGoStoreTabIndex = 2;
        gotoStore();
    }
    public void gotoStore()
    {
		Umeng.Analytics.Event("Event_Store_Enter");
        GameManager.IsGoStoreFromLevelMap = false;
        sceneName = "StoreScene";
        StopCoroutine("loadingScene");
        StartCoroutine("loadingScene");
    }
    public void gotoLevelMap()
    {
        sceneName = "LevelChooseScene";
        StopCoroutine("loadingScene");
        StartCoroutine("loadingScene");
    }
    #endregion
    /// <summary>
    /// Adds the loading_page prefab under this object's parent at 1.4 scale, waits 0.3 seconds so
    /// it can display, then loads sceneName asynchronously and waits for it to finish.
    /// </summary>
    IEnumerator loadingScene()
    {
        GameObject loading = (GameObject)Resources.Load("loading_page");
        GameObject loadingPage = NGUITools.AddChild(gameObject.transform.parent.gameObject, loading);
		loadingPage.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        yield return new WaitForSeconds(0.3f);
        AsyncOperation async = Application.LoadLevelAsync(sceneName);
        yield return async;
    }

}
