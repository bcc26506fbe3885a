/*
 * Drives one item capsule button, magnet or protect depending on the object's name, backed by a
 * saved stock count for that item. Start loads the count, sets the label and coin sign, and may
 * start a hint animation. A click uses a stocked item. With none left, it charges 500 coins
 * instead, or opens a top-up dialog when the balance is short. Scenes 1, 3 and 5 route the pause
 * and the item action to TransitionGameController and all others to GameController, and UseCapsule
 * runs only when DoItemAction returns true.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class CapsuleControlSprite : MonoBehaviour
{

    public GameObject coins_sign;
    public TweenScale notifyAnim;

    int count = 0;    
    UILabel countLabel = null;
    string buttonBaseKey;
    GameObject buyCoinsBox;

    void Start()
    {
        if (this.gameObject.name == "capsule_attract")
        {
            buttonBaseKey = "Item_Usage_Magnet";
        }
        else if (this.gameObject.name == "capsule_protect")
        {
            buttonBaseKey = "Item_Usage_Protect";
        }
        // Stock is stored under the item key plus a fixed suffix, and a missing key reads as 0.
        count = ObscuredPrefs.GetInt(buttonBaseKey + "TOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
        countLabel = this.gameObject.GetComponentInChildren<UILabel>();
        if (countLabel != null)
        {
            countLabel.text = "" + count;
        }
        CheckBtenStatus();

        NotifyNeedToUse();
    }

    /// <summary>
    /// 提示是否需要使用
    /// </summary>
    void NotifyNeedToUse()
    {
        // Hints apply only in game mode 1.
        if (ObscuredPrefs.GetInt("GAME_MODE", 0) != 1)
        {
            return;
        }
        bool isShowNotifyAnim = false;
        // The hint plays while the recorded use count for this item stays below the level's
        // configured target: with a target of 2 and 1 recorded use, the animation turns on.
        if (LevelDataConstants.otherAnim.ContainsKey("use_attact") 
            && this.gameObject.name == "capsule_attract"
            && LevelEventManager.GetOtherAnimResultByKey("use_attact") < LevelDataConstants.otherAnim["use_attact"])
        {
            isShowNotifyAnim = true;
        }

        if (LevelDataConstants.otherAnim.ContainsKey("use_protect") && this.gameObject.name == "capsule_protect"
            && LevelEventManager.GetOtherAnimResultByKey("use_protect") < LevelDataConstants.otherAnim["use_protect"])
        {
            isShowNotifyAnim = true;
        }

        if (notifyAnim != null)
        {
            notifyAnim.enabled = isShowNotifyAnim;
        }
    }

    void OnClick()
    {
        int sceneIndex = ObscuredPrefs.GetInt("GameSceneIndex");
        // With no stock, one use costs 500 coins. With less than that, the game is paused and the
        // top-up dialog is placed under the active controller's parent.
        if (count == 0)
        {
            if (ObscuredPrefs.GetInt("TOTAL_COINS", 0) < 500)
            {
                if (sceneIndex == 1 || sceneIndex == 3 || sceneIndex == 5)
                {
                    TransitionGameController.Instance.GamePause();
                    AddBuyCoinsBox(TransitionGameController.Instance.gameObject.transform.parent.gameObject);
                }
                else
                {
                    GameController.Instance.GamePause(true);
                    AddBuyCoinsBox(GameController.Instance.gameObject.transform.parent.gameObject);
                }
                return;
            }
        }

        if (sceneIndex == 1 || sceneIndex == 3 || sceneIndex == 5)
        {
            if (TransitionGameController.Instance.DoItemAction(this.gameObject.name))
            {
                UseCapsule();
            }       
        }
        else
        {
            if (GameController.Instance.DoItemAction(this.gameObject.name))
            {
                UseCapsule();
            } 
        }
    }
    void AddBuyCoinsBox(GameObject obj)
    {
        GameManager.ShowNoLifeNotifyDialog(obj, false, false, null);
    }
    void UseCapsule()
    {
        Umeng.Analytics.Event("Event_Item_Usage", buttonBaseKey);
        if (this.gameObject.name == "capsule_attract")
        {
            LevelEventManager.Event("use_attact");
        }
        else if (this.gameObject.name == "capsule_protect")
        {
            LevelEventManager.Event("use_protect");
        }
        // Coins are deducted only when at least 500 remain, so 1200 becomes 700, and the deduction
        // is saved at once.
        if (count == 0)
        {
            int curCount = ObscuredPrefs.GetInt("TOTAL_COINS", 0);
            if (curCount >= 500)
            {
                ObscuredPrefs.SetInt("TOTAL_COINS", curCount - 500);
                ObscuredPrefs.Save();
            }
        }
        else
        {
            // Stock drops by one and is saved, and CheckBtenStatus switches to the coin sign once
            // it reaches 0.
            count--;
            if (countLabel != null)
            {
                countLabel.text = "" + count;
            }
            ObscuredPrefs.SetInt(buttonBaseKey + "TOFU_SPECIAL_ABILITY_COUNT_KEY", count);
            ObscuredPrefs.Save();
            CheckBtenStatus();
        }

    }
    void CheckBtenStatus()
    {
        // At zero stock the count label is hidden and the coin sign shown, marking that a use now
        // costs coins.
        if (count == 0)
        {
            countLabel.enabled = false;
            coins_sign.SetActive(true);
        }
        else
        {
            countLabel.enabled = true;
            coins_sign.SetActive(false);
        }
    }
    void BoughtCoinsSucceed()
    {
        // Removes any open pause box and top-up dialog, then pauses again and retries the item
        // action, so a purchase goes on to the use the player asked for.
        GameObject box = GameObject.FindGameObjectWithTag("PauseBox");
        if (box != null) {
            GameObject.Destroy(box);
        }
        if (buyCoinsBox != null)
        {
            GameObject.Destroy(buyCoinsBox);
        }
        int sceneIndex = ObscuredPrefs.GetInt("GameSceneIndex");
        if (sceneIndex == 1 || sceneIndex == 3 || sceneIndex == 5)
        {
            TransitionGameController.Instance.GamePause();
            if (TransitionGameController.Instance.DoItemAction(this.gameObject.name))
            {
                UseCapsule();
            }
        }
        else
        {
            GameController.Instance.GamePause(true);
            if (GameController.Instance.DoItemAction(this.gameObject.name))
            {
                UseCapsule();
            }
        }
    }
}
