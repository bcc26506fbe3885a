/*
 * Base behaviour for obstacles the tofu runs into. Update removes obstacles that scroll far left.
 * On a tofu contact, some obstacles react harmlessly and power-ups destroy or deflect the
 * obstacle. Otherwise the WillDead hook picks death frames, the sprite switches to a death
 * animation, the game freezes, the tofu dies and Dead runs. While runDestory removes an obstacle,
 * isCloseContact blocks further contacts.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class ObstacleScript : MonoBehaviour {
	public UIAtlas tofuDeadAtlas;
	/// <summary>
	/// Frame-name prefix set by subclasses in WillDead. An empty value makes the contact handler
	/// stop before the death animation.
	/// </summary>
	protected string deadImageNameTitle;
	/// <summary>
	/// Collider of the latest contact, stored so WillDead overrides can reach the tofu.
	/// </summary>
	protected Collider2D enterObject;
	/// <summary>
	/// Set by runDestory until DestorySelf finishes; while it is true, every contact is ignored.
	/// </summary>
	protected bool isCloseContact;

	void Start() {
		Invoke("runSushi", 1);
	}

	void runSushi() {
		if(gameObject != null && gameObject.tag == "obstacle_sushi") {
			TweenPosition runTweenPosition = gameObject.GetComponent<TweenPosition>();
			if(runTweenPosition != null) {
				runTweenPosition.from = gameObject.transform.localPosition;
				runTweenPosition.to = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 60, gameObject.transform.localPosition.z);
				runTweenPosition.enabled = true;
			}	
		}

		// All obstacles except tire and cans lose their Rigidbody2D one second after starting.
		if(!gameObject.name.Contains("tire") && !gameObject.name.Contains("cans")) {
			Destroy(gameObject.rigidbody2D);
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Integer screen maths: on a 1280-pixel-wide screen the threshold is -640 - 300 = -940.
		if(this.gameObject.transform.position.x < -Screen.width/2 - 300){
			if(ObscuredPrefs.GetInt("GAME_MODE", 0) == 1) {
				// In level mode, "obstacle_cans(Clone)" reports "flee_obstacle_cans", and the
				// fixed knife has its own event name.
				if(this.gameObject.name == "knife")
					LevelEventManager.Event("flee_obstacle_fix_knife");
				else
					LevelEventManager.Event("flee_" + this.gameObject.name.Replace("(Clone)", string.Empty));
			}
			NGUITools.Destroy(this.gameObject);

		}
	}
	
	private void OnTriggerEnter2D(Collider2D anObject){
        if (isCloseContact || GameManager.gameStatus != GameStatus.GameStatusRun) {
			return;
		}

        enterObject = anObject;
		
		if(anObject.tag == "Tofu"){
            if (this.gameObject.tag == "obstacle_sushi") {
                runDestory();
            }
            else if (this.gameObject.tag == "obstacle_frog") {
				// Disabling the collider makes the frog react only once. Frog, lid and mobile show
				// a trodden state and send a tread event instead of killing the tofu.
				this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
				(this.gameObject.GetComponents(typeof(AudioSource))[0] as AudioSource).Play();
				UISpriteAnimation runSpriteAnimation = this.gameObject.GetComponent<UISpriteAnimation>();
				UISprite runSprite = this.gameObject.GetComponent<UISprite>();
				runSprite.spriteName = "obstacle_frog_died_03";
				runSpriteAnimation.namePrefix = "obstacle_frog_died_03";
				LevelEventManager.Event("tread_obstacle_frog");
            } else if (this.gameObject.name.Contains("obstacle_lid")) {
                this.gameObject.GetComponent<Collider2D>().enabled = false;
                (this.gameObject.GetComponents(typeof(AudioSource))[0] as AudioSource).Play();
                UISprite runSprite = this.gameObject.GetComponent<UISprite>();
                runSprite.spriteName = "obstacle_lid_closed";
                LevelEventManager.Event("tread_obstacle_lid");
            } else if (this.gameObject.name.Contains("obstacle_mobile")) {
                (this.gameObject.GetComponent(typeof(AudioSource)) as AudioSource).Play();
                UISpriteAnimation runSpriteAnimation = this.gameObject.GetComponent<UISpriteAnimation>();
                runSpriteAnimation.namePrefix = "obstacle_mobile0";
                LevelEventManager.Event("tread_obstacle_mobile");
            } else {
                TofuScript tofuScript = anObject.gameObject.GetComponent<TofuScript>();
				// Checked in order: rush, protect, a Viking protect charge, then the samurai cut,
				// which deflects only fly_obstacle objects.
				if(tofuScript && tofuScript.itemAction == TofuAction.TofuActionRush) {
                    runDestory();
                    return;
                } else if(tofuScript.itemAction == TofuAction.TofuActionProtect) {
                    runDestory();
                    tofuScript.destoryProtected();
                    return;
                } else if(tofuScript && tofuScript.isViking && tofuScript.GetVikingProtectCount() > 0) {
                    runDestory();
                    tofuScript.ResetVikingProtect(true);
                    return;
                } else if(tofuScript && tofuScript.isSamurai && this.gameObject.tag == "fly_obstacle") {
                    tofuScript.flashKnife();
                    // Launches the obstacle up and to the right and spins it if it has a rotation
                    // tween; the tofu survives.
                    this.rigidbody2D.velocity = new Vector2(2600f, 1000f);
                    TweenRotation runTweenRotation = this.gameObject.GetComponent<TweenRotation>();
                    if (runTweenRotation != null)
                    {
                        runTweenRotation.enabled = true; 
                    }
                    return;
                }
				
				// WillDead runs before the checks below, so overrides have already set
				// deadImageNameTitle and the game-over icon.
				WillDead();
				
				// Tire and cans end the run at once, with no death animation and no Dead call.
				// Other names containing tire or cans only get the default icon.
				if(this.gameObject.name.Contains("obstacle_tire") || this.gameObject.name.Contains("obstacle_cans")) {
					GameController.Instance.GameFreezing(null);
					anObject.GetComponent<TofuScript>().tofuDead();
					return;
				} else if(this.gameObject.name.Contains("tire") || this.gameObject.name.Contains("cans")) {
					ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_0");
					ObscuredPrefs.Save();
				}
				
				GameObject obstacleGameObject = null;
				// The knife and the top thorn use their parent's sound and animate the parent
				// object.
				if(this.gameObject.name == "knife" || this.gameObject.name.Contains("obstacle_thorn_top")) {
					(this.gameObject.GetComponentsInParent(typeof(AudioSource))[0] as AudioSource).Play();
					obstacleGameObject = this.gameObject.transform.parent.gameObject;
				} else {
					// Indexing [0] throws when the object has no AudioSource, and the catch lets
					// death continue silently.
					try { 
						(this.gameObject.GetComponents(typeof(AudioSource))[0] as AudioSource).Play();
					} catch(System.SystemException) {
						
					}
					obstacleGameObject = this.gameObject;
				}
                
                // An empty title, as DestorySelf leaves it, returns here before the freeze and the
                // tofu's death.
                if(deadImageNameTitle == string.Empty) {
                    return;
                }
				
                BoxCollider2D collider2D = this.gameObject.GetComponent<BoxCollider2D>();
                if (collider2D)
                {
                    collider2D.enabled = false;
                }

                UISpriteAnimation runSpriteAnimation = obstacleGameObject.GetComponent<UISpriteAnimation>();
                if (runSpriteAnimation)
                {
                    runSpriteAnimation.enabled = false;
                }
                UISprite runSprite = obstacleGameObject.GetComponent<UISprite>();
                runSprite.atlas = tofuDeadAtlas;
                // Frames start at title + "01", e.g. "dead_1_" gives "dead_1_01". The added
                // animation plays the prefixed frames once at 20 fps.
                runSprite.spriteName = deadImageNameTitle + "01";
			
                UISpriteAnimation addSpriteAnimation = obstacleGameObject.AddComponent<UISpriteAnimation>();
                addSpriteAnimation.framesPerSecond = 20;
                addSpriteAnimation.loop = false;
                addSpriteAnimation.namePrefix = deadImageNameTitle;
				
				GameController.Instance.GameFreezing(this);
				tofuScript.tofuDead();
				
				Dead();
            }
		}
	}
	
	public virtual void WillDead() {
	}
	
	public virtual void Dead() {
	}

	/// <summary>
	/// Removes the obstacle without harming the tofu. It blocks contacts, adds the disappear effect
	/// as a child, hides the sprite (the parent's for the knife), plays a sound and schedules
	/// destruction.
	/// </summary>
	public void runDestory() {
		this.isCloseContact = true;
		Component[] runAudioSourceArray = new Component[0];
		GameObject runGameObject = this.gameObject;
		if(this.gameObject.name == "knife") {
			runAudioSourceArray = this.gameObject.GetComponentsInParent(typeof(AudioSource));
			runGameObject = this.gameObject.transform.parent.gameObject;
		} else {
			runAudioSourceArray = this.gameObject.GetComponents(typeof(AudioSource));
		}

		GameObject disappearGameObject = (GameObject)Resources.Load("obstacle_disappear");
		NGUITools.AddChild(this.gameObject, disappearGameObject);
		runGameObject.GetComponent<UISprite>().enabled = false;

		// One AudioSource plays that source; more than one plays the second.
		if(runAudioSourceArray.Length == 1) {
			(runAudioSourceArray[0] as AudioSource).Play();
		} else {
			(runAudioSourceArray[1] as AudioSource).Play();
		}

		StartCoroutine(DestorySelf());
	}

	private IEnumerator DestorySelf () {
		this.deadImageNameTitle = string.Empty;
		// Scaled time, so the removal waits while timeScale is 0.
		yield return new WaitForSeconds(0.2f);
		
		this.gameObject.SetActive(false);
		Destroy(this.gameObject);
        this.isCloseContact = false;

	}
}
