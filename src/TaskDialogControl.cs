/*
 * Shows a level's task and result dialog. SetContentByLevel records the pass flag and dialog type,
 * sets the static level index, then fills the task, award and finished-sign widgets from
 * LevelDataConstants and LevelEventManager. Type 0 also sets the result title, sound and next
 * button, and uses Invoke to show the title emitter and unlock the buttons slightly later. The
 * next, retry and back handlers do nothing until that unlock. StartGame stores the chosen level in
 * ObscuredPrefs and picks a scene by level range; type 1 loads it asynchronously behind a loading
 * page, and other types hand off to GameController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TaskDialogControl : MonoBehaviour {

	public GameObject parent;
	public int dialogType;//0:pop task dialog 1:stage task dialog
	public UILabel task1Label;
	public UILabel task2Label;
	public UILabel task3Label;
	public GameObject task1FinishedSign;
	public GameObject task2FinishedSign;
	public GameObject task3FinishedSign;

	public UILabel resultTitle;
	public GameObject titleEmitter;
	public UILabel awardLabel;
	public UILabel levelLabel;
	public GameObject nextBtn;
	public GameObject closeBtn;
	public GameObject StartBtn;
	public GameObject backLevelBtn;
	public GameObject retryBtn;
	public UILabel scoreLabel;
	public AudioSource succeedSound;
	public AudioSource failedSound;

	private string sceneName;
	/// <summary>
	/// Static, so every dialog instance shares it and it keeps its value after this dialog is
	/// destroyed; GoNextLevel advances it before StartGame reads it.
	/// </summary>
	protected static int levelIndex;
	private bool isPassThisLevel=false;
	/// <summary>
	/// Gate for GoNextLevel, RetryThisLevel and GoLevelChooseScene; it is cleared on each type 0
	/// setup and set again by ActiveBtns 0.5 s later.
	/// </summary>
	private bool isActivateBtns=false;

	void Start () {
	
	}

	public void SetContentByLevel(int level,int type,bool isPass){
		isPassThisLevel = isPass;
		dialogType = type;
		// dialogType must already be assigned, because resetDialogByType branches on it.
		resetDialogByType ();
		// Must come before InitTaskAndAwardData, which reads levelIndex to look up the awards and
		// tasks.
		levelIndex = level;
		levelLabel.text = string.Empty + levelIndex;

		InitTaskAndAwardData ();
		
		if (dialogType == 0) {
			if (!isPass) {
				if(null!=failedSound){
					failedSound.Play();
				}

				// This overwrites the award text just built by InitTaskAndAwardData.
				awardLabel.text = "闯关失败，没有奖励";
				nextBtn.SetActive (false);
				resultTitle.text = "闯关失败";
				Invoke ("SetEmitterEnable", 0.4f);
			} else {
				if(null!=succeedSound){
					succeedSound.Play();
				}

				resultTitle.text = "✌ 胜利 ✌";
				Invoke ("SetEmitterEnable", 0.4f);
	
				// From level 60 up the next button is hidden, which matches the levelIndex < 60
				// check in GoNextLevel.
				if (level >= 60) {
					nextBtn.SetActive (false);
				} else {
					nextBtn.SetActive (true);
				}
			}

			isActivateBtns = false;
			Invoke ("ActiveBtns", 0.5f);
		}
	}

	/// <summary>
	/// Runs 0.4 s after setup through Invoke; the emitter is shown only for a passed type 0 dialog.
	/// </summary>
	void SetEmitterEnable(){
		if (dialogType == 0) {
			if (isPassThisLevel) {
				titleEmitter.SetActive (true);
			} else {
				titleEmitter.SetActive (false);
			}
		}
	}

	public void SetRoundScore(int distance,int beans,int addCoins){
		if (null != scoreLabel) {
			scoreLabel.text = "距离:"+distance+"CM 豆子:"+beans+" = "+addCoins+"金币";
		}
	}

	public void ActiveBtns(){
		isActivateBtns = true;
	}

	/// <summary>
	/// All three signs are switched on here; InitTaskAndAwardData later hides the ones whose task
	/// label ends up empty.
	/// </summary>
	private void resetDialogByType(){
		if (this.dialogType == 0) {
			task1FinishedSign.SetActive (true);
			task2FinishedSign.SetActive (true);
			task3FinishedSign.SetActive (true);
		}
	}

	public void CloseDialog(){
		this.parent.SetActive (false);
	}

	public void StartGame(){
		//set gameScene scene index -1
		ObscuredPrefs.SetInt ("GameSceneIndex", -1);
		ObscuredPrefs.SetInt ("GAME_MODE", 1);
		ObscuredPrefs.SetInt ("PLAY_SMALL_LEVEL", levelIndex);
		ObscuredPrefs.Save ();
		GC.Collect ();

		// Level ranges map to scenes: 20 and below gives DinningScene, 21 to 40 gives YardScene,
		// above 40 gives StreetScene. For example, 40 gives YardScene and 41 gives StreetScene.
		if (levelIndex <= 20) {
			sceneName="DinningScene";
		} else if(levelIndex>40) {
			sceneName="StreetScene";
		}else{
			sceneName="YardScene";
		}

		//game start btn
		if(dialogType==1){
			// Stopping any running loadingScene first keeps a second press from starting a second
			// scene load.
			StopCoroutine("loadingScene");
			StartCoroutine("loadingScene");
			return;
		}
		
		GameController.Instance.gotoGameSceneByName(sceneName);
	}

	public void BackLevelMap(){
		GoLevelChooseScene ();
	}

	//next level btn
	public void GoNextLevel(){
		if (isActivateBtns) {
			if(levelIndex<60){
				if(GameManager.IsHasEnoughLifeOrCoins()){
					// The increment happens before StartGame, so the new level is the one saved to
					// prefs and used for scene choice.
					levelIndex += 1;
					StartGame();
				}else{
					GameManager.ShowNoLifeNotifyDialog(parent.transform.parent.gameObject,false,false,null);
				}
			}
		}
	}

	//retry btn
	public void RetryThisLevel(){
		if (isActivateBtns) {
			if(GameManager.IsHasEnoughLifeOrCoins()){
				StartGame ();
			}else{
				GameManager.ShowNoLifeNotifyDialog(gameObject.transform.parent.parent.gameObject,false,false,null);
			}
		}
	}

	private void GoLevelChooseScene(){
		if (isActivateBtns) {
			GameController.Instance.gotoLevelChooseScene();
		}
	}

	IEnumerator loadingScene(){
		
		GameObject loading=(GameObject)Resources.Load("loading_page");
		// The loading page is parented to this dialog's parent and scaled to 1.4. After a 0.3 s
		// wait, the coroutine yields on the async load until it finishes.
		GameObject loadingPage=NGUITools.AddChild(gameObject.transform.parent.gameObject,loading);
		loadingPage.transform.localScale=new Vector3(1.4f,1.4f,1.4f);
		
		yield return new WaitForSeconds(0.3f);
		AsyncOperation async=Application.LoadLevelAsync(sceneName);
		yield return async;
		
	}
	
	protected void InitTaskAndAwardData (){
		//init line 2 and line 3 to empty
		task2Label.text = string.Empty;
		task3Label.text = string.Empty;

		// A two-element result is shown as coins and life; any other length shows only the first
		// element as coins.
		int[] earns = LevelDataConstants.GetEarnCoinsCountAndLifeByLevel (levelIndex);
		if (earns.Length == 2) {
			awardLabel.text = "游戏金币x" + earns [0] + "，游戏体力x" + earns [1];
		} else {
			awardLabel.text = "游戏金币x" + earns [0];
		}
		
		LevelDataConstants.SetAnimsAndNamesByLevel (levelIndex);

		 //1) distance > 0, coins > 0 //
		if (LevelDataConstants.anim_distance > 0 && LevelDataConstants.anim_coins > 0) {
			task1Label.text = "达到" + LevelDataConstants.anim_distance + "CM";
			task2Label.text = "吃到" + LevelDataConstants.anim_coins + "豆子";
			
			string lastOneName = string.Empty;
			foreach(string key in LevelDataConstants.otherAnimNames.Keys){
				int value = LevelDataConstants.otherAnimNames[key];
				if(value > 0){
					lastOneName = key.Replace("x",string.Empty+value);
				}else{
					lastOneName = key;
				}
			}
			task3Label.text = lastOneName;
			
			//2) distance > 0, coins == 0//
		} else if (LevelDataConstants.anim_distance > 0 && LevelDataConstants.anim_coins == 0) {
			task1Label.text = "达到" + LevelDataConstants.anim_distance + "CM";
			
			ArrayList anims = new ArrayList ();
			foreach(string key in LevelDataConstants.otherAnimNames.Keys){
				int value = LevelDataConstants.otherAnimNames[key];
				if(value > 0){
					anims.Add(key.Replace("x",string.Empty+value));
				}else{
					anims.Add(key);
				}
			}
			
			if(anims.Count>0){
				task2Label.text = anims[0].ToString();
				if(anims.Count>1){
					task3Label.text = anims[1].ToString();
				}
			}
			
			
			//3) no distance task //
		}else{
			ArrayList anims = new ArrayList ();
			foreach(string key in LevelDataConstants.otherAnimNames.Keys){
				int value = LevelDataConstants.otherAnimNames[key];
				if(value > 0){
					anims.Add(key.Replace("x",string.Empty+value));
				}else{
					anims.Add(key);
				}
			}
			
			if(anims.Count>0){
				task1Label.text = anims[0].ToString();
				if(anims.Count>1){
					task2Label.text = anims[1].ToString();
				}else{
					task2Label.text = string.Empty;
				}
				if(anims.Count>2){
					task3Label.text = anims[2].ToString();
				}else{
					task3Label.text = string.Empty;
				}
			}
		}
		
		// On a pass, every shown task gets the finished sprite. On a failure, task n gets it only
		// when failedDetails has a true bool at index n. A task with an empty label has its sign
		// hidden.
		if (this.dialogType == 0) {//pass one level
			bool isPass = LevelEventManager.IsPassThisLevel();
			ArrayList failedDetails = new ArrayList();
			if(!isPass){
				failedDetails = LevelEventManager.IsFailedDetals();
			}

			if (task1Label.text != string.Empty) {
				task1FinishedSign.SetActive (true);
				if (isPass || (failedDetails.Count>0 && (bool)failedDetails[0])) {
					task1FinishedSign.GetComponent<UISprite>().spriteName="finished";
				}
			} else{
				task1FinishedSign.SetActive(false);
			}
			if (task2Label.text != string.Empty) {
				task2FinishedSign.SetActive (true);
				if (isPass || (failedDetails.Count>1 && (bool)failedDetails[1])) {
					task2FinishedSign.GetComponent<UISprite>().spriteName="finished";
				}
			} else{
				task2FinishedSign.SetActive(false);
			}
			if (task3Label.text != string.Empty){
				task3FinishedSign.SetActive (true);
				if (isPass || (failedDetails.Count>2 && (bool)failedDetails[2])) {
					task3FinishedSign.GetComponent<UISprite>().spriteName="finished";
				}
			} else{
				task3FinishedSign.SetActive(false);
			}
		}
		
	}

}
