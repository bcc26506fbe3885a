/*
 * Shows one package offer popup, picks the package at random when asked, and credits the package's
 * contents once payment succeeds. initPackageItem chooses the key, either from
 * GetRandomPackageKey, which is capped per day by IsCanShowFreePackage, or from initeBaseKey, and
 * fills the sprite and price from stored strings prefixed by that key. BuyPackage grants the free
 * package directly or, on Android, hands payment to the native library with PayPackageResult as
 * the result method. PayPackageResult credits coins, item counts and roles in ObscuredPrefs,
 * reports to Umeng, asks mainObject to run updateCoinsAndLife and closes. Time.timeScale is 0
 * during native payment and reset to 1 when the result is handled.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Runtime.InteropServices;        //引用命名空间
public class RandomPackageController : MonoBehaviour
{
	public UILabel priceLable;
	public UISprite priceFuhao;
	public UISprite itemSprite;
	/// <summary>
	/// Package key used when isRandom is false.
	/// </summary>
	public string initeBaseKey = string.Empty;
	/// <summary>
	/// Key shown now; prefix for the stored sprite and price lookups and selector of the reward
	/// case.
	/// </summary>
	private string packageBaseKey = string.Empty;
	public bool isRandom = false;
	/// <summary>
	/// Gets BuyPackageSucceed on success; set through SetAnimObject.
	/// </summary>
	private GameObject animObject;
	/// <summary>
	/// Gets updateCoinsAndLife on success so a screen such as the level map refreshes its counts.
	/// </summary>
	public GameObject mainObject;
	public UILabel buttonNameLable;

	private string[] allPackageKeys = {
		"Item_Package_Free",
		"Item_Package_Valuable"
	};

	/// <summary>
	/// False during the native pay call and true after it returns; PayPackageResult sends purchase
	/// analytics only while it is true, then clears it. The free path never sets it.
	/// </summary>
	bool isSendGAPay = false;

	void Start ()
	{
		initPackageItem ();

	}
		
	public void SetAnimObject (GameObject obj)
	{
		animObject = obj;
	}
		
	public void initPackageItem ()
	{
		if (isRandom) {
			packageBaseKey = GetRandomPackageKey ();
			// No package came up this time, so the popup closes without being filled.
			if (packageBaseKey == string.Empty) {
				CloseDilag ();
				return;
			}
			// The free package hides the price and shows a claim label; every other key shows the
			// price and a buy label.
			if (packageBaseKey == "Item_Package_Free") {
				priceLable.enabled = false;
				priceFuhao.enabled = false;
				buttonNameLable.text = "免费领取";
			} else {
				priceLable.enabled = true;
				priceFuhao.enabled = true;
				buttonNameLable.text = "购买";
			}
		} else {
			packageBaseKey = initeBaseKey;
		}
		// The sprite name is stored under the package key plus a suffix, with "NULL" used when it
		// is missing.
		itemSprite.spriteName = ObscuredPrefs.GetString (packageBaseKey + "TOFU_PACKAGE_ITEM_BG_KEY", "NULL");
		itemSprite.MakePixelPerfect ();
		string price = ObscuredPrefs.GetString (packageBaseKey + "COINS_PRICE", string.Empty);
		// "0.1" becomes "0.10"; any other price gets ".00" appended, so "6" becomes "6.00".
		if (price.Equals ("0.1")) {
			priceLable.text = price + "0";
		} else {
			priceLable.text = price + ".00";
		}
	}

	string GetRandomPackageKey ()
	{
		// The first call ever returns the free package and stores a flag so that this happens only
		// once.
		if (ObscuredPrefs.GetInt ("IsFristShowCookerPackage", 0) == 0) {
			ObscuredPrefs.SetInt ("IsFristShowCookerPackage", 1);
			ObscuredPrefs.Save ();
			return (allPackageKeys [0]);
		}

		// The int overload gives 0 to 99, and num <= 5 covers 6 of those, about 6 in 100. Because
		// of &&, IsCanShowFreePackage, and its daily reset, runs only on such a hit.
		int num = Random.Range (0, 100);
		if (num <= 5 && IsCanShowFreePackage ()) {
			int showFreeCount = ObscuredPrefs.GetInt ("ShowFreePackageCount", 0);
			ObscuredPrefs.SetInt ("ShowFreePackageCount", showFreeCount + 1);
			ObscuredPrefs.Save ();
			return (allPackageKeys [0]);
		}
		// An empty key makes initPackageItem close the popup.
		return string.Empty;
	}

	public void BuyPackage ()
	{
		Umeng.Analytics.Event ("Event_PopupBox_Purchase", packageBaseKey);
		// The free package goes straight to the result handler with "0", which counts as success.
		if (packageBaseKey == "Item_Package_Free") {
			PayPackageResult ("0");
		} else if (Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					// Pauses the game while native payment is open; PayPackageResult sets it back
					// to 1.
					Time.timeScale = 0;
					isSendGAPay = false;
					// Passes the activity, the pay id from GameManager.GetPayKey, and the receiver
					// object name and method that take the result.
					pay (jo.GetRawObject (), GameManager.GetPayKey (packageBaseKey), "Package", "PayPackageResult");
					isSendGAPay = true;
				}
			}
		}
	}

	/// <summary>
	/// Logs the close with the package key, then hides the popup.
	/// </summary>
	public void CloseDilag ()
	{
		Umeng.Analytics.Event ("Event_PopupBox_Close", packageBaseKey);
		gameObject.SetActive (false);
	}
	//调用dll中的方法
	[DllImport ("sfunityoffline")]
	static extern void pay (System.IntPtr context, string id, string gameObject, string runtimeScriptMethod);
	//接收dll返回的支付久的结果
	private void PayPackageResult (string result)
	{
		// Success is any result containing "0", checked before "1", so a code containing both
		// counts as success.
		if (result.Contains ("0")) {    //支付成功
			if (animObject != null) {
				animObject.SendMessage ("BuyPackageSucceed");
			}
			int coins, addCount;
			// pirce is a fixed amount per package sent to GA.Pay; it stays 0 for the free package
			// and for keys with no case. gaPirce comes from the stored price string.
			int pirce = 0;
			float gaPirce = float.Parse (ObscuredPrefs.GetString (packageBaseKey + "COINS_PRICE", "0"));
			// Each case reads the current stored counts and adds to them; a key with no case
			// grants nothing but still saves, reports and closes.
			switch (packageBaseKey) {
			case "Item_Package_Startup":
				pirce = 2500;
				coins = ObscuredPrefs.GetInt ("TOTAL_COINS", 0);
				ObscuredPrefs.SetInt ("TOTAL_COINS", coins + 200);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 1);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_ProtectTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_ProtectTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 1);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 1);
				// Sets this package's stored limit count to 0 after purchase.
				ObscuredPrefs.SetInt ("Item_Package_StartupTOFU_PACKAGE_LIMIT_COUNT", 0);
				break;
			case "Item_Package_Startup_Deluxe":
				pirce = 6500;
				coins = ObscuredPrefs.GetInt ("TOTAL_COINS", 0);
				ObscuredPrefs.SetInt ("TOTAL_COINS", coins + 2000);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 3);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_ProtectTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_ProtectTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 3);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 3);
				ObscuredPrefs.SetInt ("Item_Package_Startup_DeluxeTOFU_PACKAGE_LIMIT_COUNT", 0);
				break;
			case "Item_Package_Items":
				pirce = 5000;
				addCount = ObscuredPrefs.GetInt ("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 2);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_ProtectTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_ProtectTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 2);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 2);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 2);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 2);
				break;
			case "Item_Package_Battery":
				pirce = 7000;
				coins = ObscuredPrefs.GetInt ("TOTAL_COINS", 0);
				ObscuredPrefs.SetInt ("TOTAL_COINS", coins + 1000);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				// A battery count of -1 stands for unlimited, as LevelMapSceneManager shows; the
				// guard keeps it, since -1 + 10 would become 9.
				if (addCount >= 0) {
					ObscuredPrefs.SetInt ("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 10);
				}
				addCount = ObscuredPrefs.GetInt ("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 1);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 1);
				break;
			case "Item_Package_Role":
				pirce = 14000;
				coins = ObscuredPrefs.GetInt ("TOTAL_COINS", 0);
				ObscuredPrefs.SetInt ("TOTAL_COINS", coins + 888);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				if (addCount >= 0) {
					ObscuredPrefs.SetInt ("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 10);
				}
				// A role is set to 1 only while it is still 0, so any other stored status is left
				// alone.
				if (ObscuredPrefs.GetInt ("Item_Role_ChickenTOFU_STATUS_KEY", 0) == 0) {
					ObscuredPrefs.SetInt ("Item_Role_ChickenTOFU_STATUS_KEY", 1);
				}
				if (ObscuredPrefs.GetInt ("Item_Role_RabbitTOFU_STATUS_KEY", 0) == 0) {
					ObscuredPrefs.SetInt ("Item_Role_RabbitTOFU_STATUS_KEY", 1);
				}
				break;
			case "Item_Package_Free":
				pirce = 0;
				coins = ObscuredPrefs.GetInt ("TOTAL_COINS", 0);
				ObscuredPrefs.SetInt ("TOTAL_COINS", coins + 100);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				if (addCount >= 0) {
					ObscuredPrefs.SetInt ("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 1);
				}
				addCount = ObscuredPrefs.GetInt ("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 1);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 1);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 1);
				break;
			case "Item_Package_Valuable":
				pirce = 23500;
				coins = ObscuredPrefs.GetInt ("TOTAL_COINS", 0);
				ObscuredPrefs.SetInt ("TOTAL_COINS", coins + 6000);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				if (addCount >= 0) {
					ObscuredPrefs.SetInt ("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 20);
				}
				addCount = ObscuredPrefs.GetInt ("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 5);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 5);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 5);
				if (ObscuredPrefs.GetInt ("Item_Role_SamuraiTOFU_STATUS_KEY", 0) == 0) {
					ObscuredPrefs.SetInt ("Item_Role_SamuraiTOFU_STATUS_KEY", 1);
				}
				break;
			case "Item_Package_Deluxe":
				pirce = 45000;
				coins = ObscuredPrefs.GetInt ("TOTAL_COINS", 0);
				ObscuredPrefs.SetInt ("TOTAL_COINS", coins + 15000);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 50);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 10);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 10);
				addCount = ObscuredPrefs.GetInt ("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
				ObscuredPrefs.SetInt ("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 10);
				if (ObscuredPrefs.GetInt ("Item_Role_MagicianTOFU_STATUS_KEY", 0) == 0) {
					ObscuredPrefs.SetInt ("Item_Role_MagicianTOFU_STATUS_KEY", 1);
				}
				break;
			}

			// One save after all the changes above.
			ObscuredPrefs.Save ();
			if (isSendGAPay) {
				Umeng.Analytics.Event ("Event_PopupBox_Purchase_Successed", packageBaseKey);
				// Payment is reported only when pirce > 0, with the source chosen from
				// DEVICES_SIM; an empty or unknown value uses Source10.
				if (pirce > 0) {
					switch (ObscuredPrefs.GetString ("DEVICES_SIM", string.Empty)) {
					case "yidong":
						Umeng.GA.Pay (gaPirce, Umeng.GA.PaySource.移动, pirce);
						break;
					case "liantong":
						Umeng.GA.Pay (gaPirce, Umeng.GA.PaySource.联通, pirce);
						break;
					case "dianxin":
						Umeng.GA.Pay (gaPirce, Umeng.GA.PaySource.电信, pirce);
						break;
					default:
						Umeng.GA.Pay (gaPirce, Umeng.GA.PaySource.Source10, pirce);
						break;
					}
				}

				isSendGAPay = false;
			}
			if (mainObject != null) {
				mainObject.SendMessage ("updateCoinsAndLife");
			}

			CloseDilag ();
		} else if (result.Contains ("1")) {
			Dictionary <string,string> packagePrice = new Dictionary <string,string> ();
			packagePrice.Add ("ITEMID", packageBaseKey);
			packagePrice.Add ("FAILEDID", result);
			Umeng.Analytics.Event ("Event_Store_Purchase_Failed", packagePrice);
		}
		// Runs on every path, undoing the pause set in BuyPackage.
		Time.timeScale = 1;
	}

	bool IsCanShowFreePackage ()
	{
		// Compares dates as long date strings; a new day stores the date, resets the count to 0
		// and allows the offer, otherwise up to 3 shows per day are allowed (counts 0, 1 and 2).
		string tempTime = System.DateTime.Now.ToLongDateString ();
		string systemDate = ObscuredPrefs.GetString ("SystemDate", string.Empty);
		if (tempTime != systemDate) {
			ObscuredPrefs.SetString ("SystemDate", tempTime);
			ObscuredPrefs.SetInt ("ShowFreePackageCount", 0);
			ObscuredPrefs.Save ();
			return true;
		}
		int showCount = ObscuredPrefs.GetInt ("ShowFreePackageCount", 0);
		if (showCount < 3) {
			return true;
		}
		return false;
	}
}
