/*
 * Button that opens the package purchase panel for the key it holds, switching key and image as
 * the starter offers are used up.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PackageButtonSprite : MonoBehaviour {

	public RandomPackageController packageController;
	public string packageBaseKey;
	
	// Use this for initialization
	void Awake () {
		initPackageItem();
	}
	
	private void initPackageItem() {
		if("Item_Package_Startup" == packageBaseKey) {
			UISprite sp = gameObject.GetComponentInChildren<UISprite>();
			// Counts are stored under the key plus "TOFU_PACKAGE_LIMIT_COUNT". The second check
			// runs regardless of the first, so a startup button stays visible only while the
			// deluxe count is non-zero.
			if(ObscuredPrefs.GetInt("Item_Package_StartupTOFU_PACKAGE_LIMIT_COUNT", 0) == 0) {
				packageBaseKey = "Item_Package_Startup_Deluxe";
				sp.spriteName = "xinshouhaohua_pkg_btn";
			}
			
			if(ObscuredPrefs.GetInt("Item_Package_Startup_DeluxeTOFU_PACKAGE_LIMIT_COUNT", 0) == 0) {
				gameObject.SetActive(false);
			}
		}
		if (GameManager.ISFORAIYOUXI&&packageBaseKey=="Item_Package_Deluxe") {
			UISprite sp = gameObject.GetComponentInChildren<UISprite>();
			packageBaseKey = "Item_Package_Valuable";
			sp.spriteName = "chaozhi_pkg_btn";
		}
	}

	public void OnClick() {
		// The key is handed over before the panel is activated and initialised.
		packageController.initeBaseKey = packageBaseKey;
		packageController.gameObject.SetActive(true);
		
		packageController.initPackageItem();
		
		packageController.SetAnimObject(gameObject);
	}
	
	private void BuyPackageSucceed() {
		// After a purchase, the startup offer advances to the deluxe one, and buying the deluxe
		// one hides the button.
		if("Item_Package_Startup" == packageBaseKey) {
			UISprite sp = gameObject.GetComponentInChildren<UISprite>();
			sp.spriteName = "xinshouhaohua_pkg_btn";
			packageBaseKey = "Item_Package_Startup_Deluxe";
		} else if("Item_Package_Startup_Deluxe" == packageBaseKey) {
			gameObject.SetActive(false);
		}
	}
}
