/*
 * Fills one store entry widget from values stored in ObscuredPrefs, each read under the item's
 * base key plus a fixed suffix, and keeps its buttons and labels in step after purchases. Each
 * create method sets the widget up for one kind of item (role, ability, special ability, package,
 * coins). Each first stores the base key and then calls initData, which caches the parent list and
 * the buy button sprite. itemClicked and itemBuyClicked pass the item's name, key, status and
 * price to the parent list. resetItemStauts and clearItemStauts advance or roll back the stored
 * state and redraw, using the roleStatus, abilityLevelNumber and coinsCount cached at setup.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StoreItemSprite : MonoBehaviour
{


	/// <summary>
	/// Taken from the parent object in initData; every click handler and tab check goes through it,
	/// so a create method must have run before any click arrives.
	/// </summary>
	private StoreItemListSprite listSprite;


	public GameObject description;


	public GameObject nameLable;


	public GameObject equip;


	public UIAtlas atlas;


	public UISprite icon;


	public UISprite iconBG;


	public GameObject coin_price;


	public GameObject price;


	public UILabel coin_priceLable;


	public UILabel priceLable;


	public GameObject buyButton;


	public GameObject buyButtonLable;


	private UISprite buyButtonSprite;


	public GameObject abilityLevel;


	public UISprite ablityLevelIcon;


	public UILabel ablityLevelLable;


	public GameObject sepcialItemCount;


	public UILabel sepcialItemCountLable;


	public  GameObject packageItemBG;


	/// <summary>
	/// Every UIButton on this GameObject; createCoinsItem and setItemEnable index [0] and [1], so
	/// the prefab is expected to carry at least two.
	/// </summary>
	private UIButton[] itemButtons;


	/// <summary>
	/// Role state read from "TOFU_STATUS_KEY": 1 shows the "zhuangbei" button sprite, 2 marks the
	/// role as equipped and hides the buy button, and any other value shows the "goumai" sprite.
	/// </summary>
	private int roleStatus = 0;


	/// <summary>
	/// Ability level, read with a default of 1; level 5 is shown as "Max" and has no upgrade
	/// button.
	/// </summary>
	private int abilityLevelNumber = 0;


	private string itemBaseKey;


	/// <summary>
	/// Price handed to buyClicked; for coin items it holds the number of coins on offer instead.
	/// </summary>
	private int coinsCount = 0;

	/// <summary>
	/// Set only by createSpecialAbilityItem; UpdateItemStatus refreshes the count on tab 1 only
	/// when it is true.
	/// </summary>
	private bool isSpecialItem=false;


	/// <summary>
	/// Caches the components the other methods rely on. It must run before any use of listSprite or
	/// buyButtonSprite, and it needs this object to have a parent that carries a
	/// StoreItemListSprite.
	/// </summary>
	private void initData ()
	{
		itemButtons = gameObject.GetComponents<UIButton> ();
        listSprite = gameObject.transform.parent.GetComponent<StoreItemListSprite>();

		buyButtonSprite = buyButtonLable.GetComponent<UISprite> ();

		gameObject.transform.localScale = new Vector3 (1.2f, 1.2f, 1);
	}

	public string getBaseKey ()
	{
		return itemBaseKey;
	}

	/// <summary>
	/// Sets up a role entry. The stored status picks the buy or equip button state, and the stored
	/// price goes into priceLable.
	/// </summary>
	public void  createRoleItem (string itemKey)
	{
		itemBaseKey = itemKey;
		initData ();
		description.SetActive (true);
		UISprite desSprite = description.GetComponent<UISprite> ();
        desSprite.spriteName = ObscuredPrefs.GetString(itemKey + "TOFU_DES_KEY", string.Empty);
		desSprite.MakePixelPerfect ();
		desSprite.transform.localScale = new Vector3 (1.3f, 1.3f, 1);
		UISprite nameSprite = nameLable.GetComponent<UISprite> ();
        nameSprite.spriteName = ObscuredPrefs.GetString(itemKey + "TOFU_NAME_KEY", "Null");
		nameSprite.MakePixelPerfect ();
        roleStatus = ObscuredPrefs.GetInt(itemKey + "TOFU_STATUS_KEY", 0);
		switch (roleStatus) {
		case 1:
			equip.SetActive (false);		
			buyButton.SetActive (true);
			buyButtonSprite.spriteName = "zhuangbei";
			break;
		case 2:
			equip.SetActive (true);
			buyButton.SetActive (false);
			break;
		default:
			equip.SetActive (false);
			buyButton.SetActive (true);
			buyButtonSprite.spriteName = "goumai";		
			break;
		}
		icon.atlas = atlas;
        icon.spriteName = ObscuredPrefs.GetString(itemKey + "TOFU_ICON_KEY", string.Empty);
		icon.MakePixelPerfect ();
		coinsCount = ObscuredPrefs.GetInt (itemKey + "TOFU_PRICE_KEY", 0);
		priceLable.text = string.Empty + coinsCount;
		iconBG.atlas = atlas;
		iconBG.spriteName = "store_default_item_icon_bg";
		iconBG.MakePixelPerfect ();
		// Hides the coin price, level and count widgets, which role entries do not use.
		coin_price.SetActive (false);
		abilityLevel.SetActive (false);
		sepcialItemCount.SetActive (false);
		ablityLevelLable.gameObject.SetActive (false);
	}

	/// <summary>
	/// Sets up an ability entry. The level must be read, and the level icon's atlas set, before
	/// setAbilityLevelAndPrice runs, because that method names the icon and picks the price from
	/// the level.
	/// </summary>
	public void  createAbilityItem (string itemKey)
	{
		itemBaseKey = itemKey;
		initData ();
		equip.SetActive (false);
		coin_price.SetActive (false);
		sepcialItemCount.SetActive (false);
		UISprite nameSprite = nameLable.GetComponent<UISprite> ();
        nameSprite.spriteName = ObscuredPrefs.GetString(itemKey, "Null");
		nameSprite.MakePixelPerfect ();
        abilityLevelNumber = ObscuredPrefs.GetInt(itemKey + "_LEVEL_KEY", 1);
		ablityLevelIcon.atlas = atlas;
		setAbilityLevelAndPrice ();		
		icon.atlas = atlas;
        icon.spriteName = ObscuredPrefs.GetString(itemKey + "_ICON_KEY", string.Empty);
		icon.MakePixelPerfect ();
		iconBG.atlas = atlas;
		iconBG.spriteName = "store_default_item_icon_bg";
		iconBG.MakePixelPerfect ();
		abilityLevel.SetActive (true);
		ablityLevelIcon.MakePixelPerfect ();
		ablityLevelLable.gameObject.SetActive (true);
		// Only the top level, 5, reads "Max"; level 3, for example, reads "LV3".
		if (abilityLevelNumber == 5)
        {
			ablityLevelLable.text = "Max";
		} else {
			ablityLevelLable.text = "LV" + abilityLevelNumber;
		}	

		description.SetActive (true);
		UISprite desSprite = description.GetComponent<UISprite> ();
        desSprite.spriteName = ObscuredPrefs.GetString(itemKey + "TOFU_DES_KEY", string.Empty);
		desSprite.MakePixelPerfect ();
		desSprite.transform.localScale = new Vector3 (1.3f, 1.3f, 1);
	}


	/// <summary>
	/// Sets up a consumable entry. Its price comes from "02_PRICE_KEY", and it shows either a
	/// stored count or the revive item's one-time state.
	/// </summary>
	public void  createSpecialAbilityItem (string itemKey)
	{
		isSpecialItem = true;
		itemBaseKey = itemKey;
		initData ();
		equip.SetActive (false);
		coin_price.SetActive (false);
		UISprite nameSprite = nameLable.GetComponent<UISprite> ();
        nameSprite.spriteName = ObscuredPrefs.GetString(itemKey, "Null");
		nameSprite.MakePixelPerfect ();
		icon.atlas = atlas;
        icon.spriteName = ObscuredPrefs.GetString(itemKey + "_ICON_KEY", string.Empty);
		icon.MakePixelPerfect ();
        coinsCount = ObscuredPrefs.GetInt(itemKey + "02_PRICE_KEY", 0);
		priceLable.text = string.Empty + coinsCount;
		iconBG.atlas = atlas;
		iconBG.spriteName = "store_default_item_icon_bg";
		iconBG.MakePixelPerfect ();
		abilityLevel.SetActive (false);
		ablityLevelLable.gameObject.SetActive (false);
		equip.SetActive (false);
		buyButton.SetActive (true);
		buyButtonSprite.spriteName = "goumai";
		//是否是继续游戏的道具
		if (itemKey == "Item_Usage_ROUND_REVIVE_KEY") {
            if (ObscuredPrefs.GetInt("Item_Usage_ROUND_REVIVE_KEYTOFU_SPECIAL_ABILITY_COUNT_KEY", 0) > 0) {
				buyButton.SetActive (false);
			}
		}else{
			sepcialItemCount.SetActive(true);
            int count = ObscuredPrefs.GetInt(itemKey + "TOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
			// A stored count of -1 hides the buy button, blanks the label and swaps the count
			// background sprite; any other count is shown as a number.
			if (count == -1) {
				sepcialItemCountLable.text = string.Empty;
				buyButton.SetActive (false);
				sepcialItemCount.GetComponent<UISprite>().spriteName = "wuxiange";
			} else {
				sepcialItemCountLable.text = string.Empty + count;
			}
		}

		description.SetActive (true);
		UISprite desSprite = description.GetComponent<UISprite> ();
        desSprite.spriteName = ObscuredPrefs.GetString(itemKey + "TOFU_DES_KEY", string.Empty);
		desSprite.MakePixelPerfect ();
		desSprite.transform.localScale = new Vector3 (1.3f, 1.3f, 1);

	}

	/// <summary>
	/// Sets up a package entry. The background sprite is named only when packageItemBG is assigned,
	/// and the entry is disabled when its stored limit count is 0.
	/// </summary>
	public void  createPackageItem (string itemKey)
	{
		itemBaseKey = itemKey;
		initData ();
		
		buyButton.SetActive (true);
		buyButtonSprite.spriteName = "goumai";
			
		if (packageItemBG != null) {
			UISprite sprite=packageItemBG.GetComponent<UISprite>();
            sprite.spriteName=ObscuredPrefs.GetString(itemKey+"TOFU_PACKAGE_ITEM_BG_KEY" , "NULL");
			sprite.MakePixelPerfect();
		}
        string coinsToBuyRealPrice = ObscuredPrefs.GetString(itemKey + "COINS_PRICE", string.Empty);

			// "0.1" gains one zero and shows as "0.10"; any other stored price gets ".00"
			// appended, so "6" shows as "6.00".
			if (coinsToBuyRealPrice.Equals ("0.1")) {
				coin_priceLable.text =  coinsToBuyRealPrice + "0";
			} else {
				coin_priceLable.text = coinsToBuyRealPrice + "." + "00";
			}

        if (ObscuredPrefs.GetInt(itemBaseKey + "TOFU_PACKAGE_LIMIT_COUNT", 0) == 0)
        {
				DisableItem ();
		}
				
	}

	/// <summary>
	/// Sets the level icon and the price of the next upgrade. Level n reads the price key for level
	/// n+1; level 2, for example, reads "03_PRICE_KEY" and its icon is "store_item_item_level_02".
	/// Level 5 keeps the "05" price but hides the buy button, and level 1 or any unlisted level
	/// reads "02_PRICE_KEY". A missing key gives a price of 1.
	/// </summary>
	private void setAbilityLevelAndPrice ()
	{
		ablityLevelIcon.spriteName = "store_item_item_level_0" + abilityLevelNumber;

		switch (abilityLevelNumber) {
		case 2:
			buyButton.SetActive (true);
			buyButtonSprite.spriteName = "shengji";
			coinsCount = ObscuredPrefs.GetInt (itemBaseKey + "03_PRICE_KEY", 1);
			break;
		case 3:
			buyButton.SetActive (true);
			buyButtonSprite.spriteName = "shengji";
			coinsCount = ObscuredPrefs.GetInt (itemBaseKey + "04_PRICE_KEY", 1);
			break;
		case 4:
			buyButton.SetActive (true);
			buyButtonSprite.spriteName = "shengji";
			coinsCount = ObscuredPrefs.GetInt (itemBaseKey + "05_PRICE_KEY", 1);
			break;
		case 5:
			buyButton.SetActive (false);
			coinsCount = ObscuredPrefs.GetInt (itemBaseKey + "05_PRICE_KEY", 1);
                break;
		default:
			buyButton.SetActive (true);
			buyButtonSprite.spriteName = "shengji";
			coinsCount = ObscuredPrefs.GetInt (itemBaseKey + "02_PRICE_KEY", 1);
			break;
		}
		priceLable.text = string.Empty + coinsCount;
	

	}

	/// <summary>
	/// Sets up a coin pack. Both of the entry's own buttons are disabled, priceLable shows the
	/// number of coins, and coin_priceLable shows the stored real price with the same formatting as
	/// package entries.
	/// </summary>
	public void  createCoinsItem (string itemKey)
	{
		itemBaseKey = itemKey;
		initData ();
		itemButtons [0].SetState (UIButtonColor.State.Disabled, true);
		itemButtons [1].SetState (UIButtonColor.State.Disabled, true);
		itemButtons [0].enabled = false;
		itemButtons [1].enabled = false;
		description.SetActive (false);
		abilityLevel.SetActive (false);
		sepcialItemCount.SetActive (false);
		UISprite nameSprite = nameLable.GetComponent<UISprite> ();
        nameSprite.spriteName = ObscuredPrefs.GetString(itemKey + "COINS_NAME", string.Empty);
		nameSprite.MakePixelPerfect ();	
		buyButton.SetActive (true);
		buyButtonSprite.spriteName = "goumai";		
		icon.atlas = atlas;
        icon.spriteName = ObscuredPrefs.GetString(itemKey + "COINS_ICON", string.Empty);
		icon.MakePixelPerfect ();	
        coinsCount = ObscuredPrefs.GetInt(itemKey + "COINS_COUNT", 0);
		priceLable.text = string.Empty + coinsCount;
		iconBG.atlas = atlas;
		iconBG.spriteName = "store_icon_item_icon_bg";
		iconBG.MakePixelPerfect ();
		coin_price.SetActive (true);
        string coinsToBuyRealPrice = ObscuredPrefs.GetString(itemKey + "COINS_PRICE", 
                string.Empty);

		if (coinsToBuyRealPrice.Equals ("0.1")) {
			coin_priceLable.text = coinsToBuyRealPrice + "0";
		} else {
			coin_priceLable.text = coinsToBuyRealPrice + "." + "00";
		}
	}



	/// <summary>
	/// Returns at once when no description object is assigned.
	/// </summary>
	public void showDes (bool isShow)
	{
		if (description == null) {
			return;
		}
		description.SetActive (isShow);
	}

	/// <summary>
	/// Tells the parent list which entry is focused by passing this GameObject's name.
	/// </summary>
	public void itemClicked ()
	{
		listSprite.setItemFocusByName (gameObject.name);
	}

	/// <summary>
	/// Acts only on entries with packageItemBG assigned. It disables the buy button and any
	/// UIButton on the package background's parent.
	/// </summary>
	public void  DisableItem ()
	{		
		if (packageItemBG != null) {
		
			UIButton itembuyButton=buyButton.GetComponent<UIButton>();
			itembuyButton.enabled=false;
			itembuyButton.SetState(UIButtonColor.State.Disabled, true);
			UIButton itemButton=packageItemBG.transform.parent.gameObject.GetComponent<UIButton>();
				
			if(itemButton!=null){
				itemButton.enabled=false;
				itemButton.SetState(UIButtonColor.State.Disabled, true);
			}
		}
			
	}

	/// <summary>
	/// Re-reads stored state for the given tab: tab 0 redoes the role status switch, tab 1
	/// refreshes the count of special items only, and other tabs change nothing.
	/// </summary>
	public void UpdateItemStatus (int tabIndex)
	{		
		if (tabIndex == 0) {
            roleStatus = ObscuredPrefs.GetInt(itemBaseKey + "TOFU_STATUS_KEY", 0);
			switch (roleStatus) {
			case 1:
				equip.SetActive (false);		
				buyButton.SetActive (true);
				buyButtonSprite.spriteName = "zhuangbei";
				break;
			case 2:
				equip.SetActive (true);
				buyButton.SetActive (false);
				break;
			default:
				equip.SetActive (false);
				buyButton.SetActive (true);
				buyButtonSprite.spriteName = "goumai";				
				break;
			}
		} else if (tabIndex == 1 && isSpecialItem) {
            int count = ObscuredPrefs.GetInt(itemBaseKey + "TOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
			if (count == -1) {
				sepcialItemCountLable.text = string.Empty;
				buyButton.SetActive (false);			
				sepcialItemCount.GetComponent<UISprite>().spriteName = "wuxiange";
			} else {
				sepcialItemCountLable.text = string.Empty + count;
			}
		}
	}

	/// <summary>
	/// Tab 0 passes the role status and an empty real price. Tab 3 stops when the package limit is
	/// 0. The remaining tabs pass status -1 and the stored real price. The battery item is skipped
	/// when its stored count is -1.
	/// </summary>
	public void itemBuyClicked ()
	{
		

		if (listSprite.getShowTabIndex () == 0) {
			
			listSprite.buyClicked (gameObject.name,itemBaseKey , roleStatus, coinsCount, string.Empty);

		} else if (listSprite.getShowTabIndex () == 3) {

            if (ObscuredPrefs.GetInt(itemBaseKey + "TOFU_PACKAGE_LIMIT_COUNT", 0) == 0)
            {
				return;
			}
            listSprite.buyClicked(gameObject.name, itemBaseKey, -1, coinsCount, ObscuredPrefs.GetString(itemBaseKey + "COINS_PRICE", string.Empty));
			
		} else {
			if(itemBaseKey == "Item_Usage_Battery") {
                if (ObscuredPrefs.GetInt(itemBaseKey + "TOFU_SPECIAL_ABILITY_COUNT_KEY", 0) == -1)
                {
					return;
				}
			}
            listSprite.buyClicked(gameObject.name, itemBaseKey, -1, coinsCount, ObscuredPrefs.GetString(itemBaseKey + "COINS_PRICE", string.Empty));
		}
	}

	/// <summary>
	/// itemButtons is null until initData has run, and in that case nothing changes.
	/// </summary>
	public void  setItemEnable (bool isEnable)
	{
		
		if (itemButtons == null) {
			return;
		}		
		if (isEnable) {
			if (itemButtons [0] != null) {
				itemButtons [0].enabled = true;
				itemButtons [0].SetState (UIButtonColor.State.Normal, true);
			}
			if (itemButtons [1] != null) {
				itemButtons [1].enabled = true;
				itemButtons [1].SetState (UIButtonColor.State.Normal, true);
			}
		} else {
			if (itemButtons [0] != null) {
				itemButtons [0].enabled = false;
				itemButtons [0].SetState (UIButtonColor.State.Disabled, true);
			}
			if (itemButtons [1] != null) {
				itemButtons [1].enabled = false;
				itemButtons [1].SetState (UIButtonColor.State.Disabled, true);
			}
		}
		
	}

	/// <summary>
	/// Tab 0: roleStatus goes up by one and is saved. From 0, the bought role now shows the equip
	/// sprite; from 1, the role becomes equipped and its key is saved as "EQUIP_TOFU_KEY".
	/// </summary>
	public void resetItemStauts ()
	{
		if (listSprite.getShowTabIndex () == 0) {
			if (roleStatus == 0) {
				buyButtonSprite.spriteName = "zhuangbei";
			} else if (roleStatus == 1) {
				equip.SetActive (true);
				buyButton.SetActive (false);
                ObscuredPrefs.SetString("EQUIP_TOFU_KEY", itemBaseKey);
			}
			roleStatus ++;
            ObscuredPrefs.SetInt(itemBaseKey + "TOFU_STATUS_KEY", roleStatus);
            ObscuredPrefs.Save();
		}
		
		if (listSprite.getShowTabIndex () == 1) {
			
			

			// The revive item's count is set to 10 and its buy button hidden; other consumables go
			// up by one, so a count of 2 becomes 3 in both the label and the stored value.
			if (itemBaseKey.Contains ("Usage")) {			
				if (itemBaseKey.Contains ("ROUND_REVIVE")) {			
					buyButton.SetActive (false);
                    ObscuredPrefs.SetInt(itemBaseKey + "TOFU_SPECIAL_ABILITY_COUNT_KEY", 10);
				} else {
					int count = ObscuredPrefs.GetInt(itemBaseKey + "TOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
					sepcialItemCountLable.text = string.Empty + (count + 1);
                    ObscuredPrefs.SetInt(itemBaseKey + "TOFU_SPECIAL_ABILITY_COUNT_KEY", count + 1);
				}
				ObscuredPrefs.Save();
			} else {
				// Abilities go up one level; going from 4 to 5 switches the label to "Max" and
				// hides the button. The new level is saved, then setAbilityLevelAndPrice redraws
				// the icon and the next price.
				if (abilityLevelNumber == 4) {
					abilityLevelNumber ++;
					ablityLevelLable.text = "Max";
					buyButton.SetActive (false);
				} else {
					abilityLevelNumber ++;
					ablityLevelLable.text = "LV" + abilityLevelNumber;
				}
                ObscuredPrefs.SetInt(itemBaseKey + "_LEVEL_KEY", abilityLevelNumber);
                ObscuredPrefs.Save();
				setAbilityLevelAndPrice ();			
			}
		}
		
		
	}

	/// <summary>
	/// Only an equipped role (status 2) is rolled back to 1, owned but not equipped, and shows the
	/// equip sprite again.
	/// </summary>
	public void clearItemStauts ()
	{	
		if (listSprite.getShowTabIndex () == 0) {
			if (roleStatus == 2) {
				equip.SetActive (false);
				buyButton.SetActive (true);
				buyButtonSprite.spriteName = "zhuangbei";
				roleStatus --;
                ObscuredPrefs.SetInt(itemBaseKey + "TOFU_STATUS_KEY", roleStatus);
                ObscuredPrefs.Save();
			}
		}
	}


	public  int getRoleStatus ()
	{
		return roleStatus;
	}
}
