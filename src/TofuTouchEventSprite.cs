/*
 * Touch component that holds a reference to the player's TofuScript.
 */
using UnityEngine;

public class TofuTouchEventSprite : MonoBehaviour {

    public TofuScript tofu;

    private void OnClick()
    {
    }
}
