using UnityEngine;
using System.Collections;

/// <summary>
/// Bubble up Script is for accessories to move them up and destroy itself when hidden
/// </summary>
public class AbilityItemScript : MonoBehaviour {

	private GameObject bubbleObj;

	// Use this for initialization
	void Start () {
		bubbleObj = this.gameObject.transform.FindChild("bubble").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// Runs before the status check, so off-screen items are destroyed even while the game is
		// not running.
		if(this.gameObject.transform.localPosition.x < -Screen.width){
			Destroy(this.gameObject);
			return;
		}
		if(GameManager.gameStatus != GameStatus.GameStatusRun)
			return;
		this.gameObject.transform.Translate(Vector3.left * GameManager.speed * Time.deltaTime);
	}

	void OnTriggerEnter2D(Collider2D anObject){
		if (anObject.tag == "Tofu")
		{
			// Disabled first so further trigger contacts cannot replay the sound or add another
			// animation.
			gameObject.GetComponent<Collider2D>().enabled = false;
			if(audio)
				audio.Play();

			UISpriteAnimation showUIAnim = bubbleObj.AddComponent<UISpriteAnimation>();
			showUIAnim.framesPerSecond = 30;
            showUIAnim.loop = false;
			showUIAnim.namePrefix = "bubble_0";

            StartCoroutine("DoAction");
		}
	}

    IEnumerator DoAction()
    {
        // Gives the pop animation 0.1 s before removal.
        yield return new WaitForSeconds(0.1f);
		gameObject.SetActive(false);
        Destroy(this.gameObject);
    }
}
