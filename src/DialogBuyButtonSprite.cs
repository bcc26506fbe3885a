/*
 * Buy and close buttons of a store dialog that tops up coins with real money for an item the
 * player cannot afford. setBuyByMoneyInfo stores the item's details. A buy click picks a coin
 * package and asks StoreItemListSprite to pay, and the outcome is passed to PayResult. On success
 * the coins are credited and the list controller is asked to buy the stored item.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Runtime.InteropServices;

public class DialogBuyButtonSprite : MonoBehaviour
{
    public GameObject dialogView;
    public StoreItemListSprite listController;

    string buyItemNameKey = string.Empty;
    string buyCoinsKey = string.Empty;
    string itemName = string.Empty;
    int roleStatus = -1;
    int coinsCount = 0;
    int buyCoinsCount = 0;

    bool isSendGAPay = false;

    void OnClick()
    {
        // Buttons whose names lack buy only hide the dialog, and buy buttons act only when
        // listController is set.
        if (this.gameObject.name.Contains("buy"))
        {
            if (listController != null)
            {
                buySomeItemByMoney();
            }
        }
        else
        {
            dialogView.SetActive(false);
        }
    }

    public void setBuyByMoneyInfo(string name, string itemBaseKey, int roleSts, int coins)
    {
        buyItemNameKey = itemBaseKey;
        itemName = name;
        roleStatus = roleSts;
        coinsCount = coins;
    }


    void buySomeItemByMoney()
    {
        // Purchases go ahead only on Android; elsewhere the click does nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            // With no item key set, the dialog closes and the list controller buys the default
            // 6000-coin package directly.
            if (buyItemNameKey == string.Empty)
            {
                if (listController != null)
                {
                    dialogView.SetActive(false);
                    listController.buyClicked(string.Empty, "Item_Coins_2000", -1, 6000, "2");
                }
            }
            else
            {
                int curCoinsCount = ObscuredPrefs.GetInt("TOTAL_COINS", 0);
                // The tiers match the coin dialog: an item of 20000 with 3000 held needs 17000,
                // which gives 25000 coins under Item_Coins_12000.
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
                if (listController != null)
                {
                    // Set only after BuyItemByMoney returns, so PayResult sends analytics only
                    // when it is called after that point.
                    isSendGAPay = false;
                    listController.BuyItemByMoney(buyCoinsKey);
                    isSendGAPay = true;
                }
            }
        }
    }

    public void PayResult(string result)
    {
        // A result containing 0 is checked first, so it counts as success even if it also contains
        // 1.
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
            if (listController != null)
            {
                // After the coins are credited, the original item purchase is replayed with the
                // stored name, key, role status and price.
                listController.buyClicked(itemName, buyItemNameKey, roleStatus, coinsCount, string.Empty);
            }
        }
        else if (result.Contains("1"))
        {
            // A result containing 1 is passed on to the list controller as 1.
            listController.PayResult("" + 1);
        }
        // The dialog is hidden for every result, including results that match neither case.
        dialogView.SetActive(false);
    }

    [DllImport(@"sfunityoffline", EntryPoint = "pay")]
    static extern void pay(System.IntPtr context, string id, string gameObject, string runtimeScriptMethod);

}
