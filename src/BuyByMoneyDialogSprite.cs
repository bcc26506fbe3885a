/*
 * Offers to top up coins with real money when the player lacks enough for an item, then credits
 * the coins once payment succeeds. setBuyByMoneyInfo must run first: it picks a coin package from
 * the shortfall through buySomeItemByMoney and fills the message with that package's stored price.
 * ClickBuy passes the package key to the native pay call on Android. The result comes back to
 * BuyItemByMoneyResult, which updates TOTAL_COINS, reports analytics, notifies the object given to
 * setBuySucceedNotify and destroys the dialog.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Runtime.InteropServices;

public class BuyByMoneyDialogSprite : MonoBehaviour
{
    string buyCoinsKey = string.Empty;
    string itemName = string.Empty;
    int roleStatus = -1;
    int coinsCount = 0;
    int buyCoinsCount = 0;
    /// <summary>
    /// When true, closing the dialog by either route, cancel or a payment result, restores the
    /// cooker through ShowCookerWithoutAction.
    /// </summary>
    bool isNeedShowCooker = false;
    GameObject mainObject;

    public UILabel message;

    /// <summary>
    /// Cleared before and set after the native pay call, so analytics are sent only when the result
    /// arrives after pay has returned.
    /// </summary>
    bool isSendGAPay = false;

    public void ClickBuy()
    {      
        BuyItemByMoney(buyCoinsKey);
    }

    public void ClickCancel()
    {
        if (isNeedShowCooker)
        {
            GameController.Instance.ShowCookerWithoutAction();
        }
        GameObject.Destroy(gameObject);
    }

    public void ClickGoStore()
    {
        GameManager.defaultGoStoreTabIndex = 2;
        Application.LoadLevel("StoreScene");
    }

    public void setBuyByMoneyInfo(string itemBaseKey, int coins, bool isShowCooker)
    {
        itemName = this.name;
        coinsCount = coins;
        this.isNeedShowCooker = isShowCooker;
        buySomeItemByMoney();
        // The price comes from a per-package prefs key and falls back to 6; int.Parse throws if
        // the stored text is not a whole number.
        int chargePrice = int.Parse(ObscuredPrefs.GetString(this.buyCoinsKey + "COINS_PRICE", "6"));
        message.text = "没有足够的金币,需要花费¥" + chargePrice + ".00元购买" + this.buyCoinsCount + "金币, 点击购买按钮使用现金够买";
    }
    public void setBuySucceedNotify(GameObject mainObj)
    {
        this.mainObject = mainObj;
    }
    void buySomeItemByMoney()
    {
        int curCoinsCount = ObscuredPrefs.GetInt("TOTAL_COINS", 0);
        // Picks the smallest package that covers the shortfall: an item of 8000 with a balance of
        // 1000 needs 7000, which gives 15000 coins under Item_Coins_5500. A zero or negative need
        // lands in the 6000 tier.
        int needCoinsCount = coinsCount - curCoinsCount;
        if (needCoinsCount <= 6000)
        {
            this.buyCoinsCount = 6000;
            buyCoinsKey = "Item_Coins_2000";
        }
        else if (needCoinsCount <= 15000)
        {
            this.buyCoinsCount = 15000;
            buyCoinsKey = "Item_Coins_5500";
        }
        else if (needCoinsCount <= 25000)
        {
            this.buyCoinsCount = 25000;
            buyCoinsKey = "Item_Coins_12000";
        }
        else if (GameManager.ISFORAIYOUXI)
        {
            this.buyCoinsCount = 25000;
            buyCoinsKey = "Item_Coins_12000";
        }
        else
        {
            this.buyCoinsCount = 45000;
            buyCoinsKey = "Item_Coins_28000";
        }
    }


    public void BuyItemByMoney(string buyCoinsKey)
    {
        // On other platforms the call does nothing, so no payment starts and the dialog stays
        // open.
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject nextObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    isSendGAPay = false;
                    // The object name and method name are passed so that the result can be
                    // delivered back to BuyItemByMoneyResult.
                    pay(nextObject.GetRawObject(), GameManager.GetPayKey(buyCoinsKey), this.gameObject.name, "BuyItemByMoneyResult");
                    isSendGAPay = true;
                }
            }
        }
    }


    void BuyItemByMoneyResult(string result)
    {
        // Any result text that contains the character 0 counts as success.
        if (result.Contains("0"))
        {
            int totalCoins = ObscuredPrefs.GetInt("TOTAL_COINS", 0) + this.buyCoinsCount;
            int chargePrice = int.Parse(ObscuredPrefs.GetString(this.buyCoinsKey + "COINS_PRICE", "6"));
            ObscuredPrefs.SetInt("TOTAL_COINS", totalCoins);
            ObscuredPrefs.Save();
            if (isSendGAPay)
            {
                Umeng.Analytics.Event("Event_Store_Purchase_Successed", this.buyCoinsKey);
                switch (ObscuredPrefs.GetString("DEVICES_SIM", string.Empty))
                {
                    case "yidong":
                        Umeng.GA.Pay(chargePrice, Umeng.GA.PaySource.移动, this.buyCoinsCount);
                        break;
                    case "liantong":
                        Umeng.GA.Pay(chargePrice, Umeng.GA.PaySource.联通, this.buyCoinsCount);
                        break;
                    case "dianxin":
                        Umeng.GA.Pay(chargePrice, Umeng.GA.PaySource.电信, this.buyCoinsCount);
                        break;
                    default:
                        Umeng.GA.Pay(chargePrice, Umeng.GA.PaySource.Source10, this.buyCoinsCount);
                        break;
                }
                isSendGAPay = false;
            } 
            // mainObject is optional; without setBuySucceedNotify the coins are still saved but no
            // other object is told.
            if (this.mainObject != null)
            {
                mainObject.SendMessage("updateCoinsAndLife");
            }
        }

        // The dialog is destroyed whether the payment succeeded or not.
        GameObject.Destroy(gameObject);
        if (isNeedShowCooker)
        {
            GameController.Instance.ShowCookerWithoutAction();
        }
        
    }

    [DllImport(@"sfunityoffline", EntryPoint = "pay")]
    static extern void pay(System.IntPtr context, string id, string gameObject, string runtimeScriptMethod);

}
