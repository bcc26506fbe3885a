/*
 * Builds and runs an in-game store screen with four tabs: roles (0), abilities (1), coin packs (2)
 * and packages (3). Start creates every list entry from prefabs, files it into a per-tab list and
 * a name-keyed sprite map, then opens the tab chosen in GameManager. Tab switches and focus calls
 * toggle entry visibility, swap the large preview sprite and send analytics events. Roles and
 * abilities are bought with the coin balance kept in ObscuredPrefs. Coin packs and packages go
 * through a native Android pay call, whose string result comes back to PayResult, PayPackageResult
 * or BuyItemByMoneyResult, which grant the goods and save prefs.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Runtime.InteropServices;
using Umeng;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System;

public class StoreItemListSprite : MonoBehaviour
{

    /// <summary>
    /// Holds the UISprite used as the large preview image; Start points its atlas at the atlas
    /// field and changeItemShow swaps its spriteName.
    /// </summary>
    public GameObject storeShow;
    /// <summary>
    /// Container for the purchase dialogs; hidden in Start, shown when coins run short, and hidden
    /// again at the start of PayResult.
    /// </summary>
    public GameObject dialogView;
    public GameObject errorDialog;
    /// <summary>
    /// Made visible alongside dialogView when the coin balance is too low, with errorDialog hidden
    /// at the same time; PayResult hides it again on a failed payment.
    /// </summary>
    public GameObject buyDialog;

    public GameObject bestDistanceObj;
    public GameObject totalCoinsObj;

    /// <summary>
    /// Assigned to the preview sprite in Start, so every spriteName set in changeItemShow must
    /// exist in this atlas.
    /// </summary>
    public UIAtlas atlas;

    /// <summary>
    /// Cached from storeShow in Start; any method that changes the preview needs Start to have run
    /// first.
    /// </summary>
    private UISprite showSprite;
    /// <summary>
    /// Coin label refreshed after every spend or grant, always from the value just written to
    /// TOTAL_COINS.
    /// </summary>
    private UILabel totalCoinsLable;

    //当前显示的tab 下标
    private int showingTabIndex = 0;

    //商店全部的条目数据 保存引用
    private GameObject storeItemObj;
    /// <summary>
    /// Prefab for package entries, loaded from Resources on first use by initPackageData and reused
    /// for the rest.
    /// </summary>
    private GameObject storePackageObj;
    /// <summary>
    /// The four per-tab lists and the sprite map are static but recreated in each Start, so a new
    /// store instance drops the old references. List order is the creation order and drives the
    /// index math in setItemFocusByIndex and changeItemShow.
    /// </summary>
    private static ArrayList roleItems;
    private static ArrayList abilityItems;
    private static ArrayList coinItems;
    private static ArrayList packageItems;
    /// <summary>
    /// Maps an entry's GameObject name (e.g. "021_store_item") to its StoreItemSprite;
    /// Dictionary.Add throws on a duplicate name, so every index passed to initData and
    /// initPackageData must be unique.
    /// </summary>
    private static Dictionary<string, StoreItemSprite> storeItemSprites;
    /// 购买的金币数量
    private int buyCoinsCount;
    /// 购买的金币花费数量
    private int buyCoinsPrice;
    /// 购买的条目key
    private string buyPackageItemNameKey;

    /// <summary>
    /// Set false just before each native pay call and true right after it; the success handlers
    /// send the payment analytics only while it is true and then clear it, so a result that arrives
    /// during the pay call itself is not reported.
    /// </summary>
    private bool isSendGAPay = false;

    /// <summary>
    /// Native entry point in the sfunityoffline library; it takes the raw Android activity, the pay
    /// id from GameManager.GetPayKey, and a GameObject name plus a method name naming this object's
    /// result handler, which receives the result string.
    /// </summary>
    [DllImport("sfunityoffline", EntryPoint = "pay")]
    private static extern void pay(IntPtr context, string id, string gameObject, string runtimeScriptMethod);

    /// <summary>
    /// Order matters: the collections must exist before createItemByTabs fills them, and the coin
    /// label must be cached before any tab logic can spend coins.
    /// </summary>
    private void Start()
    {
        roleItems = new ArrayList();
        abilityItems = new ArrayList();
        coinItems = new ArrayList();
        packageItems = new ArrayList();
        storeItemSprites = new Dictionary<string, StoreItemSprite>();
        // Takes the preview UISprite from storeShow and gives it the configured atlas before any
        // entry is focused.
        showSprite = storeShow.GetComponent<UISprite>();
        showSprite.atlas = atlas;    
        createItemByTabs();
        // Best distance and coin total are read from ObscuredPrefs, defaulting to 0 when unset.
        bestDistanceObj.GetComponent<UILabel>().text = ObscuredPrefs.GetInt("BEST_DISTANCE", 0) + " CM";
        totalCoinsLable = totalCoinsObj.GetComponent<UILabel>();
        totalCoinsLable.text = string.Empty + ObscuredPrefs.GetInt("TOTAL_COINS", 0);

        // The dialog stays hidden until a purchase runs short of coins.
        dialogView.SetActive(false);

        // Tab indexes above 3 fall back to the roles tab; e.g. a stored 5 becomes 0.
        if (GameManager.defaultGoStoreTabIndex > 3) {
            GameManager.defaultGoStoreTabIndex = 0;
        }
        // The requested tab is opened once and the shared default is reset to 0, so the next store
        // visit starts on roles unless something sets it again.
        setTabContentByIndex(GameManager.defaultGoStoreTabIndex);
        GameManager.defaultGoStoreTabIndex = 0;
    }

    /// <summary>
    /// Creates one hidden list entry from the store_list_item prefab under this object, appends it
    /// to the given tab list and registers its StoreItemSprite by name. The caller then fills the
    /// returned entry with item data.
    /// </summary>
    private GameObject initData(int index, ArrayList array)
    {
        if (storeItemObj == null)
        {
            // The prefab is loaded lazily and cached in storeItemObj, so later calls skip
            // Resources.Load.
            storeItemObj = (GameObject)Resources.Load("store_list_item");
        }
        GameObject item = NGUITools.AddChild(this.gameObject, storeItemObj);
        // Names are "0" plus the index plus a suffix, e.g. 12 gives "012_store_item";
        // setItemFocusByName and buyClicked find entries by comparing against this name.
        item.name = "0"+index + "_store_item";
        // Entries start hidden; setTabContentByIndex decides which tab's list becomes visible.
        item.SetActive(false);
        array.Add(item);
        StoreItemSprite spirte = item.transform.GetComponent<StoreItemSprite>();
        storeItemSprites.Add(item.name, spirte);
        // Expects this object's grandparent to have a child named "View Camera" carrying a
        // UIDraggableCamera; without it FindChild returns null and this line throws.
        GameObject topPanel = this.gameObject.transform.parent.parent.gameObject;
        GameObject cam = topPanel.transform.FindChild("View Camera").gameObject;
        UIDraggableCamera draggableCamera = cam.GetComponent<UIDraggableCamera>();
        UIDragCamera item_drag = item.GetComponent<UIDragCamera>();
        // Linking the entry's UIDragCamera to the view camera makes drags that start on an entry
        // scroll the list.
        item_drag.draggableCamera = draggableCamera;
        return item;
    }

    /// <summary>
    /// Same as initData but instantiates the store_package_item prefab, cached in storePackageObj;
    /// package entries share the same name scheme and sprite map, so their indexes (31–39) must not
    /// clash with the others.
    /// </summary>
    private GameObject initPackageData(int index, ArrayList array) {
        if (storePackageObj == null) {
            storePackageObj = (GameObject)Resources.Load("store_package_item");
        }
        GameObject item = NGUITools.AddChild(this.gameObject, storePackageObj);
        item.name = "0" + index + "_store_item";
        item.SetActive(false);
        array.Add(item);
        StoreItemSprite spirte = item.transform.GetComponent<StoreItemSprite>();
        storeItemSprites.Add(item.name, spirte);
        GameObject topPanel = this.gameObject.transform.parent.parent.gameObject;
        GameObject cam = topPanel.transform.FindChild("View Camera").gameObject;
        UIDraggableCamera draggableCamera = cam.GetComponent<UIDraggableCamera>();
        UIDragCamera item_drag = item.GetComponent<UIDragCamera>();
        item_drag.draggableCamera = draggableCamera;
        return item;
    }
    /// <summary>
    /// 根据tab创建的不同组货物列表
    /// </summary>
    private void createItemByTabs()
    {
        // Roles get indexes 1–6, abilities 10–19, coin packs 21–24 and packages 31–39. The order
        // within each list must match the cases in changeItemShow; e.g. the chicken role is
        // roleItems[1], which maps to case 1.
        StoreItemSprite spirte = initData(1, roleItems).transform.GetComponent<StoreItemSprite>();
        spirte.createRoleItem("Item_Role_Native");
        spirte = initData(2, roleItems).transform.GetComponent<StoreItemSprite>();
        spirte.createRoleItem("Item_Role_Chicken");
        spirte = initData(3, roleItems).transform.GetComponent<StoreItemSprite>();
        spirte.createRoleItem("Item_Role_Rabbit");
        spirte = initData(4, roleItems).transform.GetComponent<StoreItemSprite>();
        spirte.createRoleItem("Item_Role_Samurai");
        spirte = initData(5, roleItems).transform.GetComponent<StoreItemSprite>();
        spirte.createRoleItem("Item_Role_Magician");
        spirte = initData(6, roleItems).transform.GetComponent<StoreItemSprite>();
        spirte.createRoleItem("Item_Role_Viking");
        spirte = initData(10, abilityItems).transform.GetComponent<StoreItemSprite>();
        spirte.createSpecialAbilityItem("Item_Usage_Revive");
        spirte = initData(11, abilityItems).transform.GetComponent<StoreItemSprite>();
        spirte.createSpecialAbilityItem("Item_Usage_Double_Coin");
        GameManager.CalculateLifeByTime(-1);
        spirte = initData(12, abilityItems).transform.GetComponent<StoreItemSprite>();
        spirte.createSpecialAbilityItem("Item_Usage_Battery");
        spirte = initData(13, abilityItems).transform.GetComponent<StoreItemSprite>();
        spirte.createSpecialAbilityItem("Item_Usage_Headstart");
        spirte = initData(14, abilityItems).transform.GetComponent<StoreItemSprite>();
        spirte.createSpecialAbilityItem("Item_Usage_Magnet");
        spirte = initData(15, abilityItems).transform.GetComponent<StoreItemSprite>();
        spirte.createSpecialAbilityItem("Item_Usage_Protect");
        spirte = initData(16, abilityItems).transform.GetComponent<StoreItemSprite>();
        spirte.createAbilityItem("Item_Upgrade_Rush_");
        spirte = initData(17, abilityItems).transform.GetComponent<StoreItemSprite>();
        spirte.createAbilityItem("Item_Upgrade_Magnet_");
        spirte = initData(18, abilityItems).transform.GetComponent<StoreItemSprite>();
        spirte.createAbilityItem("Item_Upgrade_Protect_");
        // The round-revive item is listed only while its stored count is 0; once the player owns
        // one, the next store load leaves it out, making the ability list one entry shorter.
        if (ObscuredPrefs.GetInt ("Item_Usage_ROUND_REVIVE_KEYTOFU_SPECIAL_ABILITY_COUNT_KEY", 0) == 0) {
            spirte = initData (19, abilityItems).transform.GetComponent<StoreItemSprite> ();
            spirte.createSpecialAbilityItem ("Item_Usage_ROUND_REVIVE_KEY");
        }
        // 金币列表
        spirte = initData(21, coinItems).transform.GetComponent<StoreItemSprite>();
        spirte.createCoinsItem("Item_Coins_2000");
        spirte = initData(22, coinItems).transform.GetComponent<StoreItemSprite>();
        spirte.createCoinsItem("Item_Coins_5500");
        spirte = initData(23, coinItems).transform.GetComponent<StoreItemSprite>();
        spirte.createCoinsItem("Item_Coins_12000");   

        // When GameManager.ISFORAIYOUXI is true, the 28000 coin pack is not created, so the coin
        // list holds three entries instead of four.
        if (!GameManager.ISFORAIYOUXI)
        {
            spirte = initData(24, coinItems).transform.GetComponent<StoreItemSprite>();
            spirte.createCoinsItem("Item_Coins_28000");
        }
        //礼包列表
        createAndInitPacageItem(spirte, 31, "Item_Package_Startup");
        createAndInitPacageItem(spirte, 32, "Item_Package_Startup_Deluxe");
        createAndInitPacageItem(spirte, 33, "Item_Package_Items");
        createAndInitPacageItem(spirte, 34, "Item_Package_Battery");
        createAndInitPacageItem(spirte, 36, "Item_Package_Role");
        createAndInitPacageItem(spirte, 38, "Item_Package_Valuable");
        // The Deluxe package and Resources.UnloadUnusedAssets run only when ISFORAIYOUXI is false.
        if (!GameManager.ISFORAIYOUXI)
        {
            createAndInitPacageItem(spirte, 39, "Item_Package_Deluxe");
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Adds a package entry unless its stored limit count is exactly 0. A missing pref reads as -1
    /// and still shows the package; PayPackageResult writes 0 after a one-time package is bought,
    /// which hides it from the next store load.
    /// </summary>
    private void createAndInitPacageItem(StoreItemSprite sprite, int index, string key) {
        int packageCount = ObscuredPrefs.GetInt(key + "TOFU_PACKAGE_LIMIT_COUNT", -1);
        if (packageCount != 0) {
            sprite = initPackageData(index, packageItems).transform.GetComponent<StoreItemSprite>();
            sprite.createPackageItem(key);
        }
    }

   /// <summary>
    /// 切换tab的时候背景处理与可视ui处理
    /// </summary>
    /// <param name="index"></param>
    public void setTabContentByIndex(int index)
    {
        Analytics.Event("Event_Store_Tab", index + string.Empty);
        // The new tab index is stored before focusing item 0, because setItemFocusByIndex and
        // changeItemShow branch on showingTabIndex.
        showingTabIndex = index;
        setItemFocusByIndex(0);
        // Case 1 shows abilities, 2 coin packs and 3 packages; every other value, including 0,
        // shows roles. Abilities, packages and roles open with their descriptions shown, while
        // coin entries are shown without one.
        switch (index)
        {
            case 1:
                setItemActiveOrNot(packageItems, false, false);
                setItemActiveOrNot(abilityItems, true, true);//道具选中的时候 展示详细信息
                setItemActiveOrNot(coinItems, false, false);
                setItemActiveOrNot(roleItems, false, false);
                break;
            case 2:
                setItemActiveOrNot(packageItems, false, false);
                setItemActiveOrNot(abilityItems, false, false);
                setItemActiveOrNot(coinItems, true, false);
                setItemActiveOrNot(roleItems, false, false);
                break;
            case 3:
                setItemActiveOrNot(abilityItems, false, false);
                setItemActiveOrNot(coinItems, false, false);
                setItemActiveOrNot(roleItems, false, false);
                setItemActiveOrNot(packageItems, true, true);//选中的时候就展示数据
                break;
            default:
                setItemActiveOrNot(packageItems, false, false);
                setItemActiveOrNot(abilityItems, false, false);
                setItemActiveOrNot(coinItems, false, false);
                setItemActiveOrNot(roleItems, true, true);//角色选中的时候 默认展示详细信息
                break;
        }
    }
    /// <summary>
    /// 列表item是否展示
    /// </summary>
    /// <param name="list">集合</param>
    /// <param name="isActive">活动</param>
    private void setItemActiveOrNot(ArrayList list, bool isActive, bool isActiveDes)
    {
        // Toggles every entry in the list; descriptions are changed only for entries being shown,
        // so hidden entries keep whatever description state they had.
        for (int i = 0; i < list.Count; i++)
        {
            GameObject item = (GameObject)list[i];
            item.SetActive(isActive);
            if (isActive)
            {
                // Looks up the sprite by GameObject name, so entries must have been registered in
                // storeItemSprites by initData or initPackageData.
                storeItemSprites[item.name].showDes(isActiveDes);
            }
        }
        // The UITable on this object is re-laid out after each list change, so with four calls per
        // tab switch it repositions four times.
        UITable table = this.gameObject.GetComponent<UITable>();
        table.Reposition();
    }
    /// <summary>
    /// 根据item名称 更改item动画
    /// </summary>
    /// <param name="name"></param>
    public void setItemFocusByName(string name)
    {
        // Coin packs have no focus state, so nothing changes on tab 2.
        if (showingTabIndex == 2)
        {
            return;
        }
   
        // changeItemShow uses one index space: roles first, then abilities. The offset turns an
        // ability's list position into that shared index; e.g. with 6 roles, abilityItems[3]
        // becomes 9.
        int itemOffset = 0;
        ArrayList itempArray = new ArrayList();
        // On tab 3, or on any index other than 0 and 1, the array stays empty and the loop below
        // does nothing.
        if (showingTabIndex == 0)
        {
            itempArray = roleItems;
        }
        else if (showingTabIndex == 1)
        {
            itemOffset = roleItems.Count;
            itempArray = abilityItems;
       }
        // The matching entry is disabled to mark it as focused and every other entry is
        // re-enabled, so at most one entry per list is in the focused state.
        for (int i = 0; i < itempArray.Count; i++)
        {
            GameObject item = (GameObject)itempArray[i];
            StoreItemSprite spirte = item.transform.GetComponent<StoreItemSprite>();
            if (item.name.Equals(name))
            {
                changeItemShow(itemOffset + i);
                spirte.setItemEnable(false);
            }
            else
            {
                spirte.setItemEnable(true);
            }
        }
    }
    /// <summary>
    /// 根据数组中的索引 更改item动画
    /// </summary>
    /// <param name="index"></param>
    public void setItemFocusByIndex(int index)
    {
        // Coin and package tabs have one shared preview image each, so only the sprite changes and
        // no entry is marked.
        if (showingTabIndex == 2 || showingTabIndex == 3)
        {
            changeItemShow(index);
            return;
        }
        // For tab indexes outside 0–3 the array stays empty and neither the preview nor any entry
        // changes.
        ArrayList itempArray = new ArrayList();
        if (showingTabIndex == 0)
        {
            itempArray = roleItems;
            changeItemShow(index);
        }
        else if (showingTabIndex == 1)
        {
            itempArray = abilityItems;
            // Ability positions are shifted past the role entries; with 6 roles, index 0 (Revive)
            // becomes preview case 6.
            changeItemShow(roleItems.Count + index);
        }

        // The entry at the requested position is disabled to show it as selected; all others are
        // enabled. An out-of-range index leaves every entry enabled.
        for (int i = 0; i < itempArray.Count; i++)
        {
            GameObject item = (GameObject)itempArray[i];
            StoreItemSprite spirte = item.transform.GetComponent<StoreItemSprite>();
            // Only the role and ability lists reach this loop; the coin and package tabs returned
            // above.
            if (i == (index))
            {
                spirte.setItemEnable(false);
            }
            else
            {
                spirte.setItemEnable(true);
            }
        }
    }
    /// <summary>
    /// 更改展示图片 且附带UM统计
    /// </summary>
    /// <param name="index"></param>
    private void changeItemShow(int index)
    {
        // Coin and package tabs use one fixed preview each and send no per-item event.
        if (showingTabIndex == 2)
        {
            showSprite.spriteName = "store_item_coin_show";
        }
        else if (showingTabIndex == 3) {
            showSprite.spriteName = "store_item_package_show";
        }
        else
        {
            // Cases 0–5 follow the six role entries and 6–14 the first nine ability entries in
            // creation order. Index 0 and any unmatched index, such as 15 for the round-revive
            // item, use the default role preview and event.
            switch (index)
            {
                case 1:
                    showSprite.spriteName = "store_item_chara_chicken_show";
                    Analytics.Event("Event_Store_Item", "Item_Role_Chicken");
                    break;
                case 2:
                    showSprite.spriteName = "store_item_chara_rabbit_show";
                    Analytics.Event("Event_Store_Item", "Item_Role_Rabbit");
                    break;
                case 3:
                    showSprite.spriteName = "store_item_chara_samurai_show";
                    Analytics.Event("Event_Store_Item", "Item_Role_Samurai");
                    break;
                case 4:
                    showSprite.spriteName = "store_item_chara_magician_show";
                    Analytics.Event("Event_Store_Item", "Item_Role_Magician");
                    break;
                case 5:
                    showSprite.spriteName = "store_item_chara_viking_show";
                    Analytics.Event("Event_Store_Item", "Item_Role_Viking");
                    break;
                // Cases 6 to 8 only log the event and leave the preview on whatever sprite was
                // last set.
                case 6:
                    Analytics.Event("Event_Store_Item", "Item_Usage_Revive");
                    break;
                case 7:
                    Analytics.Event("Event_Store_Item", "Item_Usage_Double_Coin");
                    break;
                case 8:
                    Analytics.Event("Event_Store_Item", "Item_Usage_Battery");
                    break;
                case 9:
                    showSprite.spriteName = "store_item_item_mustard_show";
                    Analytics.Event("Event_Store_Item", "Item_Usage_Headstart");
                    break;
                case 10:
                    showSprite.spriteName = "store_item_item_magnet_show";
                    Analytics.Event("Event_Store_Item", "Item_Usage_Magnet");
                    break;
                case 11:
                    showSprite.spriteName = "store_item_item_lid_show";
                    Analytics.Event("Event_Store_Item", "Item_Usage_Protect");
                    break;
                case 12:
                    showSprite.spriteName = "store_item_item_mustard_show";
                    Analytics.Event("Event_Store_Item", "Item_Upgrade_Rush_1");
                    break;
                case 13:
                    showSprite.spriteName = "store_item_item_magnet_show";
                    Analytics.Event("Event_Store_Item", "Item_Upgrade_Magnet_1");
                    break;
                case 14:
                    showSprite.spriteName = "store_item_item_lid_show";
                    Analytics.Event("Event_Store_Item", "Item_Upgrade_Protect_1");
                    break;
                // The default also serves index 0, the first role entry.
                default:
                    showSprite.spriteName = "store_item_chara_default_show";
                    Analytics.Event("Event_Store_Item", "Item_Role_Native");
                    break;
            }
        }
    }

    /// <summary>
    /// 普通角色购买事件
    /// </summary>
    /// <param name="name">Item_Role_Native</param>
    /// <param name="itemBaseKey">钥匙购买特殊技能 KEY_BUY_SPECIAL_ABILITY </param>
    /// <param name="roleStatus">购买没 或者 已有</param>
    /// <param name="price">价钱</param>
    public void buyClicked(string name, string itemBaseKey, int roleStatus, int coinsCount, string price)
    {
        // Upgrade items are logged with their current level appended; e.g. a Rush upgrade at
        // stored level 2 logs "Item_Upgrade_Rush_2", and a missing level defaults to 1.
        if (itemBaseKey.Contains("Item_Upgrade_"))
        {
            Analytics.Event("Event_Store_Purchase", itemBaseKey + ObscuredPrefs.GetInt(itemBaseKey + "_LEVEL_KEY", 1));
        }
        else
        {
            Analytics.Event("Event_Store_Purchase", itemBaseKey);
        }

        // Coin packs are paid with money, not coins. The count and price are stored for PayResult,
        // which credits them only on success.
        if (showingTabIndex == 2 || itemBaseKey.Contains("Item_Coins_"))
        {
            buyCoinsCount = coinsCount;
            // int.Parse throws FormatException if the price text is not a plain integer, so
            // coin-pack prices must be passed as whole numbers.
            buyCoinsPrice = int.Parse(price);
            // Only Android starts a payment; on other platforms the count and price are stored and
            // the method returns without a purchase.
            if (Application.platform == RuntimePlatform.Android)
            {
                buyPackageItemNameKey = itemBaseKey;
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                { 
                    using (AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        isSendGAPay = false;
                        // The pay id comes from GameManager.GetPayKey, and PayResult on the
                        // "item_list" object is named as the handler for the result string.
                        pay(_activity.GetRawObject(), GameManager.GetPayKey(itemBaseKey), "item_list", "PayResult");
                        isSendGAPay = true;
                    }
                }
            } 
            // Coin purchases never fall through to the coin-spending logic below.
            return;
        }

        // On the roles tab, roleStatus 0 means buy with coins and 1 means equip an owned role; any
        // other value skips both and only refocuses the entry.
        if (showingTabIndex == 0)
        {
            if (roleStatus == 0)
            {
                // 预购买
                int totalCoinsCounts = ObscuredPrefs.GetInt("TOTAL_COINS", 0);
                // A balance equal to the price is enough and leaves 0 coins.
                if (totalCoinsCounts < coinsCount)
                {
                    dialogView.SetActive(true);
                    buyDialog.SetActive(true);
                    errorDialog.SetActive(false);
                    // Suggests the smallest coin pack whose listed count covers the shortfall. For
                    // example, price 10000 with 3000 owned gives a shortfall of 7000, which is
                    // over 6000 but at most 15000, so 15000 coins via Item_Coins_5500 are offered.
                    int suggestBuyCounts = 6;
                    int remainCounts = coinsCount - totalCoinsCounts;
                    string suggestBuyKey = "Item_Coins_2000";
                    // Above 25000, builds without the 28000 pack (ISFORAIYOUXI) still offer the
                    // 12000 pack; others offer 45000 via Item_Coins_28000.
                    if (remainCounts <= 6000) {
                        suggestBuyCounts = 6000;
                        suggestBuyKey = "Item_Coins_2000";
                    } else if (remainCounts <= 15000) {
                        suggestBuyCounts = 15000;
                        suggestBuyKey = "Item_Coins_5500";
                    } else if (remainCounts <= 25000) {
                        suggestBuyCounts = 25000;
                        suggestBuyKey = "Item_Coins_12000";
                    }else if (GameManager.ISFORAIYOUXI) {
                        suggestBuyCounts = 25000;
                        suggestBuyKey = "Item_Coins_12000";
                    } else {    
                        suggestBuyCounts = 45000;
                        suggestBuyKey = "Item_Coins_28000";
                    }

                    // The money price comes from the pref suggestBuyKey + "COINS_PRICE",
                    // defaulting to "6"; int.Parse throws if the stored text is not an integer.
                    int suggestPrice = int.Parse(ObscuredPrefs.GetString(suggestBuyKey + "COINS_PRICE", "6"));
                    dialogView.GetComponentInChildren<StoreDilaogMessageControl>().UpdateDialogMessage(1, "没有足够的金币,需要花费¥" + suggestPrice + ".00元购买"+ suggestBuyCounts + "金币, 点击购买按钮使用现金够买");
                    
                    DialogBuyButtonSprite dialogBuySprite = dialogView.GetComponentInChildren<DialogBuyButtonSprite>();
                    // Hands the role's details to the dialog's buy button so the purchase can
                    // continue there; the return below skips the deduction and the list refresh.
                    dialogBuySprite.setBuyByMoneyInfo(name, itemBaseKey, roleStatus, coinsCount);
                    Analytics.Event("Event_Store_Purchase_Failed", itemBaseKey);
                    return;
                }
                else
                {
                    // Coins are deducted and saved before the label and analytics are updated.
                    ObscuredPrefs.SetInt("TOTAL_COINS", totalCoinsCounts - coinsCount);
                    ObscuredPrefs.Save();
                    totalCoinsLable.text = string.Empty + (totalCoinsCounts - coinsCount);
                    GA.Buy(itemBaseKey, 1, coinsCount);
                    Analytics.Event("Event_Store_Purchase_Successed", itemBaseKey);
                }
            }
            else if (roleStatus == 1)
            {
                Analytics.Event("Event_Store_Role_Equiped", itemBaseKey);
            }

            // Focuses the bought or equipped role and resets its status. When equipping
            // (roleStatus 1), every other role's status is cleared.
            for (int i = 0; i < roleItems.Count; i++)
            {
                GameObject item = (GameObject)roleItems[i];
                StoreItemSprite spirte = item.transform.GetComponent<StoreItemSprite>();
                if (item.name.Equals(name))
                {
                    setItemFocusByIndex(i);
                    spirte.resetItemStauts();
                }
                else if (roleStatus == 1)
                {
                    spirte.clearItemStauts();
                }
            }
        }
        else if (showingTabIndex == 1)
        {
            // statisticsKey carries the level suffix for upgrades, so purchase success and failure
            // events can tell levels apart, while GA.Buy below still gets the base key.
            String statisticsKey = itemBaseKey;
            if (itemBaseKey.Contains("Item_Upgrade_"))
            {
                statisticsKey = itemBaseKey + ObscuredPrefs.GetInt(itemBaseKey + "_LEVEL_KEY", 1);
            }
            int totalCoinsCounts = ObscuredPrefs.GetInt("TOTAL_COINS", 0);
            // Same shortfall dialog and pack-suggestion rule as the roles tab, followed by an
            // early return with no deduction.
            if (totalCoinsCounts < coinsCount)
            {
                dialogView.SetActive(true);
                buyDialog.SetActive(true);
                errorDialog.SetActive(false);
                int suggestBuyCounts = 6;
                int remainCounts = coinsCount - totalCoinsCounts;
                string suggestBuyKey = "Item_Coins_2000";
                if (remainCounts <= 6000) {
                    suggestBuyCounts = 6000;
                    suggestBuyKey = "Item_Coins_2000";
                } else if (remainCounts <= 15000) {
                    suggestBuyCounts = 15000;
                    suggestBuyKey = "Item_Coins_5500";
                } else if (remainCounts <= 25000) {
                    suggestBuyCounts = 25000;
                    suggestBuyKey = "Item_Coins_12000";
                }else if (GameManager.ISFORAIYOUXI) {
                    suggestBuyCounts = 25000;
                    suggestBuyKey = "Item_Coins_12000";
                } else {    
                    suggestBuyCounts = 45000;
                    suggestBuyKey = "Item_Coins_28000";
                }
                int suggestPrice = int.Parse(ObscuredPrefs.GetString(suggestBuyKey + "COINS_PRICE", "6"));
                dialogView.GetComponentInChildren<StoreDilaogMessageControl>().UpdateDialogMessage(1, "没有足够的金币,需要花费¥" + suggestPrice + ".00元购买"+ suggestBuyCounts + "金币, 点击购买按钮使用现金够买");
                
                DialogBuyButtonSprite dialogBuySprite = dialogView.GetComponentInChildren<DialogBuyButtonSprite>();
                dialogBuySprite.setBuyByMoneyInfo(name, itemBaseKey, roleStatus, coinsCount);
                Analytics.Event("Event_Store_Purchase_Failed", statisticsKey);
                return;
            }
            else
            {
                // Coins are deducted and saved, then the label and analytics are updated.
                ObscuredPrefs.SetInt("TOTAL_COINS", totalCoinsCounts - coinsCount);
                ObscuredPrefs.Save();
                totalCoinsLable.text = string.Empty + (totalCoinsCounts - coinsCount);
                GA.Buy(itemBaseKey, 1, coinsCount);
                Analytics.Event("Event_Store_Purchase_Successed", statisticsKey);
            }

            // Only the bought entry is refocused and reset; other ability entries keep their
            // status.
            for (int i = 0; i < abilityItems.Count; i++)
            {
                GameObject item = (GameObject)abilityItems[i];
                StoreItemSprite spirte = item.transform.GetComponent<StoreItemSprite>();
                if (item.name.Equals(name))
                {
                    setItemFocusByIndex(i);
                    spirte.resetItemStauts();
                }
            }
        }
        else if (showingTabIndex == 3) {
            // Stores the package key so PayPackageResult knows which package to grant when the
            // result arrives.
            buyPackageItemNameKey = itemBaseKey;
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    isSendGAPay = false;
                    // Same native call as the coin branch, but the result is sent to
                    // PayPackageResult.
                    pay(_activity.GetRawObject(), GameManager.GetPayKey(itemBaseKey), "item_list", "PayPackageResult");
                    isSendGAPay = true;
                }
            }
        }
    }

    /// <summary>
    /// Starts a money payment for the given key with BuyItemByMoneyResult as handler;
    /// buyPackageItemNameKey is overwritten, so it always reflects the most recent payment started.
    /// </summary>
    public void BuyItemByMoney(string buyCoinsKey) {
        buyPackageItemNameKey = buyCoinsKey;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                isSendGAPay = false;
                pay(_activity.GetRawObject(), GameManager.GetPayKey(buyCoinsKey), "item_list", "BuyItemByMoneyResult");
                isSendGAPay = true;
            }
        }
    }

    /// <summary>
    /// 联网购买结果
    /// </summary>
    /// <param name="result"></param>
    private void BuyItemByMoneyResult(string result) {
        // Forwards the payment result to the buy button inside the dialog, which handles it from
        // there.
        DialogBuyButtonSprite buySprite = dialogView.GetComponentInChildren<DialogBuyButtonSprite>();
        // Unity's bool conversion is false when the component is missing, so the result is dropped
        // if the dialog has no buy button.
        if (buySprite) {
            buySprite.PayResult(result);
        }
    }

    /// <summary>
    /// 联网购买礼包的结果
    /// </summary>
    /// <param name="result"></param>
    private void PayPackageResult(string result)
    {
        // "0" is tested first, so any result string containing "0" counts as success even if it
        // also contains "1".
        if (result.Contains("0"))
        {
            int coins, addCount;
            int sendGACount = 0;
            // The money value for analytics comes from the package's "COINS_PRICE" pref, parsed as
            // a float and defaulting to "0".
            float sendGAMoney = float.Parse(ObscuredPrefs.GetString(buyPackageItemNameKey + "COINS_PRICE", "0"));
            StoreItemSprite curItemScript = null;
            // Each package adds fixed amounts to the stored counts, e.g. Startup adds 200 coins
            // and one each of magnet, protect and revive. An unknown key grants nothing but still
            // saves and refreshes below.
            switch (buyPackageItemNameKey)
            {
                case "Item_Package_Startup":
                    sendGACount = 2500;
                    // 代币数量
                    coins = ObscuredPrefs.GetInt("TOTAL_COINS", 0);
                    ObscuredPrefs.SetInt("TOTAL_COINS", coins + 200);
                    // 磁铁吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 1);
                    // 护罩吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_ProtectTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_ProtectTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 1);
                    // 重来卡
                    addCount = ObscuredPrefs.GetInt("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 1);
                    // Writing 0 to the limit pref stops createAndInitPacageItem from listing this
                    // package on later store loads.
                    ObscuredPrefs.SetInt("Item_Package_StartupTOFU_PACKAGE_LIMIT_COUNT", 0);
                    // Disables the first package entry in the list; this is the Startup entry
                    // whenever it was created, since it is added first.
                    GameObject firstPackage = (GameObject)packageItems[0];
                    firstPackage.GetComponent<StoreItemSprite>().DisableItem();
                    break;
                case "Item_Package_Startup_Deluxe":
                    sendGACount = 6500;
                    // 代币数量
                    coins = ObscuredPrefs.GetInt("TOTAL_COINS", 0);
                    ObscuredPrefs.SetInt("TOTAL_COINS", coins + 2000);
                    // 磁铁吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 3);
                    // 护罩吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_ProtectTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_ProtectTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 3);
                    // 重来卡
                    addCount = ObscuredPrefs.GetInt("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 3);
                    ObscuredPrefs.SetInt("Item_Package_Startup_DeluxeTOFU_PACKAGE_LIMIT_COUNT", 0);
                    // Deluxe and Role packages are found by base key; when the entry was not
                    // created, the search returns null and nothing is disabled.
                    curItemScript = GetItemSpriteByKey("Item_Package_Startup_Deluxe");
                    if (null != curItemScript) {
                        curItemScript.DisableItem();
                    }
                    break;
                case "Item_Package_Items":
                    sendGACount = 5000;
                    // 磁铁吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 2);
                    // 护罩吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_ProtectTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_ProtectTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 2);
                    // 重来卡
                    addCount = ObscuredPrefs.GetInt("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 2);
                    // 双倍奖励吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 2);
                    // 芥末+1
                    addCount = ObscuredPrefs.GetInt("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 2);
                    break;
                case "Item_Package_Battery":
                    sendGACount = 7000;
                    // 代币数量
                    coins = ObscuredPrefs.GetInt("TOTAL_COINS", 0);
                    ObscuredPrefs.SetInt("TOTAL_COINS", coins + 1000);
                    // 超级电池吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    // The battery count is raised only when the stored value is 0 or more; a
                    // negative stored count is left as it is.
                    if (addCount >= 0) {
                        ObscuredPrefs.SetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 10);
                    }
                    // 双倍奖励吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 1);
                    // 芥末+1
                    addCount = ObscuredPrefs.GetInt("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 1);
                    break;
                case "Item_Package_Role":
                    sendGACount = 14000;
                    // 代币数量
                    coins = ObscuredPrefs.GetInt("TOTAL_COINS", 0);
                    ObscuredPrefs.SetInt("TOTAL_COINS", coins + 888);
                    // 超级电池吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    if (addCount >= 0) {
                        ObscuredPrefs.SetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 10);
                    }
                    // 母鸡
                    if (ObscuredPrefs.GetInt("Item_Role_ChickenTOFU_STATUS_KEY", 0) == 0) {
                        ObscuredPrefs.SetInt("Item_Role_ChickenTOFU_STATUS_KEY", 1);
                    }
                    // 兔子
                    if (ObscuredPrefs.GetInt("Item_Role_RabbitTOFU_STATUS_KEY", 0) == 0) {
                        ObscuredPrefs.SetInt("Item_Role_RabbitTOFU_STATUS_KEY", 1);
                    }
                    // The Role package is one-time like the Startup ones; Items, Battery, Valuable
                    // and Deluxe leave their limit prefs untouched and stay listed.
                    ObscuredPrefs.SetInt("Item_Package_RoleTOFU_PACKAGE_LIMIT_COUNT", 0);
                    curItemScript = GetItemSpriteByKey("Item_Package_Role");
                    if (null != curItemScript) {
                        curItemScript.DisableItem();
                    }
                    break;
                case "Item_Package_Valuable":
                    sendGACount = 23500;
                    // 代币数量
                    coins = ObscuredPrefs.GetInt("TOTAL_COINS", 0);
                    ObscuredPrefs.SetInt("TOTAL_COINS", coins + 6000);
                    // 超级电池吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    if (addCount >= 0) {
                        ObscuredPrefs.SetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 20);
                    }
                    // 重来吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 5);
                    // 双倍奖励吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 5);
                    // 芥末+1
                    addCount = ObscuredPrefs.GetInt("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 5);
                    // 武士
                    if (ObscuredPrefs.GetInt("Item_Role_SamuraiTOFU_STATUS_KEY", 0) == 0) {
                        ObscuredPrefs.SetInt("Item_Role_SamuraiTOFU_STATUS_KEY", 1);
                    }
                    break;
                case "Item_Package_Deluxe":
                    sendGACount = 45000;
                    // 代币数量
                    coins = ObscuredPrefs.GetInt("TOTAL_COINS", 0);
                    ObscuredPrefs.SetInt("TOTAL_COINS", coins + 15000);
                    // 超级电池吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_BatteryTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 50);
                    // 重来吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_ReviveTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 10);
                    // 双倍奖励吐司
                    addCount = ObscuredPrefs.GetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 10);
                    // 芥末+1
                    addCount = ObscuredPrefs.GetInt("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                    ObscuredPrefs.SetInt("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", addCount + 10);
                    // 魔术师
                    if (ObscuredPrefs.GetInt("Item_Role_MagicianTOFU_STATUS_KEY", 0) == 0) {
                        ObscuredPrefs.SetInt("Item_Role_MagicianTOFU_STATUS_KEY", 1);
                    }
                    break;
                default:
                    break;
            }
            // All granted values are saved in one Save call; the label is then refreshed from the
            // stored total rather than a running sum.
            ObscuredPrefs.Save();
            totalCoinsLable.text = string.Empty + ObscuredPrefs.GetInt("TOTAL_COINS", 0);
            // Both ability and role entries refresh their status, since packages can add ability
            // counts and unlock roles.
            UpdateItemStatus(abilityItems, 1);
            UpdateItemStatus(roleItems, 0);
            // The SIM carrier string stored under DEVICES_SIM selects the GA.PaySource; any other
            // value, including the empty default, reports Source10.
            if (isSendGAPay) {
                Analytics.Event("Event_Store_Purchase_Successed", buyPackageItemNameKey);
                switch (ObscuredPrefs.GetString("DEVICES_SIM", string.Empty)) {
                    case "yidong":
                        GA.Pay(sendGAMoney, GA.PaySource.移动, sendGACount);
                        break;
                    case "liantong":
                        GA.Pay(sendGAMoney, GA.PaySource.联通, sendGACount);
                        break;
                    case "dianxin":
                        GA.Pay(sendGAMoney, GA.PaySource.电信, sendGACount);
                        break;
                    default:
                        GA.Pay(sendGAMoney, GA.PaySource.Source10, sendGACount);
                        break;
                }
                // Cleared after one report, so a repeated result for the same payment is not
                // counted twice.
                isSendGAPay = false;
            }
        } else if (result.Contains("1")) {
            Dictionary<string, string> map = new Dictionary<string, string>();
            map.Add("ITEMID", buyPackageItemNameKey);
            map.Add("FAILEDID", result);
            Analytics.Event("Event_Store_Purchase_Failed", map);
        }
    }

    /// <summary>
    /// 根据key活的itemsprite
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    private StoreItemSprite GetItemSpriteByKey(string key) {
        // Linear search of the package list by base key; returns the first match.
        for (int i = 0; i < packageItems.Count; i++) {
            GameObject item = (GameObject)packageItems[i];
            StoreItemSprite spirte = item.transform.GetComponent<StoreItemSprite>();
            if (key == spirte.getBaseKey()) {
                return spirte;
            }
        }
        // Null means no package entry with that key was created, e.g. because its limit count was
        // already 0.
        return null;
    }

    /// <summary>
    /// 更新道具和角色状态
    /// </summary>
    /// <param name="list"></param>
    /// <param name="tabIndex"></param>
    private void UpdateItemStatus(ArrayList list, int tabIndex) {
        // Each entry re-reads its own status for the given tab index: 1 for abilities, 0 for
        // roles.
        for (int i = 0; i < list.Count; i++) {
            GameObject item = (GameObject)list[i];
            StoreItemSprite spirte = item.transform.GetComponent<StoreItemSprite>();
            spirte.UpdateItemStatus(tabIndex);
        }
    }

    /// <summary>
    /// Handles the result of a coin-pack payment started in buyClicked, using the count and price
    /// stored there.
    /// </summary>
    public void PayResult(string result)
    {
        // The dialog is hidden whatever the result is.
        dialogView.SetActive(false);
        // Like PayPackageResult, a result containing "0" counts as success, and this check runs
        // before the one for "1".
        if (result.Contains("0"))
        {
            // Adds the stored pack count to the saved balance, e.g. 1500 owned plus a 5500 pack
            // gives 7000, then shows and saves that total.
            int totalCoinsCounts = ObscuredPrefs.GetInt("TOTAL_COINS", 0) + buyCoinsCount;
            totalCoinsLable.text = string.Empty + totalCoinsCounts;
            ObscuredPrefs.SetInt("TOTAL_COINS", totalCoinsCounts);
            ObscuredPrefs.Save();
            if (isSendGAPay) {
                Analytics.Event("Event_Store_Purchase_Successed", buyPackageItemNameKey);
                switch (ObscuredPrefs.GetString("DEVICES_SIM", string.Empty)) {
                    case "yidong":
                        GA.Pay(buyCoinsPrice, GA.PaySource.移动, buyCoinsCount);
                        break;
                    case "liantong":
                        GA.Pay(buyCoinsPrice, GA.PaySource.联通, buyCoinsCount);
                        break;
                    case "dianxin":
                        GA.Pay(buyCoinsPrice, GA.PaySource.电信, buyCoinsCount);
                        break;
                    default:
                        GA.Pay(buyCoinsPrice, GA.PaySource.Source10, buyCoinsCount);
                        break;
                }
                isSendGAPay = false;
            }
            // Both values are reset to -1 after a successful credit.
            buyCoinsCount = -1;
            buyCoinsPrice = -1;
        }
        else if (result.Contains("1")) {
            // A failure also hides the buy dialog and logs the key and raw result; strings with
            // neither "0" nor "1" only hide dialogView.
            buyDialog.SetActive(false);
            Dictionary<string, string> map = new Dictionary<string, string>();
            map.Add("ITEMID", buyPackageItemNameKey);
            map.Add("FAILEDID", result);
            Analytics.Event("Event_Store_Purchase_Failed", map);
        }
    }
    /// <summary>
    /// Returns the current tab index: 0 roles, 1 abilities, 2 coin packs, 3 packages.
    /// </summary>
    public int getShowTabIndex()
    {
        return showingTabIndex;
    }
}
