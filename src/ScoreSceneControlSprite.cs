/*
 * Shows and banks the result of a finished round. Start fills the labels from the round values in
 * ObscuredPrefs. After a half-second coroutine, Update counts the bean label down and the coin
 * label up until a tap or the end of the beans calls finishCounting. finishCounting applies the
 * double-coins and Magician bonuses, adds the coins to TOTAL_COINS, keeps the best distance and
 * clears the round keys, and RunDoubleCoinsAction then shows the bonus signs and the new coin
 * figure.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class ScoreSceneControlSprite : MonoBehaviour {
	
	public GameObject distanceLableObj = null;
	public GameObject beansLableObj = null;
	public GameObject coinsLableObj = null;
	public GameObject totalCoinsLableObj = null;
	public GameObject tofuIconObj = null;
	public GameObject doubleCoinsSign = null;
	public GameObject magicAddCoinsSign = null;

	public UIAtlas atlas = null;			// 获取资源包
	
	UILabel distanceLable = null;
	UILabel beansLable =null;
	UILabel coinsLable =null;
	UILabel totalCoinsLable =null;
	UISprite tofuSprite = null;

	/// <summary>
	/// Beans still to count down; once it is zero, Update stops counting, so zero also marks the
	/// count as done.
	/// </summary>
	int textBeansCount = 0;
	/// <summary>
	/// Coins earned this round; finishCounting multiplies it in place by the bonuses, and the
	/// animation shows the result.
	/// </summary>
	int coinsCount = 0;
	bool isStart = false;
	/// <summary>
	/// Coin figure shown during the count, raised by one per frame and capped on screen at
	/// coinsCount.
	/// </summary>
	int textCoinsCount =0;

	/// <summary>
	/// 0 no bonus, 1 double coins, 2 Magician, 3 both; set in finishCounting and read by
	/// RunDoubleCoinsAction.
	/// </summary>
	int addExtraCoinsType = 0;

	// Use this for initialization
	void Start () {
		System.GC.Collect();	// 手动执行 gc 垃圾回收
		Umeng.GA.FailLevel("0-0");

		// 获取不同组件
		distanceLable = distanceLableObj.GetComponent<UILabel>();
		beansLable = beansLableObj.GetComponent<UILabel>();
		coinsLable = coinsLableObj.GetComponent<UILabel>();
		totalCoinsLable = totalCoinsLableObj.GetComponent<UILabel>();

		tofuSprite = tofuIconObj.GetComponent<UISprite>();
		tofuSprite.atlas = atlas;
		tofuSprite.spriteName =  ObscuredPrefs.GetString("DEAD_ICON_NAME", "over_dead_2");
		tofuSprite.MakePixelPerfect();

		// 计算这一句得到的距离、豆子数、金币数
		distanceLable.text = ObscuredPrefs.GetInt("ROUND_DISTANCE", 0) + " CM";

		// 这一局的累加动作延时 0.5 秒开始
		StartCoroutine("waitingHalfSecond");

		textBeansCount = ObscuredPrefs.GetInt ("ROUND_BEANS", 0);
		coinsCount = ObscuredPrefs.GetInt("ROUND_COINS", 0);
		beansLable.text = "" + textBeansCount;
		// The same default as finishCounting, so the shown total is the one it saves on.
		totalCoinsLable.text = "" + ObscuredPrefs.GetInt("TOTAL_COINS", 500);

		textCoinsCount = 0;
	}

	IEnumerator waitingHalfSecond() {
		yield return new WaitForSeconds(0.5f);
		isStart = true;
		// With no beans there is nothing to count up, so the round is finished at once.
		if(textBeansCount <= 0) {
			finishCounting();
			yield break;
		}
		if(ObscuredPrefs.GetInt("BackgroundMuiscMute", 0) == 0) {
			gameObject.GetComponent<AudioSource>().Play ();
		}
	}

	// Update is called once per frame
	void Update () {
		if(!isStart) {
			return;
		}

		// A tap or held mouse button skips the count; finishCounting zeroes the beans, so the
		// block below is skipped that frame and the finish runs once.
		if(Input.GetMouseButton(0) || Input.touchCount > 0) {
			if(textBeansCount > 0) {
				finishCounting();
			}
		}

		// 一直在迭代计数
		if(textBeansCount > 0) {
			// Beans fall by 10 a frame: 35 beans show 25, 15, 5 with coins 1, 2, 3 (capped at
			// coinsCount), and the fourth frame reaches -5 and finishes.
			textBeansCount -= 10;
			if(textBeansCount <= 0) {		//累加完成
				finishCounting();
			}
			else {
				beansLable.text = "" + textBeansCount;

				// 金币的累加速度慢一些
				textCoinsCount ++;
				if(textCoinsCount < coinsCount) {
					coinsLable.text ="" + textCoinsCount;
				}
				else {
					coinsLable.text = "" + coinsCount;
				}
			}
		}
	}

	void finishCounting() {
		// 累加完成
		addExtraCoinsType = 0;
		gameObject.GetComponent<AudioSource>().Stop ();
		textBeansCount = 0;
		beansLable.text = "" + 0;
		coinsLable.text = "" + coinsCount;

		// 双倍宝珠的时候，乘以 2
		if(ObscuredPrefs.GetInt ("TOFU_ABILITY_DOUBLE_ACTIVE_KEY", 0) == 1) {
			coinsCount = coinsCount *2;
			addExtraCoinsType = 1;
		}

		// 魔术师角色增加 10% 获得的金币
		if(ObscuredPrefs.GetString ("EQUIP_TOFU_KEY") == "Item_Role_Magician") {
			// Bonuses stack: 50 coins doubled give 100, then 100 * 1.1f truncates to 110 and the
			// type becomes 3.
			coinsCount =(int)(coinsCount *1.1f);
			if(addExtraCoinsType == 0) {
				addExtraCoinsType = 2;
			}
			else {
				addExtraCoinsType = 3;		// 两次动画播放
			}
		}

		if(addExtraCoinsType >0) {
			StartCoroutine(RunDoubleCoinsAction());
		}

		// Adds the bonus-adjusted coins to the saved total, starting from 500 when none is saved.
		int totalCoins =ObscuredPrefs.GetInt("TOTAL_COINS", 500) +  coinsCount;
		totalCoinsLable.text = "" + totalCoins;
		ObscuredPrefs.SetInt ("TOTAL_COINS", totalCoins);
		
		int bestDis =ObscuredPrefs.GetInt("BEST_DISTANCE", 0);
		int curDis =ObscuredPrefs.GetInt("ROUND_DISTANCE", 0);
		if(curDis > bestDis) {
			ObscuredPrefs.SetInt ("BEST_DISTANCE", curDis);
		}

		ObscuredPrefs.SetInt ("GameSceneIndex", 0);		//重置TASK索引
		ObscuredPrefs.SetInt ("ReviveCount", 0);			//复活次数清0
		
		ObscuredPrefs.SetInt("ROUND_BEANS", 0);
		ObscuredPrefs.SetInt("ROUND_COINS", 0);
		ObscuredPrefs.SetInt("ROUND_DISTANCE", 0);
		ObscuredPrefs.Save ();
		
	}

	IEnumerator RunDoubleCoinsAction() {
		if(addExtraCoinsType == 1) {
			doubleCoinsSign.SetActive(true);
		}
		else if(addExtraCoinsType == 2) {
			magicAddCoinsSign.SetActive(true);
		}
		else if(addExtraCoinsType == 3) {
			// With both bonuses, the Magician sign follows the double sign 0.2 seconds later.
			doubleCoinsSign.SetActive(true);
			yield return new WaitForSeconds(0.2f);
			magicAddCoinsSign.SetActive(true);
		}


		// After a 0.5 second pause the coin label grows to 1.3 times its size, switches to the
		// bonus total 0.3 seconds later and shrinks back after another 0.3 seconds, when both
		// signs are hidden.
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(0.3f);
		
		coinsLable.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
		yield return new WaitForSeconds(0.3f);
		coinsLable.text = "" + coinsCount;
		yield return new WaitForSeconds(0.3f);
		coinsLable.transform.localScale = new Vector3(1f, 1f, 1f);
		doubleCoinsSign.SetActive(false);
		magicAddCoinsSign.SetActive(false);
	}
}
