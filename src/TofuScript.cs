/*
 * Drives the player character in a side-scrolling runner. Start reads the equipped role from
 * ObscuredPrefs to pick sprite prefixes, jump limit, start height and role extras. Update turns
 * taps into Jump coroutines while the status is Run and latches them for FixedUpdate, which
 * applies the chicken role's hover. Trigger callbacks zero the jump count on ground contact and
 * route pickups through AddItemAction, and every pickup ends through the DoAction timer, which
 * returns to plain running. jumpCount, action and itemAction are shared by all these paths, and
 * resetAnim ties the animation rate to GameManager.speed.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class TofuScript : MonoBehaviour {
	public GameObject tofuMask;
	
	private GameObject tofuHat;

	/// <summary>
	/// Movement state. While it is Jump, OnTriggerStay2D does not push the character back from
	/// blocks; landing, obstacle hits and setNormal set it back to Run.
	/// </summary>
	public TofuAction action;
	/// <summary>
	/// Active pickup effect. Rush makes OnTriggerEnter2D ignore everything but Mustard and stops
	/// the chicken hover; it returns to Run when the effect ends.
	/// </summary>
	public TofuAction itemAction;
	private GameStatus lastStatus;
	
	public bool isSamurai;
	public bool isViking;
	/// <summary>
	/// Jumps since the last ground contact. DoRun sets it to 0, and a rush sets it to MaxJump + 1,
	/// so no jump is allowed until landing.
	/// </summary>
	private int jumpCount = 0;
    /// <summary>
    /// Viking shield charges, loaded in Start and written back only by SaveVikingProtectCount.
    /// </summary>
    private int warriorProtectCount = 0;
    public int MaxJump = 2;
	
	public GameObject mustardAction;
	public GameObject magnetAction;
	public GameObject protectAction;

	private GameObject samuraiKnife;

	private GameObject tofuShield;
	
	private bool isChickenTofu;
	private bool isChickenTofuFly;
	/// <summary>
	/// Set 0.2 s after a second or later jump and cleared on landing; the chicken role can start
	/// hovering only while it is set.
	/// </summary>
	private bool isTofuJumpToDown;
	// Taps seen in Update, kept for the next physics step, which may come zero or several times a frame.
	private bool isTapDown;
	private bool isTapUp;
	public bool isAttactBeans;
	/// <summary>
	/// Effect lengths in seconds, each a base plus the stored upgrade level: magnet and shield are
	/// 3 + level, rush is 2 + level, so upgrade level 2 gives a 4 s rush.
	/// </summary>
	private int attactDuration;
	private int protectDuration;
	private int mustardDuration;

	private AudioSource jumpAudio;
	private AudioSource getAbilityAudio;

	private string tofuImageName;
	private UISprite tofuSprite;
	private UISpriteAnimation tofuSpriteAnim;
	
	/// <summary>
	/// Puts the character back into play straight into a rush. It shows the body, hides the hat and
	/// stops FallDown, and it zeroes only a downward velocity. getMustard then places the character
	/// at its fixed rush spot.
	/// </summary>
	public void Reset()
	{
		tofuMask.SetActive(true);
		if (tofuHat)
		{
			tofuHat.SetActive(false);
		}
		resetAnim("run_001", "run_001");
		StopCoroutine("FallDown");
		
		if (rigidbody2D.velocity.y < 0)
		{
			rigidbody2D.velocity = new Vector2(0, 0);
		}
		
		getMustard();
	}

	private void Awake()
	{
	}

	/// <summary>
	/// An unknown role key keeps the plain sprite prefix and gets no hat. Start expects at least
	/// two AudioSources on this object: the first is used for jumps, the second for pickups.
	/// </summary>
	void Start () {
		Component[] sources = gameObject.GetComponents(typeof(AudioSource));
		jumpAudio = (AudioSource)sources[0];
		getAbilityAudio = (AudioSource)sources[1];
		
		tofuImageName = "tofu_";
		Vector3 initPos = new Vector3(0f, 20, 0f);
		isChickenTofu = false;
		
		string equipKey = ObscuredPrefs.GetString("EQUIP_TOFU_KEY");
		string tofuHatName = string.Empty;
		// In game mode 1 a role set in LevelDataConstants overrides the equipped one.
		if (ObscuredPrefs.GetInt("GAME_MODE") == 1 && LevelDataConstants.tofuRole != string.Empty)
		{
			equipKey = LevelDataConstants.tofuRole;
		}
		if (equipKey == "Item_Role_Samurai")
		{
			isSamurai = true;
			tofuHatName = "samurai";
			tofuImageName = "samurai_tofu_";
			initPos = new Vector3(0, 50, 0);
			
			Object resource = Resources.Load("samurai_flash_knife");
			samuraiKnife = NGUITools.AddChild(gameObject, resource as GameObject);
			samuraiKnife.transform.localPosition = new Vector3(0, 40f, 0f);
			samuraiKnife.SetActive(false);
		}
		else if (equipKey == "Item_Role_Rabbit")
		{
			// The rabbit role gets a third jump, which Jump reports as rabbit_thirdjump.
			MaxJump = 3;
			tofuHatName = "rabbit";
			tofuImageName = "rabbit_tofu_";
			initPos = new Vector3(0, 60, 0);
		}
		else if (equipKey == "Item_Role_Chicken")
		{
			tofuHatName = "chicken";
			tofuImageName = "chicken_tofu_";
			initPos = new Vector3(0, 40, 0);
			isChickenTofu = true;
		}
		else if (equipKey == "Item_Role_Viking")
		{
			isViking = true;
			tofuHatName = "viking";
			tofuImageName = "viking_tofu_";
			initPos = new Vector3(0, 40, 0);
            warriorProtectCount = ObscuredPrefs.GetInt("VIKING_TOFU_PROTECT_COUNT_KEY");

			Object resource = Resources.Load("shield");
			tofuShield = NGUITools.AddChild(gameObject, resource as GameObject);
			tofuShield.transform.localPosition = new Vector3(80f, 10f, 0f);
			tofuShield.SetActive(false);
			// Shows the shield sprite for the loaded charge count without spending a charge.
			ResetVikingProtect(false);
		}
		else if (equipKey == "Item_Role_Magician")
		{
			tofuHatName = "magician";
			tofuImageName = "magician_tofu_";
			initPos = new Vector3(0, 60, 0);
		}
		
		// tofu image.
		tofuSprite = tofuMask.GetComponent<UISprite>();
		tofuSprite.spriteName = tofuImageName + "run_001";
		tofuSprite.MakePixelPerfect();
		
		tofuSpriteAnim = tofuMask.GetComponent<UISpriteAnimation>();
		tofuSpriteAnim.namePrefix = tofuImageName + "run_001";
		tofuMask.SetActive(true);
		
		// Only a recognised role gets a hat; it stays hidden until tofuDead throws it off.
		if (tofuHatName != string.Empty)
		{
			Object resource = Resources.Load("hat");
			tofuHat = NGUITools.AddChild(gameObject, resource as GameObject);
			UISprite hatSprite = tofuHat.GetComponent<UISprite>();
			hatSprite.spriteName = tofuHatName;
			tofuHat.SetActive(false);
		}
		
		tofuMask.transform.localPosition = initPos;
		
		// define item action.
		mustardAction.SetActive(false);
		magnetAction.SetActive(false);
		magnetAction.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
		protectAction.SetActive(false);
		
		attactDuration = 3 + ObscuredPrefs.GetInt("Item_Upgrade_Magnet__LEVEL_KEY");
		protectDuration = 3 + ObscuredPrefs.GetInt("Item_Upgrade_Protect__LEVEL_KEY");
		mustardDuration = 2 + ObscuredPrefs.GetInt("Item_Upgrade_Rush__LEVEL_KEY");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameManager.gameStatus == GameStatus.GameStatusPause)
		{
			// Done once on entering pause: the body is made kinematic so physics stops, and the
			// effect sounds stop. The chicken branch below runs on every paused frame.
			if (lastStatus != GameStatus.GameStatusPause) {
				// fix bug when Tofu STAND and DO PAUSE
				if (action == TofuAction.TofuActionRun)
				{
					tofuSprite.spriteName = tofuImageName + "run_001";
				}
				lastStatus = GameStatus.GameStatusPause;
				rigidbody2D.isKinematic = true;
                magnetAction.audio.Stop();
				protectAction.audio.Stop();
				mustardAction.audio.Stop();
            }

			if (isChickenTofu)
			{
				tofuMask.audio.Stop();
				isChickenTofuFly = false;
			}
			return ;
		}

		if (GameManager.gameStatus == GameStatus.GameStatusRun)
		{
			CheckTofuOutScreenDead();
			isTapDown |= Input.GetMouseButtonDown(0);
			isTapUp |= Input.GetMouseButtonUp(0);

			// click event.
			if (Input.GetMouseButtonDown(0))
			{
				// Taps jump anywhere below a 120-pixel top band and right of x = 100. In the left
				// 100-pixel strip they jump only below half the height minus 100. On a
				// 640-pixel-high screen, a tap at x = 50 jumps only when y < 220, and a tap at x =
				// 300 jumps at any y below 520.
				if (Input.mousePosition.y < Screen.height - 120 && Input.mousePosition.x > 100)
				{
					DoJump();
				}
				else if (Input.mousePosition.y < (Screen.height / 2) - 100 && Input.mousePosition.x < 100)
				{
					DoJump();
				}
			}
		}
		
		// Runs on the frame the status turns to Run, either at game start or when leaving pause.
		// A rush keeps the body kinematic until it ends.
		if (lastStatus != GameManager.gameStatus &&
		    GameManager.gameStatus == GameStatus.GameStatusRun)
		{
			rigidbody2D.isKinematic = itemAction == TofuAction.TofuActionRush;
			
			// Restarts the sound of the running effect, since entering pause stopped them all.
			switch (itemAction)
			{
			case TofuAction.TofuActionAttract:
				magnetAction.audio.Play();
				break;
			case TofuAction.TofuActionProtect:
				protectAction.audio.Play();
				break;
			case TofuAction.TofuActionRush:
				mustardAction.audio.Play();
				break;
			}

			// Coming from StartGame launches the opening jump. Coming back from pause only resumes
			// the run animation, and only when grounded.
			StartRun(lastStatus == GameStatus.GameStatusStartGame);
		}
		lastStatus = GameManager.gameStatus;
	}
	
	private void StartRun(bool isJump)
	{
		// The opening jump counts as jump one, so only MaxJump - 1 air jumps remain before
		// landing.
		if (isJump)
		{
			action = TofuAction.TofuActionJump;
			resetAnim("run_001", "run_001");
			jumpCount = 1;
			rigidbody2D.velocity = new Vector2(0, 1600);
			// 起始 Y 是 0，所以弄高一點，這裡必須要下動作.
			iTween.MoveBy(gameObject, iTween.Hash("y", 40, "time", .2f, "EaseType", iTween.EaseType.easeOutBack));
		}
		else if (jumpCount == 0)
		{
			action = TofuAction.TofuActionRun;
			resetAnim("run_001", "run_");
		}
	}
	
	public void PauseTofu(bool isPause)
	{
		if (isPause)
		{
			tofuSpriteAnim.Pause();
		}
		else
		{
			tofuSpriteAnim.Play();
		}
	}
	
	/// <summary>
	/// Each call adds one to jumpCount, even past the limit. Past the limit it does nothing else. A
	/// first jump from the ground goes 1600 up with a short upward nudge; later jumps go 1300 up
	/// with a one-shot animation and set isTofuJumpToDown 0.2 s later.
	/// </summary>
	private IEnumerator Jump()
	{
		if (GameManager.gameStatus == GameStatus.GameStatusRun)
		{
			jumpCount += 1;

			// With MaxJump 2, taps one and two jump. A third tap raises the count to 3 and does
			// nothing; jumping resumes after DoRun resets the count.
			if (jumpCount <= MaxJump)
			{
				if (jumpAudio)
				{
					jumpAudio.Play();
				}
				action = TofuAction.TofuActionJump;
				if (jumpCount == 1)
				{
					tofuSprite.spriteName = tofuImageName + "big_jump_001";
					resetAnim("big_jump_001", "big_jump_001");
					rigidbody2D.velocity = new Vector2(0, 1600);
					// 起始 Y 是 0，所以弄高一點，這裡必須要下動作.
					iTween.MoveBy(gameObject, iTween.Hash("y", 40, "time", .2f, "EaseType", iTween.EaseType.easeOutBack));
					LevelEventManager.Event("jump");
				}
				else {
					tofuSprite.spriteName = tofuImageName + "big_jump_001";
					// small image.
					tofuSpriteAnim.framesPerSecond = 26;
					tofuSpriteAnim.namePrefix = tofuImageName + "big_jump_0";
					tofuSpriteAnim.loop = false;
					tofuSpriteAnim.Play();
					rigidbody2D.velocity = new Vector2(0, 1300);

                    if (MaxJump == 3 && jumpCount == 3)
                    {
                        LevelEventManager.Event("rabbit_thirdjump");
                    }
                    else
                    {
                        LevelEventManager.Event("bigjump");
                    }

					yield return new WaitForSeconds(.2f);
					isTofuJumpToDown = true;
				}
			}
		}
		yield return 0;
	}
	
	public void DoJump()
	{
		StartCoroutine(Jump());
	}
	
	/// <summary>
	/// Landing clears the jump count, the fall flag and the chicken hover even outside Run. The run
	/// animation and action are set only while the status is Run.
	/// </summary>
	private IEnumerator DoRun()
	{
		if (isChickenTofu)
		{
			tofuMask.audio.Stop();
			isChickenTofuFly = false;
		}
		jumpCount = 0;
		isTofuJumpToDown = false;
		isChickenTofuFly = false;
		if (GameManager.gameStatus == GameStatus.GameStatusRun)
		{
			resetAnim("run_001", "run_0");
			action = TofuAction.TofuActionRun;
		}
		yield return 0;
	}
	
	private void FixedUpdate() {
		// Copying and then clearing the flags means only the first physics step after a tap sees
		// that tap.
		bool tapDown = isTapDown, tapUp = isTapUp;
		isTapDown = isTapUp = false;
		// 雞砲豆.
		if (itemAction == TofuAction.TofuActionRush)
		{
			isChickenTofuFly = false;
			tofuMask.audio.Stop();
			return;
		}
				
		if (!isChickenTofu)
		{
			return;
		}
		
		if (GameManager.gameStatus == GameStatus.GameStatusRun)
		{
			// The hover cuts vertical speed to 15%, so a speed of -1000 becomes -150. An upward
			// force of 280 is then added on every step while the hover lasts.
			if (tapDown && isTofuJumpToDown)
			{
				resetAnim("fly_001", "fly_0");
				tofuMask.audio.Play();
				isChickenTofuFly = true;
				rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y * .15f);
				LevelEventManager.Event("chicken_fly");
			}
			
			// Releasing the tap ends the hover only once jumpCount has reached MaxJump.
			if (tapUp && isChickenTofuFly && jumpCount >= MaxJump)
			{
				tofuMask.audio.Stop();
				resetAnim("big_jump_001", "big_jump_001"); // 浮浮浮的
				isChickenTofuFly = false;
			}
			
			if (isTofuJumpToDown && isChickenTofuFly)
			{
				rigidbody2D.AddForce(new Vector2(0, 280));
			}
		}
	}
	
	/// <summary>
	/// While not jumping, the character is held 50 units left of a block's left edge, taken as the
	/// block's centre x minus half its BoxCollider2D width. A block at x = 300 that is 200 wide
	/// holds it at x = 150.
	/// </summary>
	void OnTriggerStay2D(Collider2D touchObj) {
		if (touchObj.tag == "obstacle_block" && action != TofuAction.TofuActionJump)
		{
			float dis = touchObj.gameObject.GetComponent<BoxCollider2D>().size.x / 2;
			gameObject.transform.position = new Vector3
				(touchObj.gameObject.transform.position.x - dis - 50f,
					gameObject.transform.position.y, 
					gameObject.transform.position.z);
		}
	}
	
	/// <summary>
	/// During a rush only Mustard pickups register, and nothing registers outside Run.
	/// </summary>
	void OnTriggerEnter2D(Collider2D touchObj) {
		if ((itemAction == TofuAction.TofuActionRush && touchObj.tag != "Mustard") ||
			GameManager.gameStatus != GameStatus.GameStatusRun)
		{
			return;
		}

		if (touchObj.tag == "Ground")
		{
			StartCoroutine(DoRun());
		}
		else if (touchObj.tag == "Mustard")
		{
			LevelEventManager.Event("get_rush");
			StartCoroutine("AddItemAction", "Mustard");
		}
		// 撞到磁鐵吸力
		else if (touchObj.tag == "Magnet")
		{
			LevelEventManager.Event("get_attact");
			StartCoroutine("AddItemAction", "Magnet");
		}
		// 撞到保護盾
		else if (touchObj.tag == "Protect")
		{
			LevelEventManager.Event("get_protect");
			StartCoroutine("AddItemAction", "Protect");
		}
		else if (touchObj.tag == "Obstacle")
		{
			resetAnim("run_001", "run_0"); // 撞到
			action = TofuAction.TofuActionRun;
		}
		else if (touchObj.tag == "obstacle_sushi" ||
			touchObj.tag == "obstacle_frog" ||
				touchObj.name.Contains("obstacle_mobile"))
		{
			resetAnim("big_jump_001", "big_jump_001"); // 大跳
			rigidbody2D.velocity = new Vector2(0, 1600);
		}
		else if (touchObj.name.Contains("obstacle_lid"))
		{
			// hit lid.
			StopCoroutine(DoRun());
			StartCoroutine(DoRun());
		}
	}
	
	/// <summary>
	/// Capsules take the same path as touched pickups. A rush capsule fixes that rush at 4 s, and
	/// DoAction restores the upgrade-based length when the rush ends.
	/// </summary>
	public void DoItemAction(string tag)
	{
		if (tag == "capsule_rush")
		{
			mustardDuration = 4;		// if get mulsta tube item.
			StartCoroutine("AddItemAction", "Mustard");
		}
		else if (tag == "capsule_attract")
		{
			StartCoroutine("AddItemAction", "Magnet");
		}
		else if (tag == "capsule_protect")
		{
			StartCoroutine("AddItemAction", "Protect");
		}
	}

	private void getMagnet()
	{
		itemAction = TofuAction.TofuActionAttract;
		isAttactBeans = true;
		magnetAction.SetActive(true);
		mustardAction.SetActive(false);
		protectAction.SetActive(false);
		magnetAction.audio.Play();
		// Stopping DoAction first makes a new pickup replace the old timer instead of ending
		// early.
		StopCoroutine("DoAction");
		StartCoroutine("DoAction", attactDuration);
	}
	
	private void getProtect()
	{
		itemAction = TofuAction.TofuActionProtect;
		protectAction.SetActive(true);
		magnetAction.SetActive(false);
		mustardAction.SetActive(false);
		Component[] sources = protectAction.GetComponents(typeof(AudioSource));
		((AudioSource)sources[0]).Play();
		StopCoroutine("DoAction");
		StartCoroutine("DoAction", protectDuration);
	}
	
	/// <summary>
	/// Rush: the character is moved to a fixed spot, made kinematic with zero gravity, locked out
	/// of jumping and run at RUSHSPEED, and flying obstacles are cleared. DoAction undoes the speed
	/// change when the timer ends.
	/// </summary>
	private void getMustard()
	{
		// update position.
		gameObject.transform.position = new Vector3(-370f, 100f, 0f);
		jumpCount = MaxJump + 1;
		rigidbody2D.isKinematic = true;
		// The normal speeds are saved only when below rush speed, so a repeat rush does not
		// overwrite them with the rush speed.
		if (GameManager.speed < GameManager.RUSHSPEED)
		{
			GameManager.lastSpeed 		 = GameManager.speed;			// memory.
			GameManager.lastBgMovespeed = GameManager.bgMovespeed;	// memory.
			GameManager.bgMovespeed = 800;
			GameManager.speed 		 = GameManager.RUSHSPEED;
		}

		isAttactBeans = true;
		protectAction.SetActive(false);
		magnetAction.SetActive(false);
		mustardAction.SetActive(true);
		tofuSprite.spriteName = tofuImageName + "run_001";
		tofuSpriteAnim.namePrefix = tofuImageName + "run_001";

		rigidbody2D.gravityScale = 0;
		itemAction = TofuAction.TofuActionRush;

		// Add rush item, will clear obstacles.
		GameController.Instance.clearFlyObstalce();

		mustardAction.audio.Play();
		StopCoroutine("DoAction");
		StartCoroutine("DoAction", mustardDuration);
	}
	
	/// <summary>
	/// Breaking the shield stops the loop sound, plays the second AudioSource on protectAction and
	/// starts its fade. DestoryProtectItem then clears the shield 0.43 s later. DoAction also uses
	/// this as the timed end of a shield.
	/// </summary>
	public void destoryProtected()
	{
		protectAction.audio.Stop();
		Component[] sources = protectAction.GetComponents(typeof(AudioSource));
		((AudioSource)sources[1]).Play();
		TweenAlpha tween = protectAction.GetComponentInChildren<TweenAlpha>();
		if (null != tween) 
		{
			tween.enabled = true;
		}
		StartCoroutine(DestoryProtectItem());
	}
	
	/// <summary>
	/// Hides the character and its effects. A hat, if present, is placed at the character and
	/// pushed right and up with force (400, 180).
	/// </summary>
	public void tofuDead()
	{
		tofuMask.SetActive(false);
		magnetAction.SetActive(false);
		mustardAction.SetActive(false);
		protectAction.SetActive(false);
		
		if (tofuHat)
		{
			tofuHat.transform.position = tofuMask.transform.position;
			tofuHat.SetActive(true);
			tofuHat.rigidbody2D.AddForce(new Vector2(400, 180));     
		}
	}
	
	private void CheckTofuOutScreenDead()
	{
		// Bounds use integer halves of the screen size: on a 960 by 640 screen the character dies
		// at x < -680 or y < -440.
		if (gameObject.transform.position.x < -(Screen.width / 2 + 200) ||
			gameObject.transform.position.y < -(Screen.height / 2 + 120))
		{
			ObscuredPrefs.SetString("DEAD_ICON_NAME", "over_dead_0");
			ObscuredPrefs.Save();
			GameController.Instance.GameFreezing(null);
			tofuMask.SetActive(false);
			magnetAction.SetActive(false);
			mustardAction.SetActive(false);
			protectAction.SetActive(false);
		}
	}
	
	private IEnumerator DestoryProtectItem()
	{
		yield return new WaitForSeconds(0.43f);
		protectAction.SetActive(false);
		itemAction = TofuAction.TofuActionRun;
	}
	
	/// <summary>
	/// Outside a rush, a pickup plays the sound, waits 0.1 s, clears any running effect with
	/// setNormal and then applies the new one. During a rush only Mustard is taken; it restarts the
	/// rush timer at once without clearing.
	/// </summary>
	private IEnumerator AddItemAction(string tag)
	{
		if (itemAction != TofuAction.TofuActionRush)
		{
			if (getAbilityAudio)
			{
				getAbilityAudio.Play();
			}
			yield return new WaitForSeconds(0.1f);
			setNormal();
			
			if (tag == "Mustard")
			{
				getMustard();
			}
			else if (tag == "Magnet")
			{
				getMagnet();
			}
			else if (tag == "Protect")
			{
				getProtect();
			}
		}
		else if (tag == "Mustard")
		{
			if (getAbilityAudio)
			{
				getAbilityAudio.Play();
			}
			getMustard();
		}
	}
	
	/// <summary>
	/// A rush end restores the speeds that getMustard saved and resets the rush length. A shield
	/// end breaks the shield through destoryProtected, and any other effect ends through setNormal.
	/// </summary>
	private IEnumerator DoAction(float time)
	{
		yield return new WaitForSeconds(time);
		if (itemAction == TofuAction.TofuActionRush)
		{
			// restore last speed.
			GameManager.bgMovespeed 	= GameManager.lastBgMovespeed;
			GameManager.speed 			= GameManager.lastSpeed;
			mustardDuration = 2 + ObscuredPrefs.GetInt("Item_Upgrade_Rush__LEVEL_KEY");
		}
		
		if (itemAction == TofuAction.TofuActionProtect)
		{
			destoryProtected();
		}
		else
		{
			setNormal();
		}
	}
	
	/// <summary>
	/// Returns to plain running under physics, with gravity 1, effects hidden and both states set
	/// to Run. It also re-arms the samurai knife.
	/// </summary>
	private void setNormal()
	{
		isFlashKnife = true;
		rigidbody2D.isKinematic = false;
		isAttactBeans = false;
		rigidbody2D.gravityScale = 1;
		resetAnim("run_001", "run_0");
		mustardAction.SetActive(false);
		magnetAction.SetActive(false);
		protectAction.SetActive(false);
		tofuMask.SetActive(true);
		action = TofuAction.TofuActionRun;
		itemAction = TofuAction.TofuActionRun;
	}
	
	private void resetAnim(string spriteName, string prefixName)
	{
		tofuSpriteAnim.loop = true;
		tofuSprite.spriteName = tofuImageName + spriteName;
		// The frame rate grows with speed as 10 + (speed - 700) / 60, truncated, so a speed of 700
		// gives 10 fps and 1300 gives 20.
		tofuSpriteAnim.framesPerSecond = 10 + (int)((GameManager.speed - 700) / 60f);
		tofuSpriteAnim.namePrefix = tofuImageName + prefixName;
		tofuSpriteAnim.Play();
	}

	private bool isFlashKnife = true;
	/// <summary>
	/// Shows the samurai slash for 0.2 s. isFlashKnife blocks another slash until DisableFlashKnife
	/// or setNormal re-arms it, and roles without a knife do nothing.
	/// </summary>
	public void flashKnife()
	{
		if (samuraiKnife && isFlashKnife)
		{
			isFlashKnife = false;
			LevelEventManager.Event("samurai_flash");
			samuraiKnife.SetActive(true);
			samuraiKnife.GetComponent<UISpriteAnimation>().Play();
			Invoke("DisableFlashKnife", .2f);
		}
	}
	
	void DisableFlashKnife() 
	{
		if (samuraiKnife )
		{
			isFlashKnife = true;
			samuraiKnife.SetActive(false);
			samuraiKnife.GetComponent<UISpriteAnimation>().ResetToBeginning();
		}
	}

    public void SaveVikingProtectCount()
    {
        if (isViking)
        {
            ObscuredPrefs.SetInt("VIKING_TOFU_PROTECT_COUNT_KEY", warriorProtectCount);
            ObscuredPrefs.Save();
        }
    }

    public int GetVikingProtectCount()
    {
        return warriorProtectCount;
    }

    /// <summary>
    /// Spends one charge when asked and never goes below 0. Counts 3, 2 and 1 pick shield_01,
    /// shield_02 and shield_03; any other count hides the shield. Relies on tofuShield, which Start
    /// creates only for the viking role.
    /// </summary>
    public void ResetVikingProtect(bool isUpdateCount)
    {
        if (isUpdateCount && warriorProtectCount > 0)
        {
            warriorProtectCount--;
        }
        UISprite shieldSprite = tofuShield.GetComponent<UISprite>();
        switch(warriorProtectCount)
        {
            case 3:
                shieldSprite.spriteName = "shield_01";
                tofuShield.SetActive(true);
                break;
            case 2:
                shieldSprite.spriteName = "shield_02";
                tofuShield.SetActive(true);
                break;
            case 1:
                shieldSprite.spriteName = "shield_03";
                tofuShield.SetActive(true);
                break;
            default:
                tofuShield.SetActive(false);
                break;
        }
    }
}
