/*
 * Runs a timed transition stretch between game scenes. Awake moves the saved GameSceneIndex from
 * an even value to the next odd one, resets the counters and fills the slider. Start calls
 * GameStart, which launches the tofuRun coroutine; every 0.1 s it calls UpdateDistance. When the
 * slider is spent, UpdateDistance adds this stretch's beans and distance to the saved round totals
 * and loads the next scene through loadingScene. The pause and exit paths stop tofuRun by name.
 * Run, pause and stop state lives in the static GameManager.gameStatus, so other scripts see it
 * too.
 */
using UnityEngine;
using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;

/*
 * Stauts : RUN PUASE STOP
 */
public class TransitionGameController : MonoBehaviour {
		/// <summary>
		/// Cached by the Instance getter the first time it is read.
		/// </summary>
		private static TransitionGameController _instance;
	
		public UILabel scoreText;
		
		public UILabel distanceText;
	
		public GameObject progressValue;		// Slider 
	
		public GameObject darkBox;
	
		public GameObject infoLayer;
	    
		public GameObject doubleCoinsSign;

        public AudioSource backgourndMusic;
	
		private string sceneName;

		public static TransitionGameController Instance{  
		 	get{
				// Unity's overloaded null check is also true after the cached object is destroyed,
				// so a new scene's controller is found again.
				if(_instance == null){	
					_instance = FindObjectOfType(typeof(TransitionGameController)) as TransitionGameController;  
		     	}  
				return _instance;  
		 	}  
		}  

	   public GameObject player;
	   
	   public BeanGroupManager beanManager;

	   private bool isDoubleCoins;

		private int gameScore;
		private int highScore;
		
		/// <summary>
		/// Static, so the value lives across scene loads until Awake sets it back to 0.
		/// </summary>
		private static int distance;

		public int reviviCount; 

		// Use this for initialization
		void Awake () {
            System.GC.Collect();

            // Maps 0 or 6 to 1, 2 to 3 and 4 to 5; any other value is left unchanged.
            // UpdateDistance later moves the odd value on to the next even one.
            int cur = ObscuredPrefs.GetInt("GameSceneIndex");
            switch (cur)
            {
                case 0:
                case 6:  //0  cafe
                    ObscuredPrefs.SetInt("GameSceneIndex", 1);
                    break;
                case 2: //2  yard
                    ObscuredPrefs.SetInt("GameSceneIndex", 3);
                    break;
                case 4: //4  street
                    ObscuredPrefs.SetInt("GameSceneIndex", 5);
                    break;
            }
            ObscuredPrefs.Save();


			// Copies the saved speeds into GameManager's static fields for other scripts to read.
			GameManager.bgMovespeed = ObscuredPrefs.GetFloat("gameRoundBGSpeed");
			GameManager.speed = ObscuredPrefs.GetFloat("gameRoundSpeed");

			if(infoLayer != null){
				infoLayer.SetActive(false);
			}
			
			if(distanceText != null){
				distanceText.text = distance + "CM";
			}
			if(scoreText != null){
				scoreText.text = gameScore+"";
			}
			
			GameManager.progressValue = 1.0f;
			progressValue.GetComponent<UISlider>().value = 1.0f;
			distance = 0; gameScore = 0;

			// The badge shows only when the key holds 1; a missing key reads as 0.
			if(ObscuredPrefs.GetInt("TOFU_ABILITY_DOUBLE_ACTIVE_KEY",0) == 1){
				doubleCoinsSign.SetActive(true);
			}else{
				doubleCoinsSign.SetActive(false);
			}
	    }

		void Start(){
			GameStart();	
		}

		// Update is called once per frame
		void Update () {
 			// GetKey is true on every frame the key is held, but ShowExitNotifyBox acts only while
 			// running, so only one dialog opens.
 			if(Input.GetKey(KeyCode.Escape)) {
				ShowExitNotifyBox();
            }
		}
		
		/// <summary> 
		///	update distance 
		/// <summary>
		public void UpdateDistance(){
		    // Each tick takes 0.00625 off a full slider, so it reaches zero after about 160 ticks,
		    // roughly 16 seconds.
		    distance ++ ;
			
			// update progress value
			float curValue = progressValue.GetComponent<UISlider>().value;
			progressValue.GetComponent<UISlider>().value =curValue -0.00625f;

			// generate bean randomly
			if(curValue > 0.1 && distance %17 == 0){
				beanManager.AddBean();
			}
 
		    // The label shows the saved distance of earlier stretches plus this one.
		    distanceText.text = (distance + ObscuredPrefs.GetInt("ROUND_DISTANCE")).ToString() + " CM";
			
			
			// curValue is the pre-decrement value, so the round ends one tick after the slider
			// reaches zero; the tick stops there, so the round is banked once.
			if(curValue <= 0){
				StopCoroutine("tofuRun");
			
				// Coins are recomputed from the whole bean total, not added to: 25 beans gives
				// 25/10 = 2 coins.
				int curBean = gameScore + ObscuredPrefs.GetInt("ROUND_BEANS",0);
				int curDistance = distance + ObscuredPrefs.GetInt("ROUND_DISTANCE",0);
				ObscuredPrefs.SetInt("ROUND_BEANS",curBean);
				ObscuredPrefs.SetInt("ROUND_COINS",curBean/10);
				ObscuredPrefs.SetInt("ROUND_DISTANCE",curDistance);
				ObscuredPrefs.Save();

                // Only 1, 3 and 5 lead to a scene load; any other index ends the stretch with no
                // load.
                int currentScene = ObscuredPrefs.GetInt("GameSceneIndex");
                switch (currentScene)
                {
                    case 1: //cafeteria --> yard
                        ObscuredPrefs.SetInt("GameSceneIndex", 2);
                        ObscuredPrefs.Save();
                        gotoYard();
                        break;
                    case 3://yard -->street
                        ObscuredPrefs.SetInt("GameSceneIndex", 4);
                        ObscuredPrefs.Save();
                        gotoStreet();
                        break;
                    case 5: //street --> cafeteria
                        ObscuredPrefs.SetInt("GameSceneIndex", 6);
                        ObscuredPrefs.Save();
                         
                        sceneName = "DinningScene";
                        GameManager.gameStatus = GameStatus.GameStatusRun;
                        // Stopping by name first keeps a second loading page and load from
                        // starting.
                        StopCoroutine("loadingScene");
                        StartCoroutine("loadingScene");
                        break;
                }
                

				
			}
		}
		
		
		/* to  the Main Scene */
		public void gotoMainScene(){
     
            // Index 0 makes the next Awake advance it to 1.
            ObscuredPrefs.SetInt("GameSceneIndex", 0);
            ObscuredPrefs.Save();


			sceneName = "MainScene";
			StopCoroutine("loadingScene");		
			StartCoroutine("loadingScene");
			
			
		}
		
		/* to  the dinning Scene */
		public void gotoDinningRoom(){			
     
            ObscuredPrefs.SetInt("GameSceneIndex", 0);
            ObscuredPrefs.Save();

			sceneName = "DinningScene";
			GameManager.gameStatus = GameStatus.GameStatusStop;
			StopCoroutine("loadingScene");
			StartCoroutine("loadingScene");
		}
		
	    /* goto street scene */
		public void gotoStreet(){
			
			sceneName="StreetScene";
			StopCoroutine("loadingScene");		
			StartCoroutine("loadingScene");	
		}
		
		/* goto  yard scene */
		public void gotoYard(){
		
			sceneName="YardScene";
			StopCoroutine("loadingScene");		
			StartCoroutine("loadingScene");	
		}
		
		/// <summary>
		/// Reads the sceneName field, so callers set it before starting this coroutine.
		/// </summary>
		IEnumerator loadingScene(){
			GameObject loading = (GameObject)Resources.Load("loading_page");
			
			// The loading page is added under this object's parent and scaled up before the
			// half-second wait and the async load.
			GameObject loadingPage = NGUITools.AddChild(gameObject.transform.parent.gameObject,loading);
			loadingPage.transform.localScale = new Vector3(1.4f,1.4f,1.4f);
			yield return new WaitForSeconds(.5f);
	
			AsyncOperation async = Application.LoadLevelAsync(sceneName);
            yield return async;    
			
			print(sceneName+"scene loading finished");
		}
		
		
		/// <summary>
		/// Games the start.
		/// </summary>
		public void GameStart(){
		   // Returning while already running keeps a second tofuRun from starting.
		   if(GameManager.gameStatus == GameStatus.GameStatusRun){
				return;
			}
		    GameManager.gameStatus = GameStatus.GameStatusRun;
			playMusic(true);
			infoLayer.SetActive(true);
			StartCoroutine("tofuRun");
			darkBox.SetActive(false);

			if(ObscuredPrefs.GetInt("TOFU_ABILITY_DOUBLE_ACTIVE_KEY",0)  == 1){
				isDoubleCoins = true;
			}else{
				isDoubleCoins = false;
			}
		}
		
		public bool IsPlay(){
			
			return GameManager.gameStatus == GameStatus.GameStatusRun;
			
		}
		
		public bool IsPause(){
		    return GameManager.gameStatus == GameStatus.GameStatusPause;
		}
		
		/// <summary>
		/// Toggles between pause and resume: any state other than running, including stopped, takes
		/// the resume branch.
		/// </summary>
		public void GamePause(){
			if(IsPlay()){
				GameManager.gameStatus = GameStatus.GameStatusPause;
				playMusic(false);
				player.GetComponent<TofuScript>().PauseTofu(true);
				StopCoroutine("tofuRun");	
				
				GameObject gamePauseNotify = (GameObject)Resources.Load("PauseFrame");
				NGUITools.AddChild(gameObject.transform.parent.gameObject,gamePauseNotify);
				darkBox.SetActive(true);
				darkBox.GetComponent<StartButtonScript>().SetClickable(false);
			}else{
			
				darkBox.SetActive(false);
				player.GetComponent<TofuScript>().PauseTofu(false);
				
				GameManager.gameStatus = GameStatus.GameStatusRun;
				playMusic(true);
				StartCoroutine("tofuRun");	
			}
			
		    Resources.UnloadUnusedAssets();  
		}
		
		/// <summary>
		/// Pauses only, with no resume branch; the dialog opens only when the game is running.
		/// </summary>
		public void ShowExitNotifyBox(){
			if(IsPlay()){
				GameManager.gameStatus = GameStatus.GameStatusPause;
				playMusic(false);
				player.GetComponent<TofuScript>().PauseTofu(true);
				
				StopCoroutine("tofuRun");	
				
				GameObject gameExitNotify= (GameObject)Resources.Load("ExitGameNotify");
				NGUITools.AddChild(gameObject.transform.parent.gameObject,gameExitNotify);
				darkBox.SetActive(true);
				darkBox.GetComponent<StartButtonScript>().SetClickable(false);
			    Resources.UnloadUnusedAssets();  
			}
		}
		
		/// <summary>
		/// Checked first because GamePause would otherwise resume an already paused game when the
		/// app goes to the background.
		/// </summary>
		void OnApplicationPause(){
			if(GameManager.gameStatus == GameStatus.GameStatusRun){
				GamePause();
			}
		}
		
		void OnApplicationFocus(){
			
		}
		
		public void GameRestart(){
			gotoDinningRoom();
		}
		/// <summary>
		/// Initializes the game.
		/// </summary>
		public void Initialize(){
		   // Resets only the score and status; distance and the slider are left as they are.
		   gameScore = 0;
		   GameManager.gameStatus = GameStatus.GameStatusStop;
		}
		
		/// <summary>
		/// Earn the score.
		/// </summary>
		public void EarnScore(){
			// isDoubleCoins is set in GameStart, so each pickup adds 2 only after the game has
			// started with the ability active.
			if(isDoubleCoins){
				gameScore +=2;
			}else{
			    gameScore += 1;
			}
	        // Shows the saved beans of earlier stretches plus this one's.
	        scoreText.text = (gameScore + ObscuredPrefs.GetInt("ROUND_BEANS")).ToString();
		}
		
		/// <summary>
		/// Converts the score to coin.
		/// </summary>
		public void ConvertScore2Coin(){
		}    
		
     
        private void playMusic(bool isPlay){
            // When muted, both Play and Stop are skipped.
            if (ObscuredPrefs.GetInt("BackgroundMuiscMute",0) == 1) { 
                return; 
            }
			if(isPlay){
				this.backgourndMusic.audio.Play();
			}else{
                backgourndMusic.audio.Stop();
			}
		}
        
		/// <summary>
		/// Rush blocks all three capsule tags, and attract and protect each block their own tag.
		/// Any other tag is always forwarded. Returns true only when the action is passed on.
		/// </summary>
		public bool DoItemAction(string tag){
			
			TofuScript ts = player.GetComponent<TofuScript>();
			if(tag == "capsule_rush" && ts.itemAction == TofuAction.TofuActionRush){
				return false;
			}if(tag == "capsule_attract"){
				if(ts.itemAction == TofuAction.TofuActionAttract
					||ts.itemAction == TofuAction.TofuActionRush){
					return false;
				}
			}if(tag == "capsule_protect"){
				if(ts.itemAction == TofuAction.TofuActionProtect
					||ts.itemAction == TofuAction.TofuActionRush){
					return false;
				}
			}
			
			player.GetComponent<TofuScript>().DoItemAction(tag);
			return true;
		}
		
		/// <summary>
		/// Loops until StopCoroutine("tofuRun") stops it. That call works only because this
		/// coroutine is started by its name string.
		/// </summary>
		IEnumerator tofuRun(){
			while(true){
				yield return new WaitForSeconds(0.1f);
				UpdateDistance();
			}
		}
}
