/*
 * Scrolls two backgrounds at bgMovespeed and two floor strips at speed, but only while the game
 * runs. Each piece jumps right by twice its wrap distance once past it, so each pair loops.
 */
using UnityEngine;

public class TransitionBackground : MonoBehaviour {
	public GameObject bg1;
	public GameObject bg2;	
	public GameObject floors1;
	public GameObject floors2;
	
	void LateUpdate () {
		if (GameManager.gameStatus != GameStatus.GameStatusRun)
			return;
		
		MoveBG(bg1);
		MoveBG(bg2);
		MoveFloor(floors1);
		MoveFloor(floors2);
	}
	
	private void MoveBG(GameObject obj) {
		// Easing with t = 5 × deltaTime moves about bgMovespeed × 0.5 × deltaTime: at 800 and 60
		// fps that is about 6.7 units a frame.
		obj.transform.localPosition = new Vector3(Mathf.Lerp(obj.transform.localPosition.x, obj.transform.localPosition.x - GameManager.bgMovespeed * 0.1f, 5 * Time.deltaTime), 0f, 0f);
		Vector3 objPos = obj.transform.localPosition;
		if(objPos.x <= -1535f) {
			obj.transform.localPosition = new Vector3(objPos.x + 3070, 0f, 0f);
		}
	}
	
	private void MoveFloor(GameObject obj) {
		obj.transform.localPosition = new Vector3(Mathf.Lerp(obj.transform.localPosition.x, obj.transform.localPosition.x - GameManager.speed * 0.2f, 5 * Time.deltaTime), 0f, 0f);
		Vector3 objPos = obj.transform.localPosition;
		if(objPos.x <= -1128f) {
			obj.transform.localPosition = new Vector3(objPos.x + 2256, 0f, 0f);
		}
	}
}
