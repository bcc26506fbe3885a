/*
 * Shows a temporary item button whose slider drains by 0.025 every 0.1 s, about forty steps or
 * roughly four seconds from full, before the object destroys itself. A click applies the item
 * chosen by the game object's name, updates stored counts and analytics, and destroys the button
 * straight away.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TimeButtonSprite : MonoBehaviour {
	
	public UISlider  slider;
	
	public UISprite image;
	
	void Awake() {
		
		slider.value=1;
		StartCoroutine(Timer());
	}
	
	void OnClick(){
		if (gameObject.name == "doubleCoins") {
			// The stored count is decremented and the active flag set only when the flag is still
			// 0. The double-coin reset and level event fire on every click.
			if(ObscuredPrefs.GetInt("TOFU_ABILITY_DOUBLE_ACTIVE_KEY",0) == 0){
				Umeng.Analytics.Event("Event_Item_Usage","Item_Usage_Double_Coin");
				int itemCount=ObscuredPrefs.GetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY",0);
				
				ObscuredPrefs.SetInt("TOFU_ABILITY_DOUBLE_ACTIVE_KEY", 1);
				ObscuredPrefs.SetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", itemCount-1);
				ObscuredPrefs.Save();
			}
			GameController.Instance.resetIsDoubleCoins(true);
			LevelEventManager.Event("use_double_coins");
		} else if (gameObject.name == "rush") {
			// The headstart count is decremented only when GameController reports that the action
			// ran.
			if(GameController.Instance.DoItemAction("capsule_rush")){
				//事件统计
				LevelEventManager.Event("use_rush");
				Umeng.Analytics.Event("Event_Item_Usage","Item_Usage_Headstart");
				int itemCount=ObscuredPrefs.GetInt("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY",0);
				
				ObscuredPrefs.SetInt("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", itemCount-1);
				ObscuredPrefs.Save();
			}
		}
		
		// Destroyed on any click, including for names that match neither item.
		Destroy(gameObject);
	}
	
	public void  SetImage(string imageName){
		// An empty name keeps the current sprite, but the button root is still scaled to 1.5.
		if (imageName != string.Empty) {
			image.spriteName=imageName;
			image.MakePixelPerfect();
			this.image.transform.localScale=new Vector3(0.8f,0.8f,0f);
		}
		this.gameObject.transform.localScale=new Vector3(1.5f,1.5f,1f);
	}
	
	
	IEnumerator Timer()
	{
		while(slider.value>0){
			yield return new WaitForSeconds (0.1f);
			slider.value=slider.value-0.025f;
		}
		
		if(slider.value<=0){
			Destroy(gameObject);
		}
	}
}
