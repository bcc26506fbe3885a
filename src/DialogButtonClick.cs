/*
 * Closes a dialog. When the button's name contains buy and both store references are set, it first
 * resets the list camera if one is present and switches the store to tab 2.
 */
using UnityEngine;

public class DialogButtonClick : MonoBehaviour
{
    public GameObject dialogView;
    public StoreTabStausControl controller;
    public GameObject listCamera;
    public StoreItemListSprite listController;
    void OnClick()
    {
        if (this.gameObject.name.Contains("buy"))
        {
            if (controller != null && listController != null)
            {
                if (listCamera != null) {
                    listCamera.GetComponent<StoreListCameraSprite>().resetPosition();
                }
                controller.setFocusTab(2);
                listController.setTabContentByIndex(2);
            }
        }
        dialogView.SetActive(false);
    }
}
