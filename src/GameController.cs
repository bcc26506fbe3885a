/*
 * Runs one play session of a side-scrolling runner. Awake chooses which flying obstacle prefabs
 * may appear and can overlay a loading page. Start resets the counters and calls GameStart, which
 * may spend a life, sets the speeds and launches tofuRun. tofuRun calls UpdateDistance on a timer;
 * each tick advances distance, raises speed, schedules flyKiller and AddAbility spawns, checks
 * level goals and can hand off to the next scene. Deaths flow through GameFreezing, ShowCooker and
 * GameRevivi, and every scene change sets sceneName before restarting loadingScene. Round progress
 * across scenes lives in ObscuredPrefs keys such as ROUND_BEANS, ROUND_DISTANCE and
 * GameSceneIndex, while GameManager holds the shared status and speeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class GameController : MonoBehaviour
{
    private const string HighScoreKey = "HIGH_SCORE_KEY";
    private const string PlayerCoinKey = "PLAYER_COIN_KEY";

    private static GameController _instance;
    /// <summary>
    /// Lazily looks up the scene's GameController on first access and caches it; FindObjectOfType
    /// gives null when none exists, so the getter can return null.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameController)) as GameController;
            }

            return _instance;
        }
    }

    /// <summary>
    /// Caches the TofuScript from player on the first call, so player must be assigned before
    /// anything calls this.
    /// </summary>
    private TofuScript GetTofuSprite()
    {
        if (mTofuSprite == null)
        {
            mTofuSprite = player.GetComponent<TofuScript>();
        }

        return mTofuSprite;
    }

    [DllImport("sfunityoffline", EntryPoint = "onExitWithUI")]
    static extern void onExitWithUI(IntPtr context, string gameObject, string listener);

    public GameObject sceneFollower;
    public GameObject reviveBoard;

    private GameObject deadStoreItem;


    public UILabel scoreText;           //当前游戏的豆子数
    public UILabel distanceText;        //当前游戏的距离
    public UILabel cookerNeedCoinsText; //复活需要的金币数
    public GameObject progressValue;    //不同值的圆点
    public GameObject progressGroup;    //进度条group
    public GameObject darkBox;
    public GameObject doubleCoinsSign;  //2倍金币标识按钮
    public GameObject roundReviveSign;  //整轮复活按钮

    public GameObject menu;             //菜单按钮
    public GameObject infoLayer;

    public GameObject warningInfo;

    public GameObject[] flyObstaclePool;
    /// <summary>
    /// Static, so it outlives this component; Awake replaces it with a fresh list each time.
    /// flyKiller draws its random obstacle from this list.
    /// </summary>
    private static ArrayList flyObstacles;

    public GameObject[] itemsPool;

    public AudioSource backgourndMusic;

    public UIAtlas tofuDeadAtlas;

    private string sceneName;
    private UISlider progressSlider;
    private GameObject storeGuide;
    private GameObject doubleCoinsGuide;
    private ObstacleScript tofuDiedObstacle;

    public GameObject player;

    private bool isDoubleCoins = false; //是否双倍金币
    private bool isRoundRevive = false; //整轮复活标识

    private int gameScore = 0;                   //得分
    private int highScore = 0;                   //最高得分

    /// <summary>
    /// Static tick counter for the current scene only. Start zeroes it, and ROUND_DISTANCE is added
    /// whenever a round total is shown or saved.
    /// </summary>
    private static int distance = 0;                  //飞行距离

    /// <summary>
    /// Loaded from ReviveCount in GameStart and written back in gotoTransition, so paid revives
    /// carry across the scenes of one round and keep raising the revive price.
    /// </summary>
    public int reviviCount;              //复活的次数（不包括整轮复活）

    private bool isLevelMode=false;      //是否为挑战模式

    public LevelTaskNotifySprite taskNotifyControl;
    private TofuScript mTofuSprite;

    /// <summary>
    /// Update reacts to Escape only while this is 0; resetTimes sets it back to 0 one second after
    /// it starts.
    /// </summary>
    int escapeTimes = 0;

    void Awake()
    {
        System.GC.Collect();

        if(null !=infoLayer)
        {
            infoLayer.SetActive(false);
        }
        if(distanceText!=null)
        {
            distanceText.text = "0 CM";
        }
        if (scoreText != null)
        {
            scoreText.text = "0";
        }

        //游戏模式为模式
        isLevelMode = false;
        // GAME_MODE 1 selects level mode, and PLAY_SMALL_LEVEL (default 1) picks the level that
        // drives the animation, the gift items and the analytics level string.
        if (ObscuredPrefs.GetInt("GAME_MODE", 0) == 1)
        {
            isLevelMode = true;
            int index = ObscuredPrefs.GetInt("PLAY_SMALL_LEVEL", 1);
            LevelEventManager.SetLevelAnim(index);

            //向玩家赠送道具
            LevelEventManager.GiveUseItems();

            Umeng.GA.StartLevel(LevelEventManager.GetGALevelString(index));
        }
        else
        {
            Umeng.GA.StartLevel("0-0");
        }

        //清除商店产品闪光等状态
        if (Application.loadedLevelName == "DinningScene" && ObscuredPrefs.GetInt("GameSceneIndex", 0) != 6)
        {
            // Runs only when this is DinningScene and GameSceneIndex is not 6.
            GameManager.initBasicData();
        }

        // A GameSceneIndex above 0 means a round is continuing into a later scene. The loading
        // page is then re-added and its tweens replayed. The indexing needs at least two
        // UISprites, each carrying at least two TweenPosition components.
        if (ObscuredPrefs.GetInt("GameSceneIndex", 0) > 0
            && Application.loadedLevelName != "StoreScene"
            && Application.loadedLevelName != "ScoreScene")
        {
            GameObject loading = Resources.Load("loading_page") as GameObject;
            GameObject loadingPage = NGUITools.AddChild(gameObject.transform.parent.gameObject, loading);
            loadingPage.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);

            UISprite[] loadingSprites = loadingPage.GetComponentsInChildren<UISprite>();
            TweenPosition tweenPos0 = loadingSprites[0].gameObject.GetComponents<TweenPosition>()[0];
            // Zero duration on the first tween of each sprite makes it jump to its end pose at
            // once; the second tween on each is then enabled.
            tweenPos0.duration = 0f;
            tweenPos0.enabled = true;
            TweenPosition tweenPos1 = loadingSprites[1].gameObject.GetComponents<TweenPosition>()[0];
            tweenPos1.duration = 0f;
            tweenPos1.enabled = true;
            loadingSprites[0].gameObject.GetComponents<TweenPosition>()[1].enabled = true;
            loadingSprites[1].gameObject.GetComponents<TweenPosition>()[1].enabled = true;
        }
        // Rebuilt here because the list is static; reusing it would pile up duplicate prefabs from
        // earlier scenes.
        flyObstacles = new ArrayList();
        if (isLevelMode)
        {
            // A null result leaves flyObstacles empty, and UpdateDistance then never starts
            // flyKiller in level mode. An empty result means every pool prefab is allowed.
            // Otherwise prefabs are matched by GameObject name against the returned entries.
            ArrayList result = LevelEventManager.GetFlyObstaclesInLevel(ObscuredPrefs.GetInt("PLAY_SMALL_LEVEL",1));
            //level not aviliable
            if (result != null)
            {
                if (result.Count == 0)
                {
                    loadAllFlyObstacle();
                }
                else
                {
                    foreach (GameObject go in flyObstaclePool)
                    {
                        if (result.Contains(go.name))
                        {
                            flyObstacles.Add(go);
                        }
                    }
                }
            }
            if (null != progressGroup)
            {
                progressGroup.SetActive(false);
            }
        }
        else
        {
            loadAllFlyObstacle();
            // Endless mode shows the progress bar that UpdateDistance fills.
            progressGroup.SetActive(true);
        }
    }

    void loadAllFlyObstacle()
    {
        foreach (GameObject go in flyObstaclePool)
        {
            flyObstacles.Add(go);
        }
    }

    void Start()
    {
        darkBox.SetActive(false);
        progressSlider = progressValue.GetComponent<UISlider>();
        // Zeroing the shared progress makes the speed ramp in UpdateDistance start from the bottom
        // for this scene.
        GameManager.progressValue = 0f;
        progressValue.GetComponent<UISlider>().value = 0f;
        // distance is static, so it must be cleared here or the previous scene's count would carry
        // on.
        distance = 0;
        gameScore = 0;

        GameStart();
    }

    void Update()
    {
        //安卓手机的back按钮
        if (Input.GetKey(KeyCode.Escape) && escapeTimes == 0 && IsPlay())
        {
            // GetKey is true on every frame the key is held, but after the first pause IsPlay is
            // false, so holding the key does not toggle the game back.
            GamePause(true);
        }
    }

    IEnumerator resetTimes()
    {
        yield return new WaitForSeconds(1.0f);
        escapeTimes = 0;
    }

    //离开游戏的消息提示框被销毁后回调
    private void exitResult(string result)
    {
        // The result string is ignored; the app quits whatever it holds.
        Application.Quit();
    }

    /// <summary>
    /// Called once per tofuRun tick. Integer division drives the progress value: with distance 300
    /// and gameScore 20, (15 + 2) * 0.01 gives 0.17.
    /// </summary>
    public void UpdateDistance()
    {
        distance++;

        // 设置地图moveSpeed
		float tmpProcress = (distance / 20 + gameScore / 8) * 0.01f;

        if(isLevelMode)
        {
            // Runs after the increment, so level-mode obstacles come at distance 150, 301, 452 and
            // so on. Restarting by name discards any spawn still waiting in its warning delay.
            if ((distance+1) % 151 == 0 && flyObstacles.Count > 0)
            {
                StopCoroutine("flyKiller");
                StartCoroutine("flyKiller");
            }
        }
        else if (Application.loadedLevelName == "StreetScene")
        {
            // StreetScene uses the same 151-tick spacing as level mode but does not check the list
            // count.
            if ((distance + 1) % 151 == 0)
            {
                StopCoroutine("flyKiller");
                StartCoroutine("flyKiller");
            }
        }
        else
        {
            // Other endless scenes spawn every 101 ticks (distance 100, 201, ...), but only once
            // progress has passed one half.
            if (GameManager.progressValue > 0.5f
                && (distance + 1) % 101 == 0)
            {
                StopCoroutine("flyKiller");
                StartCoroutine("flyKiller");
            }
        }
        

        //降低随机出现超级道具的概率
        //增加超级道具出现的间隔
        if((distance+1) % 101 == 0)
        {
                // Items spawn every 101 ticks in every mode, independent of the obstacle schedule.
                StopCoroutine("AddAbility");
                StartCoroutine("AddAbility");
        }


        //检查是不是该任务数量了
        if(isLevelMode)
        {
            if(LevelEventManager.IsPassedNextTask())
            {
                StopCoroutine(ShowLevleTaskNotify());
                StartCoroutine(ShowLevleTaskNotify());
            }

            //当前关卡是不是成功了：
            //比如：11关，需要记米，吃野，那么当前这2个条件成功了（后面还会有要求吃多少豆子什么的），这里就检测，并且弹出过关的提示框
            if(LevelDataConstants.anim_distance == 0)
            {
                // With no distance target in the level data, completion is tested every 13 ticks.
                // The test is skipped while the protect or attract effect is active.
                if (GetTofuSprite().itemAction != TofuAction.TofuActionProtect 
                    && GetTofuSprite().itemAction != TofuAction.TofuActionAttract
                    && (distance+1) % 13 == 0
                    && LevelEventManager.IsPassThisLevel())
                {
                    StopCoroutine(ShowLevelFinishedBox());
                    StartCoroutine(ShowLevelFinishedBox());
                }
            }
            else
            {
                if ((distance+1) % 13 == 0)
                {
                    // Every 13 ticks the distance and beans are pushed to LevelEventManager. The
                    // level finishes once both reach the distance and coin targets of the level
                    // data.
                    LevelEventManager.SetDistanceAndBeans(distance, gameScore);
                    if (distance >= LevelDataConstants.anim_distance && gameScore >= LevelDataConstants.anim_coins)
                    {
                        StopCoroutine(ShowLevelFinishedBox());
                        StartCoroutine(ShowLevelFinishedBox());
                    }
                }
            }
        }


        // Adding ROUND_DISTANCE keeps the shown distance counting on from earlier scenes of the
        // same round.
        distanceText.text = (distance + ObscuredPrefs.GetInt("ROUND_DISTANCE")).ToString() + " CM";
        if (!isLevelMode)
        {
            // Endless mode leaves the scene when progress reaches 1, for example at distance 2000
            // with no beans. gotoTransition sets status to Stop through Initialize, so later ticks
            // cannot trigger it again.
            if (tmpProcress >= 1f && GameManager.gameStatus == GameStatus.GameStatusRun)
            {
                gotoTransition();
            }


            // Speed steps up only when progress has risen more than 0.1 above the stored value,
            // and storing the new value means the next step needs another such rise. The check
            // happens before the add, so speed tops out at 1620.
            if (tmpProcress - GameManager.progressValue > 0.1f)
            {
                // 上升20的速度
                if (GameManager.speed <= 1600)
                {
                    GameManager.speed += 20;
                    GameManager.bgMovespeed += 10;
                }
                GameManager.progressValue = tmpProcress;
            }

            // The slider shows the raw computed progress, even between speed steps.
            progressSlider.value = tmpProcress;

        }

    }

    IEnumerator ShowLevleTaskNotify()
    {
        taskNotifyControl.InitTaskAndAwardData(false);
        yield return 0;
    }

    /// <summary>
    /// Pauses the tofu and banks this scene's coins: gameScore 57 adds 5 to TOTAL_COINS. On a pass
    /// it then pays the level rewards and unlocks the next level. It ends with GamePause(false),
    /// which from the running state pauses without the pause frame.
    /// </summary>
    IEnumerator ShowLevelFinishedBox()
    {
        GetTofuSprite().PauseTofu(true);

        int level = ObscuredPrefs.GetInt("PLAY_SMALL_LEVEL", 1);

        GameObject dialog = Resources.Load("Task_dialog") as GameObject;
        GameObject finishDialog = NGUITools.AddChild(gameObject.transform.parent.gameObject, dialog);

        TaskDialogControl dialogControl = finishDialog.GetComponentInChildren<TaskDialogControl>();

        int totalScore = gameScore/10+ObscuredPrefs.GetInt("TOTAL_COINS", 0);
        ObscuredPrefs.SetInt("TOTAL_COINS", totalScore);
        ObscuredPrefs.Save();

        if (LevelEventManager.IsPassThisLevel())
        {
            Umeng.GA.FinishLevel(LevelEventManager.GetGALevelString(level));

            //过关后检测下保存下关卡，以便能否打开下一个关卡
            dialogControl.SetContentByLevel(level,0,true);

            //过关奖励
            int []awards = LevelDataConstants.GetEarnCoinsCountAndLifeByLevel(level);
            // A two-element award array carries a count in its second slot that is added to the
            // special ability count key. The first slot is always read below, so the array needs
            // at least one element.
            if(awards.Length==2)
            {
                //gold
                int count = ObscuredPrefs.GetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", GameManager.DEFAULT_LIFE_COUT);
                ObscuredPrefs.SetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", count + awards[1]);
            }

            // Overwrites the value saved above with the reward included, so the bean coins are
            // counted only once.
            ObscuredPrefs.SetInt("TOTAL_COINS", totalScore + awards[0]);
            ObscuredPrefs.Save();

            int canPlay = ObscuredPrefs.GetInt("CAN_PLAY_SMALL_LEVEL", 1);
            // Only the highest unlocked level advances the unlock; replaying an older level leaves
            // CAN_PLAY_SMALL_LEVEL unchanged.
            if (canPlay == level)
            {
                ObscuredPrefs.SetInt("CAN_PLAY_SMALL_LEVEL", level + 1);
                ObscuredPrefs.Save();
            }
        }
        else
        {
            Umeng.GA.FailLevel(LevelEventManager.GetGALevelString(level));

            dialogControl.SetContentByLevel(level, 0, false);
        }

        dialogControl.SetRoundScore(distance, gameScore, gameScore / 10);
        
        GamePause(false);

        Resources.UnloadUnusedAssets();

        yield return 0;
    }
	
    public void gotoGameSceneByName(string name)
	{
        // loadingScene reads sceneName when it runs, so the field must be set before the coroutine
        // is restarted.
        sceneName = name;
        GameManager.gameStatus = GameStatus.GameStatusStop;
        StopCoroutine("loadingScene");
        StartCoroutine("loadingScene");
	}

	public void gotoDinningRoom()
	{
        // GameSceneIndex 0 marks a fresh round. GameStart then spends a life and resets the speeds
        // instead of restoring the saved round speeds.
        ObscuredPrefs.SetInt("GameSceneIndex", 0);
        ObscuredPrefs.Save();

        sceneName = "DinningScene";
        GameManager.gameStatus = GameStatus.GameStatusStop;
        StopCoroutine("loadingScene");
        StartCoroutine("loadingScene");   
	}

	public void gotoMainScene()
	{
		//主场景重新初始化回到一级餐厅
		ObscuredPrefs.SetInt("GameSceneIndex", 0);
        ObscuredPrefs.Save();

        sceneName = "MainScene";
        StopCoroutine("loadingScene");
        StartCoroutine("loadingScene");  
	}

    public void gotoLevelChooseScene()
    {
        sceneName = "LevelChooseScene";
        StopCoroutine("loadingScene");
        StartCoroutine("loadingScene");
    }

	public void gotoStore()
	{
		Umeng.Analytics.Event ("Event_Store_Enter");
		
        sceneName = "StoreScene";
        StopCoroutine("loadingScene");
        StartCoroutine("loadingScene");   
	}

	public void gotoYard()
	{
		// Index 2 marks the yard stage of a round; gotoStreet writes 4.
		ObscuredPrefs.SetInt("GameSceneIndex", 2);
        ObscuredPrefs.Save();

        sceneName = "YardScene";
        StopCoroutine("loadingScene");
        StartCoroutine("loadingScene");    
	}

	public void gotoStreet()
	{
        ObscuredPrefs.SetInt("GameSceneIndex", 4);
        ObscuredPrefs.Save();

        sceneName = "StreetScene";
        StopCoroutine("loadingScene");
        StartCoroutine("loadingScene");    
	}


	public void gotoScoreBoard()
	{
        sceneName = "ScoreScene";
        StopCoroutine("loadingScene");
        StartCoroutine("loadingScene");   
	}
    
    public void gotoTransition()
    {
        // Folds this scene's beans and distance into the round totals. Coins are beans divided by
        // 10, so 125 beans store 12 coins.
        int roundScore = gameScore + ObscuredPrefs.GetInt("ROUND_BEANS",0);
        int roundDistance=distance + ObscuredPrefs.GetInt("ROUND_DISTANCE",0);
        
        ObscuredPrefs.SetInt("ROUND_BEANS", roundScore);
        ObscuredPrefs.SetInt("ROUND_COINS", roundScore / 10);

        ObscuredPrefs.SetInt("ROUND_DISTANCE", roundDistance);
        
        //保存剩余的无敌次数
        TofuScript tofuControl=player.GetComponent<TofuScript>();
        tofuControl.SaveVikingProtectCount();

        //保存地图速度
        if (tofuControl.itemAction == TofuAction.TofuActionRush)
        {
            // During rush, GameManager.lastBgMovespeed and lastSpeed are saved instead of the
            // current speeds. GameStart reads these keys back in the next scene when
            // GameSceneIndex is not 0.
            ObscuredPrefs.SetFloat("gameRoundBGSpeed", GameManager.lastBgMovespeed);
            ObscuredPrefs.SetFloat("gameRoundSpeed", GameManager.lastSpeed);
        }
        else
        {
            ObscuredPrefs.SetFloat("gameRoundBGSpeed", GameManager.bgMovespeed);
            ObscuredPrefs.SetFloat("gameRoundSpeed", GameManager.speed);
        }

        ObscuredPrefs.SetInt("ReviveCount", reviviCount);
        ObscuredPrefs.Save();

        // Zeroes gameScore and stops the status after the totals are saved, so the next scene does
        // not count these beans twice.
        Initialize();

        sceneName = "TransitionScene";
        StopCoroutine("loadingScene");
        StartCoroutine("loadingScene");   
    }

    /// <summary>
    /// 检查下改变场景
    /// </summary>
    /// <returns>The before scene.</returns>
    IEnumerator loadingScene()
    {
        // Level gift items are reset before any scene change.
        CleanLevelGaveItems();

        // The loading page is skipped when going to or coming from the store or score scene.
        // Otherwise it is shown for half a second before the async load starts.
        if(sceneName != "StoreScene"
            && sceneName != "ScoreScene"
            && Application.loadedLevelName !="ScoreScene" 
            && Application.loadedLevelName!="StoreScene")
        {
            GameObject loading = Resources.Load("loading_page") as GameObject;
            GameObject loadingPage = NGUITools.AddChild(gameObject.transform.parent.gameObject, loading);

            loadingPage.transform.localScale = new Vector3(1.4f,1.4f,1.4f);

            yield return new WaitForSeconds(0.5f);
        }

        AsyncOperation async = Application.LoadLevelAsync(sceneName);
        print(sceneName + "scene loading finished");
        yield return async;
    }
    
    /// <summary>
    /// 游戏启动
    /// </summary>
    public void GameStart()
    {
        infoLayer.SetActive(true);
        darkBox.SetActive(false);

        // One life is spent per game: on a fresh start, not in the later scenes of the same round.
        if (ObscuredPrefs.GetInt("GameSceneIndex") == 0 || isLevelMode)
        {
            GameManager.ReduceOneLife();
        }

        GameManager.gameStatus = GameStatus.GameStatusRun;
        playMusic(true);
        // Restores the paid revive count saved by gotoTransition, so the revive price keeps rising
        // across scenes; it falls back to 0 when nothing is saved.
        reviviCount = ObscuredPrefs.GetInt("ReviveCount", 0);

        //判断是否启用双倍金币的超级技能
        isDoubleCoins = false;

        //判断是否启用整轮复活的超级技能
        if (ObscuredPrefs.GetInt("Item_Usage_ROUND_REVIVE_KEYTOFU_SPECIAL_ABILITY_COUNT_KEY", 0) > 1)
        {
            isRoundRevive = true;
			
			ObscuredPrefs.SetInt("Item_Usage_ROUND_REVIVE_KEYTOFU_SPECIAL_ABILITY_COUNT_KEY", 10);
			ObscuredPrefs.Save();

        }
        else
        {
            isRoundRevive = false;
        }

        doubleCoinsSign.SetActive(isDoubleCoins);
        roundReviveSign.SetActive(isRoundRevive);

        if (menu)
        {
            menu.SetActive(false);
        }

        //在1.2新增内容无内容需求的情况下
        if (ObscuredPrefs.GetInt("GameSceneIndex") == 0 || isLevelMode)
        {
            // A fresh round or a level starts at background speed 200 and speed 700. Later scenes
            // of an endless round resume the speeds saved in gotoTransition.
            GameManager.bgMovespeed = 200f;
            GameManager.speed = 700f;

        }
        else if (!isLevelMode)
        {
            GameManager.bgMovespeed = ObscuredPrefs.GetFloat("gameRoundBGSpeed");
            GameManager.speed = ObscuredPrefs.GetFloat("gameRoundSpeed");
        }

        StopCoroutine("tofuRun");
        // The stop before the start keeps only one distance ticker running.
        StartCoroutine("tofuRun");

        //检查要不显示超级豆子按钮
        StartCoroutine(ShowSpecialItemsUsingButton());

        if(isLevelMode)
        {
            taskNotifyControl.InitTaskAndAwardData(true);
        }
    }

	/// <summary>
	/// Keeps the flag and its on-screen sign in step.
	/// </summary>
	public void resetIsDoubleCoins(bool isDouble)
	{
		isDoubleCoins = isDouble;
		doubleCoinsSign.SetActive(isDouble);

	}

    /// <summary>
    /// 游戏是否正在运行
    /// </summary>
    /// <returns></returns>
    public bool IsPlay()
    {
        return GameManager.gameStatus == GameStatus.GameStatusRun;
    }

    public bool IsPause()
    {
        return GameManager.gameStatus == GameStatus.GameStatusPause;
    }

    /// <summary>
    /// 游戏暂停和重启
    /// </summary>
    public void GamePause(bool isShowPause)   
    {
        if (IsPlay())
        {
            GameManager.gameStatus = GameStatus.GameStatusPause;
            playMusic(false);

            GetTofuSprite().PauseTofu(true);

            StopCoroutine("tofuRun");    
            //弹出豆腐暂停信息窗口 

            if(isShowPause)
            {
                ShowPauseBox();
            }
            darkBox.SetActive(true);
            darkBox.GetComponent<StartButtonScript>().SetClickable(false);
        }
        else
        {
            darkBox.SetActive(false);

            GetTofuSprite().PauseTofu(false);

            GameManager.gameStatus = GameStatus.GameStatusRun;
            playMusic(true);
            StartCoroutine("tofuRun");
        }
    }
    

    /// <summary>
    /// 检查购买的超级按钮，显示下部分
    /// </summary>
    /// <returns>The special items using button.</returns>
    IEnumerator ShowSpecialItemsUsingButton()
    {
        //等待0.5秒，让药丸不与界面隔离
        yield return new WaitForSeconds(0.5f);
        GameObject doubleCoinsBtn=null,rushAtStartBtn=null;

        GameObject timeButton = Resources.Load("TimeButton") as GameObject;
        if (ObscuredPrefs.GetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", 0) > 0)
        {

            doubleCoinsBtn = NGUITools.AddChild(gameObject.transform.parent.gameObject, timeButton);
            doubleCoinsBtn.GetComponent<TimeButtonSprite>().SetImage("store_item_item_double");
            doubleCoinsBtn.name = "doubleCoins";
        }

        if (ObscuredPrefs.GetInt("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", 0) > 0)
        {
            rushAtStartBtn = NGUITools.AddChild(gameObject.transform.parent.gameObject,timeButton);
            rushAtStartBtn.GetComponent<TimeButtonSprite>().SetImage("store_item_item_capsule_rush");
            rushAtStartBtn.name = "rush";
        }

        if(doubleCoinsBtn!=null && rushAtStartBtn !=null)
        {
            doubleCoinsBtn.transform.position = new Vector3(-120,0,0);
            rushAtStartBtn.transform.position = new Vector3(120,0,0);
        }

        Resources.UnloadUnusedAssets();
    }
    
    /// <summary>
    /// Starts the popup at the top edge (y = Screen.height) and eases it down to y 240 over half a
    /// second.
    /// </summary>
    private void StoreItemShow(){

		Umeng.Analytics.Event("Event_PopupBox_Show");

        GameObject obj = Resources.Load("guide_store_when_cooker") as GameObject;
        deadStoreItem = NGUITools.AddChild(gameObject.transform.parent.gameObject, obj);
        deadStoreItem.transform.position = new Vector3(0, Screen.height, 0);
        iTween.MoveTo(deadStoreItem, iTween.Hash("y", 240, "time", 0.5f, "EaseType", iTween.EaseType.easeOutBack));
	}
    /// <summary>
    /// Reads the value stored under baseKey + "TOFU_STATUS_KEY" and is true only when it is exactly
    /// 1.
    /// </summary>
    private bool checkTofuRoleState(string baseKey)
	{
		int state = ObscuredPrefs.GetInt(baseKey+"TOFU_STATUS_KEY", 0);
		if(state==1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only when the value under baseKey + "_LEVEL_KEY" is exactly 5.
	/// </summary>
	private bool checkItemLevel(string baseKey)
	{
		int level = ObscuredPrefs.GetInt(baseKey+"_LEVEL_KEY", 0);
		if(level ==5)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// After a 4-second delay, slides each guide off screen. iTween then calls FinishGuideStoreHide
	/// on this gameObject when the slide completes.
	/// </summary>
	private void FinishGuideStoreShow()
	{
		if (storeGuide)
		{
			iTween.MoveTo (storeGuide, iTween.Hash ("delay", 4f, "y", Screen.height, "time", 0.5f, "EaseType", iTween.EaseType.easeOutBack, "oncomplete", "FinishGuideStoreHide", "oncompletetarget", this.gameObject));
		}
		if (doubleCoinsGuide)
		{
			iTween.MoveTo (doubleCoinsGuide, iTween.Hash ("delay", 4f, "x", -Screen.width, "time", 0.5f, "EaseType", iTween.EaseType.easeOutBack, "oncomplete", "FinishGuideStoreHide", "oncompletetarget", this.gameObject));
		}
	}
	
	private void FinishGuideStoreHide()
	{
		// Unity's overloaded null check skips guides that were never created or are already
		// destroyed.
		if (storeGuide != null)
		{                
			Destroy (storeGuide);
		}
		if (doubleCoinsGuide != null)
		{                
			Destroy (doubleCoinsGuide);
		}
	}
    
    /// <summary>
    /// 显示退出游戏的提醒对话框
    /// </summary>
    public void ShowExitNotifyBox()
    {
        if (IsPlay())
        {
            GameManager.gameStatus = GameStatus.GameStatusPause;
            playMusic(false);


            GetTofuSprite().PauseTofu(true);

            StopCoroutine("tofuRun");

            FinishGuideStoreHide();

            GameObject force = Resources.Load("ExitGameNotify") as GameObject;

            NGUITools.AddChild(gameObject.transform.parent.gameObject, force);

            darkBox.SetActive(true);
            darkBox.GetComponent<StartButtonScript>().SetClickable(false);
        }
    }

    /// <summary>
    /// 暂停对话框
    /// </summary>
    private void ShowPauseBox()
    {
        FinishGuideStoreHide();
        GameObject go = Resources.Load("PauseFrame") as GameObject;
        NGUITools.AddChild(gameObject.transform.parent.gameObject, go);
        Resources.UnloadUnusedAssets();
    }

    private void ShowNoEnoughBox()
    {
        GameManager.ShowNoLifeNotifyDialog(this.gameObject.transform.parent.gameObject, false, true, null);
    }


    /// <summary>
    /// The status check means only a running game is paused here, so when Unity calls this again on
    /// resume it does not unpause.
    /// </summary>
    void OnApplicationPause()
    {
        if (GameManager.gameStatus == GameStatus.GameStatusRun)
        {
            GamePause(true);
        }
    }

    void OnApplicationFocus()
    {
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver()
    {
        // Save must run before gotoScoreBoard so this scene's beans and distance reach the round
        // totals; Save also zeroes gameScore afterwards.
        GameManager.gameStatus = GameStatus.GameStatusStop;
        StopCoroutine("tofuRun");    
        Save();

        gotoScoreBoard();
    }

    public void GameRestart()
    {
        // Levels up to 20 restart in the dining room, 21 to 40 in the yard, and above 40 on the
        // street; level 35 goes to the yard. Endless mode always restarts in the dining room.
        if(isLevelMode)
        {
            int level = ObscuredPrefs.GetInt("PLAY_SMALL_LEVEL",1);
            if(level <=20)
            {
                gotoDinningRoom();
            }
            else if(level >40)
            {
                gotoStreet();
            }
            else
            {
                gotoYard();
            }
        }
        else
        {
            gotoDinningRoom();
        }
    }

    /// <summary>
    /// 放弃复活后，定格游戏画面
    /// </summary>
    public void GameFreezing(ObstacleScript obstacleSprite)
    {
        // Ignored once the game has stopped. Otherwise the killing obstacle is kept so GameRevivi
        // can remove it.
        if(GameManager.gameStatus == GameStatus.GameStatusStop)
        {
            return;
        }

        GameManager.gameStatus = GameStatus.GameStatusPause;
        tofuDiedObstacle = obstacleSprite;

        playMusic(false);

        if(infoLayer!=null)
        {
            infoLayer.SetActive(false);
        }

        StopCoroutine("tofuRun");    
        StartCoroutine("ShowCooker");
    }


    /// <summary>
    /// 游戏复活
    /// </summary>
    public void GameRevivi(bool isReviveByCoins)
    {
        // The store popup is removed first, even when the call returns early below.
        if(null!=deadStoreItem)
        {
            deadStoreItem.SetActive(false);
            GameObject.Destroy(deadStoreItem);
            deadStoreItem = null;
        }

        // Returns if the game is already running, so a revive cannot be applied twice.
        if(GameManager.gameStatus == GameStatus.GameStatusRun)
        {
            return;
        }

        //通过金币复活
        if (isReviveByCoins)
        {
            int totalCoins=ObscuredPrefs.GetInt("TOTAL_COINS",0);

            //1、在不能复活的情况下（金币不够），直接返回
            int needCoins = GameManager.GetReviveNeedCoins(Instance.reviviCount + 1);
            if(needCoins> totalCoins)
            {
                reviveBoard.SetActive(false);
                ShowNoEnoughBox();
                return;
            }

            //2、通过减少金币
            ObscuredPrefs.SetInt("TOTAL_COINS",totalCoins - needCoins);
            Umeng.GA.Buy("Event_Revive",1,needCoins);
            // Only paid revives count; a free revive (false) leaves the price unchanged.
            reviviCount++;
        }


        GameManager.gameStatus = GameStatus.GameStatusRun;

        if(tofuDiedObstacle)
        {
            tofuDiedObstacle.runDestory();
        }
        tofuDiedObstacle=null;
        playMusic(true);
        darkBox.SetActive(false);
        reviveBoard.SetActive(false);
        
        if(infoLayer!=null)
        {
            infoLayer.SetActive(true);
        }

        if(player!=null)
        {
            // The tofu is reset before it is reactivated, and the obstacle that killed it has
            // already been destroyed above.
            GetTofuSprite().Reset();
            player.SetActive(true);
        }
        
        // Removes every object tagged fly_obstacle, including ones still in flight, before the
        // ticker restarts.
        clearFlyObstalce();

        StartCoroutine("tofuRun");    
    }

    public void clearFlyObstalce(){

        GameObject[] obj=GameObject.FindGameObjectsWithTag("fly_obstacle");
        
        foreach(GameObject go in obj)
        {
            go.SetActive(false);
            Destroy(go);
        }
    }

    /// <summary>
    /// 初始化游戏信息
    /// </summary>
    public void Initialize()
    {
        // Also sets status to Stop, which ends the flyKiller and endless transition checks that
        // require Run.
        gameScore = 0;
        GameManager.gameStatus = GameStatus.GameStatusStop;
    }

    /// <summary>
    /// 保存本轮的豆子数、金币数和距离
    /// </summary>
    public void Save()
	{
        // Uses the same round-total maths as gotoTransition: 40 beans on top of a saved 85 store
        // 125 beans and 12 coins.
        int finalScores=gameScore+ ObscuredPrefs.GetInt("ROUND_BEANS",0);
        int finalDistance = distance + ObscuredPrefs.GetInt("ROUND_DISTANCE", 0);       
        
        ObscuredPrefs.SetInt("ROUND_BEANS",finalScores);
        ObscuredPrefs.SetInt("ROUND_COINS",finalScores/10);

        ObscuredPrefs.SetInt("ROUND_DISTANCE",finalDistance);
        ObscuredPrefs.Save();

        Initialize();
	}

    public void EarnScore()
    {
        gameScore++;
        // Shows the round total, not just this scene's beans.
        scoreText.text =(gameScore+ObscuredPrefs.GetInt("ROUND_BEANS")).ToString();
    }

    public void ConvertScore2Coin()
    {
    }

    void playMusic(bool isPlay)
    {
        // When muted, neither Play nor Stop is called, so the music state is left as it was.
        if(ObscuredPrefs.GetInt("BackgroundMuiscMute",0)==1)
        {
            return;
        }

        if(isPlay)
        {
            backgourndMusic.audio.Play();
        }
        else
        {
            backgourndMusic.audio.Stop();
        }
    }

    /// <summary>
    /// 豆子巨蛋碰撞死亡，展示复活对话框
    /// </summary>
    public void ShowCookerWithoutAction()
    {
        // Shows the revive board with StartTimer(false), unlike ShowCooker, which passes true.
        reviveBoard.SetActive(true);
        reviveBoard.GetComponent<RetryFrameSprite>().StartTimer(false);
        reviveBoard.GetComponent<TweenPosition>().enabled = true;
    }


    /// <summary>
    /// 添加超级豆子效果
    /// </summary>
    /// <returns><c>true</c>, if item action was done, <c>false</c> otherwise.</returns>
    /// <param name="tag">Tag.</param>
    public bool DoItemAction(string tag)
    {
        // Returns false when a pickup is ignored: rush during rush, attract during attract or
        // rush, and protect during protect or rush. Every other case is passed to TofuScript, and
        // the method returns true.
        TofuScript tofuControl=player.GetComponent<TofuScript>();

        //火箭正在生效的情况下，火箭在吃豆的话，吃了没反应
        if (tag == "capsule_rush" && tofuControl.itemAction == TofuAction.TofuActionRush)
        {
            return false;
        }

        //磁铁没用完的情况下，吃磁铁是没有反应
        if (tag == "capsule_attract")
        {
            if(tofuControl.itemAction == TofuAction.TofuActionAttract || tofuControl.itemAction == TofuAction.TofuActionRush)
            {
                return false;
            }
        }

        //防施圈没用完的情况下，吃防施圈没反应
		if (tag == "capsule_protect")
		{
            if (tofuControl.itemAction == TofuAction.TofuActionProtect || tofuControl.itemAction == TofuAction.TofuActionRush)
            {
				return false;
			}
		}

        //其他情况下，响应所有碰撞
        GetTofuSprite().DoItemAction(tag);
        return true;
    }

    /// <summary>
    /// With round revive armed, it uses the flag up, pulses the sign and revives for free after 0.2
    /// seconds. Otherwise it shows the store popup, the dark box and the revive board with its
    /// price, then starts the board's slide and timer 0.2 seconds later.
    /// </summary>
    IEnumerator ShowCooker()
    {
        //第一次且是整轮复活,没有任何动作
        if (isRoundRevive)
        {
            TweenScale anim = roundReviveSign.GetComponent<TweenScale>();
            if(null != anim)
            {
                anim.enabled = true;
            }
            isRoundRevive = false;
            yield return new WaitForSeconds(0.2f);
            GameRevivi(false);
            yield return new WaitForSeconds(0.6f);
            anim.enabled = false;
            roundReviveSign.SetActive(false);

        }
        else
        {
            StoreItemShow();

			darkBox.SetActive(true);
            reviveBoard.SetActive(true);
            cookerNeedCoinsText.text = string.Empty + GameManager.GetReviveNeedCoins(Instance.reviviCount + 1);
			darkBox.GetComponent<StartButtonScript>().SetClickable(false);

            GameObject tofuDeadObj = GameObject.FindGameObjectWithTag("died_tofu");
            if(tofuDeadObj)
            {
                UISprite tofuSprite = tofuDeadObj.GetComponent<UISprite>();
                tofuSprite.atlas = tofuDeadAtlas;
                // The dead tofu icon name comes from DEAD_ICON_NAME, with over_dead_2 as the
                // default.
                tofuSprite.spriteName = ObscuredPrefs.GetString("DEAD_ICON_NAME","over_dead_2");
                tofuSprite.MakePixelPerfect();
            }

            yield return new WaitForSeconds(0.2f);
            reviveBoard.GetComponent<TweenPosition>().enabled = true;
            reviveBoard.GetComponent<RetryFrameSprite>().StartTimer(true);
        }
        yield return 0;
    }

    /// <summary>
    /// 按当前速度定时跳动，更新飞行距离
    /// </summary>
    /// <returns></returns>
    IEnumerator tofuRun()
    {
        while (true)
        {
            // The tick interval is 60 / speed seconds: about 0.086 s at 700 and 0.037 s at 1620. A
            // higher speed therefore adds distance faster, and speed must not be zero.
            yield return new WaitForSeconds(60f/GameManager.speed);
            UpdateDistance();
        }
    }

    IEnumerator AddAbility()
    {
        // Range with int arguments excludes the upper bound, so every pool index from 0 to Length
        // - 1 can be chosen; itemsPool must not be empty.
        int index = UnityEngine.Random.Range(0,itemsPool.Length);
        GameObject go = NGUITools.AddChild(gameObject.transform.parent.gameObject, itemsPool[index]);
        if(go)
        {
            go.transform.localScale = new Vector3(1.2f,1.2f,1);
            // Places the item one and a half screen widths to the right, at the screen height of
            // world point (1, 1, 0), so it scrolls in from off screen.
            go.transform.localPosition=UICamera.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width*1.5f, UICamera.mainCamera.WorldToScreenPoint(new Vector3(1f,1f,0)).y ,-5f));
        }
        yield return 0;
    }

    

    IEnumerator flyKiller()
    {
        // No warning or spawn while the game is not in Run.
        if(GameManager.gameStatus!= GameStatus.GameStatusRun)
        {
            // Nothing is warned or spawned while the game is not in Run.
            yield break;
        }

        if(warningInfo!=null && GetTofuSprite().itemAction != TofuAction.TofuActionRush)
        {
            // The warning y marks the lane: 200 for tire prefabs, -200 for cans, and otherwise a
            // random int from -50 to 99. During rush no warning or spawn happens.
            int index=UnityEngine.Random.Range(0, flyObstacles.Count);
            float posY=0;
            if (((GameObject)flyObstacles[index]).name.Contains("tire"))
            {
                posY = 200;
            }
            else if (((GameObject)flyObstacles[index]).name.Contains("cans"))
            {
                posY = -200;
            }
            else
            {
                posY=UnityEngine.Random.Range(-50, 100);
            }

            warningInfo.transform.localPosition=new Vector3(warningInfo.transform.localPosition.x,posY,0);
            warningInfo.SetActive(true);
            warningInfo.GetComponent<WarningScript>().StartBlink();

            // The warning blinks for one second, then hides just as the obstacle is created.
            yield return new WaitForSeconds(1f);
            warningInfo.SetActive(false);
            GameObject newFlyObstacle = NGUITools.AddChild(this.gameObject.transform.parent.gameObject,(GameObject)flyObstacles[index]);
            if (newFlyObstacle)
            {
                //出现锅的话，直接丢屏幕中间
                if(newFlyObstacle.name.Contains("tire"))
                {
                    newFlyObstacle.transform.localPosition = new Vector3(Screen.width/2 + 100,200, 0);
				    // A tire enters from high right and falls: at speed 700 its velocity is
				    // (-1050, -600).
				    newFlyObstacle.rigidbody2D.velocity = new Vector2(-(1.5f * GameManager.speed), -600f);
                }
                else if(newFlyObstacle.name.Contains("cans")){
                    // Cans fly level at the player's current height at twice the game speed.
                    newFlyObstacle.transform.localPosition = new Vector3(Screen.width/2 + 300, player.transform.position.y, 0);
                    newFlyObstacle.rigidbody2D.velocity = new Vector2(-GameManager.speed*2, 0);
                }
                else
                {
                    newFlyObstacle.transform.localPosition = new Vector3(Screen.width/2 + 200, posY, 0);
                    newFlyObstacle.rigidbody2D.velocity = new Vector2(-(2.0f * GameManager.speed), 0);
                }
            }
        }
    }

    public void CleanLevelGaveItems()
    {
        // Outside level mode no items were given, so there is nothing to reset.
        if (!isLevelMode)
            return;

        LevelEventManager.ResetGaveUseItems();
    }
}
