/*
 * Scrolls two background objects left while the game runs, and moves each one forward by twice
 * bgPos once it passes -bgPos, so the pair loops endlessly.
 */
using UnityEngine;

/// <summary>
/// Background script only for game scene
/// </summary>
public class Background: MonoBehaviour
{
    public GameObject bg1;
    public GameObject bg2;
    public int bgPos;

    void Awake() {
        if (GameManager.bgMovespeed < 200)
            GameManager.bgMovespeed = 200;
    }

    // Update is called once per frame
    void LateUpdate ()
    {
        if (GameManager.gameStatus != GameStatus.GameStatusRun)
            return;
        MoveBG(bg1);
        MoveBG(bg2);
    }

    void MoveBG (GameObject obj)
    {
		// Lerp factor 5*deltaTime gives a step of bgMovespeed*0.5*deltaTime; at speed 200 and
		// deltaTime 0.02 that is 2 units.
		obj.transform.localPosition = new Vector3 (Mathf.Lerp (obj.transform.localPosition.x, obj.transform.localPosition.x - GameManager.bgMovespeed * 0.1f, 5 * Time.deltaTime), 0, 0);
        Vector3 bgPos = obj.transform.localPosition;
        if (bgPos.x <= -(this.bgPos))
        {
			obj.transform.localPosition = new Vector3(bgPos.x + this.bgPos*2, 0, 0);
        }
    }
}
