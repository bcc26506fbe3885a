/*
 * Gives each bean an inactive star particle child; when a Tofu-tagged collider touches it, plays
 * its sound and the star, hides the sprite and adds score. While the player's TofuScript has
 * isAttactBeans set, Update pulls visible beans toward the player by setting Rigidbody2D velocity,
 * taking the player from TransitionGameController for stored scene indices 1, 3 and 5, else from
 * GameController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Bean script for both title and game
/// </summary>
public class BeanScript : MonoBehaviour
{
	/// <summary>
	/// Shared by all beans, so the star prefab is loaded from Resources once and reused.
	/// </summary>
	static GameObject star;

	GameObject beanStar;
	
	void Awake() {

        StartCoroutine(addEmitterForBean());

	}
	
    IEnumerator addEmitterForBean() {

        if (star == null) {
            star = (GameObject)Resources.Load("star");
		}

		beanStar = NGUITools.AddChild(this.gameObject, star);
        beanStar.transform.localPosition = new Vector3(beanStar.transform.localPosition.x, beanStar.transform.localPosition.y, -10);
		beanStar.transform.localRotation = Quaternion.Euler(0, 90, 0);
		beanStar.transform.localScale = new Vector3(20, 20, 20);
        // Kept inactive until the bean is collected.
        beanStar.SetActive(false);
        yield return 0;
    }

	void Update ()
    {
        moveBeansToTofu();
    }

    void OnTriggerEnter2D(Collider2D anObject) {

		if (anObject.tag == "Tofu") {
            StartCoroutine("earnBeans");
		}
    }

    IEnumerator earnBeans() {
		gameObject.GetComponent<AudioSource>().Play();
        //Animation
        if (beanStar) {
            beanStar.SetActive(true);
            beanStar.GetComponent<ParticleSystem>().playbackSpeed = 4;
            beanStar.GetComponent<ParticleSystem>().Play();

        }
		// Hiding the sprite marks the bean as collected; moveBeansToTofu stops pulling a bean
		// whose sprite is disabled.
		gameObject.GetComponent<UISprite>().enabled = false;

        // Score goes to the controller of the current level, chosen by loaded level name rather
        // than the stored scene index.
        if (Application.loadedLevelName == "TransitionScene") {
            TransitionGameController.Instance.EarnScore();
        }
        else {
            GameController.Instance.EarnScore();
        }
		
		yield return 0;
	}

    /// <summary>
    /// Shows the sprite again and hides the star, undoing earnBeans except for score and sound.
    /// </summary>
    public void ResetBeanStatus()
    {
		gameObject.GetComponent<UISprite>().enabled = true;
        if (beanStar) {
            beanStar.SetActive(false);
        }
    }

	private void moveBeansToTofu(){
        int gameSceneIndex = ObscuredPrefs.GetInt("GameSceneIndex");
        if (gameSceneIndex == 1 || gameSceneIndex == 3 || gameSceneIndex == 5)
        {
            GameObject tofu = TransitionGameController.Instance.player;

            if (tofu == null) {
                return;
            }
            if (!tofu.GetComponent<TofuScript>().isAttactBeans || !gameObject.GetComponent<UISprite>().enabled)
            {
                return;
            }
            // Only beans whose world x is at most half the screen width are pulled.
            if (gameObject.transform.position.x > Screen.width / 2)
            {
                return;
            }
            float xDistance = gameObject.transform.position.x - TransitionGameController.Instance.player.transform.position.x;
            if (tofu)
            {
                // A bean more than 1 unit behind the player is sent left at a fixed 300 units per
                // second instead of being pulled back.
                if (xDistance < -1)
                {
                    rigidbody2D.velocity = new Vector2(-1500.0f / 5, 00 / 30);
                    return;
                }
                float yDistance = gameObject.transform.position.y - TransitionGameController.Instance.player.transform.position.y;
                // Velocity is proportional to the offset, pulling the bean toward the player; a
                // bean 0.5 above and 0.5 ahead gets (-80, -120).
                rigidbody2D.velocity = new Vector2(xDistance * -160.0f, yDistance * -240.0f);
            }
        }
        else
        {
            if (GameController.Instance == null) {
				return;
			}

            GameObject tofu = GameController.Instance.player;

            if (tofu == null) {
                return;
            }
            if (!tofu.GetComponent<TofuScript>().isAttactBeans || !gameObject.GetComponent<UISprite>().enabled)
            {
                return;
            }
            if (gameObject.transform.position.x > Screen.width / 2)
            {
                return;
            }
            float xDistance = gameObject.transform.position.x - GameController.Instance.player.transform.position.x;
            if (tofu)
            {
                if (xDistance < -1)
                {
                    rigidbody2D.velocity = new Vector2(-1500.0f / 5, 00 / 30);
                    return;
                }
                float yDistance = gameObject.transform.position.y - GameController.Instance.player.transform.position.y;
                rigidbody2D.velocity = new Vector2(xDistance * -160.0f, yDistance * -240.0f);
            }
        }
    }
}
