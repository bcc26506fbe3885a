/*
 * Highlights the store tab chosen in GameManager.defaultGoStoreTabIndex when the scene wakes. The
 * chosen tab's button is disabled and the other three are enabled, so the current tab cannot be
 * clicked again.
 */
using UnityEngine;

public class StoreTabStausControl : MonoBehaviour
{

	public GameObject tabRole;
	public GameObject tabAbility;
	public GameObject tabCoins;
	public GameObject tabPackage;
	public  GameObject listCamera;
	private void Awake ()
	{
        System.GC.Collect();
		// Indices above 3 fall back to 0; a negative index also reaches the default case in
		// setFocusTab, which selects the role tab.
		if (GameManager.defaultGoStoreTabIndex>3) {
			GameManager.defaultGoStoreTabIndex=0;
		}
		setFocusTab (GameManager.defaultGoStoreTabIndex);


	}
	
	/// <summary>
	/// 0 is the role tab, 1 ability, 2 coins and 3 package. Only the button at the given index is
	/// disabled.
	/// </summary>
	public void setFocusTab(int index)
	{
		switch (index) {
			case 1:
				UIButton rolebutton=tabRole.GetComponent<UIButton>();
				rolebutton.isEnabled=true;
				tabAbility.GetComponent<UIButton>().isEnabled=false;
				tabCoins.GetComponent<UIButton>().isEnabled=true;
				tabPackage.GetComponent<UIButton>().isEnabled=true;
				break;
			case 2:
				tabRole.GetComponent<UIButton>().isEnabled=true;
				tabAbility.GetComponent<UIButton>().isEnabled=true;
				tabPackage.GetComponent<UIButton>().isEnabled=true;
				tabCoins.GetComponent<UIButton>().isEnabled=false;
				break;
			case 3:
				tabRole.GetComponent<UIButton>().isEnabled=true;
				tabAbility.GetComponent<UIButton>().isEnabled=true;
				tabCoins.GetComponent<UIButton>().isEnabled=true;
				tabPackage.GetComponent<UIButton>().isEnabled=false;
				break;
			default:
				tabRole.GetComponent<UIButton>().isEnabled=false;
				tabAbility.GetComponent<UIButton>().isEnabled=true;
				tabCoins.GetComponent<UIButton>().isEnabled=true;
				tabPackage.GetComponent<UIButton>().isEnabled=true;
				break;
		}	
	}
}
