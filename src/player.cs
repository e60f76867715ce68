/*
 * Runs a player who jumps between two side walls. Update advances one texture-frame counter, picks
 * run, jump, fall or power frames from it, and starts the jump clips on input. OnTriggerEnter
 * handles pickups, coins and enemy hits, and passes each kill to createEffectBasedOnEnemyName.
 * That method tracks a power chain in powerCount and the isBird/isSquirrel/isShuriken flags; two
 * same-type kills in a row set powerCount to 2, and Update later ends that power mode. A fatal hit
 * sets the static health to 0 and schedules stopGame and stopGameHide.
 */
using UnityEngine;

public class player : MonoBehaviour {
	public bool isLeft = true;
	private Transform thisTransform;
	public float entranceSpeed = 0.1f;
	private const int counterReset = 1;
    string InterstitialUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
    public static int health = 1;
    public float animSpeed;
	public static int counterForAds = counterReset;
	private float inverse = -1;

    public Texture[] runTextures;
    public Texture[] jumpTextures;
	public Texture[] fallTextures;
	public Texture[] powerAnimationTextures1;
	public Texture[] powerAnimationTextures2;
	public Texture[] powerAnimationTextures3;
    private Material playerMaterial;
    
    private Animation myAnimation;
    private Animation playerAnimations;

	public GameObject playAgainMenu;
    public AudioSource jumpAudio;
    public AudioSource runAudio;
    public AudioSource deathAudio;
    public AudioSource slashAudio;
    public AudioSource sqKillAudio;
    public AudioSource beeKillAudio;
    public AudioSource powerAudio;
    public AudioSource shieldAudio;
    
	public GrayscaleEffect grayEffect;

	public GameObject Tutorial;
	private int demTutorial;
	/// <summary>
	/// An already-initialised ad controller only gets its interstitial unit ID replaced when it
	/// differs; otherwise the controller is initialised with this ID.
	/// </summary>
	private void Awake() {
		if(SA_Singleton<AndroidAdMobController>.instance.IsInited){
			if(!SA_Singleton<AndroidAdMobController>.instance.InterstisialUnitId.Equals(InterstitialUnitId)){
				SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(InterstitialUnitId);
			}
		}else{
            SA_Singleton<AndroidAdMobController>.instance.Init(InterstitialUnitId);
		}
	}
	public void ShowBanner() {
		SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
	}
    public string sceneBannerId {
        get {
            return Application.loadedLevelName + "_" + name;
        }
    }
    private float runAnimationTextureCount;
    public float runAnimationTextureSpeed;
    private Vector3 target;
    public Transform shieldTransform;
    public bool dieOnce;
    private float powerScaleTime;
    private bool isShield;
    public Renderer shiledRender;
    public TextMesh myText;
    private int coin;
    public GameObject CoinHide;
    public GameObject[] particleEfects;
    private float lastCollidedTime;
    private Vector3 beforePowerPosition;
    private bool isDied;

    public Texture bird;
    public Texture shuriken;
    public Texture squirrel;
    public Material powerMat;
    public Renderer[] powerRenderers;

    private bool isBird;
    private bool isShuriken;
    private bool isSquirrel;
    public int powerCount = 0;
    public Material powerUIbackGroundMaterial;
    public Color[] powerColor;
	// Use this for initialization
	void Start () {
		// stopGame writes 1 on the first death, so the tutorial is hidden on later runs; GetInt
		// returns 0 when the key is absent.
		demTutorial = PlayerPrefs.GetInt("demTutorial");
		if(demTutorial==1 ){
			Tutorial.SetActive(false);
		}
		// Time.timeScale and the static health outlive a scene load, so both are reset for a fresh
		// run.
		Time.timeScale = 1;
        // This field and myAnimation both refer to this object's Animation component, so isPlaying
        // on either sees the jump, death and power clips.
        playerAnimations = animation;
		health =1;
		playerMaterial = renderer.material;
		myAnimation = gameObject.animation;
		myAnimation["leftToRightJump"].speed = animSpeed;
		myAnimation["rightToLeftJump"].speed = animSpeed;

		myAnimation["powerAnimation1"].speed = 0.1f;
		myAnimation["powerAnimation2"].speed = 0.1f;
		myAnimation["powerAnimation3"].speed = 0.1f;

		thisTransform = transform;
        switchOffPowerRenderes();
	}
	

    // Update is called once per frame
    void Update () {

        myText.text = ": " + Mathf.Round(coin);
      
        
        // One fractional counter indexes every texture array. It wraps to 0 once it exceeds
        // runTextures.Length-1. For example, with 4 frames, speed 10 and 0.02 s frames it climbs
        // 0.2 per frame, resets at 3.2, and rounds to at most 3. The other arrays therefore need
        // at least as many entries as runTextures.
        runAnimationTextureCount += runAnimationTextureSpeed * Time.deltaTime;
        if (runAnimationTextureCount > runTextures.Length-1)
        {
            runAnimationTextureCount = 0;
        }


		// A dead player shows only fall frames. The death clip is chosen by side (x below 0 plays
		// leftToDie) and started once via dieOnce, and the return also blocks jump input.
		if(health<=0) {
            playerMaterial.mainTexture = fallTextures[Mathf.RoundToInt(runAnimationTextureCount)];

            myAnimation["leftToDie"].speed = 0.8f;
            myAnimation["rightToDie"].speed = 0.8f;
            if (dieOnce==false) {
				if(thisTransform.position.x<0) {
					myAnimation.Play ("leftToDie");
				}else {
					myAnimation.Play ("rightToDie");
				}
				dieOnce = true;
			}
				return;
			}
        // powerCount 2 is power mode: grayscale and power audio are on, and every 2 s of level
        // time the x scale alternates sign to mirror the sprite.
        if (powerCount ==2) {
            grayEffect.enabled = true;
            powerAudio.volume = 1;
			if(Time.timeSinceLevelLoad-powerScaleTime>2) {
				thisTransform.localScale = new Vector3(7 *inverse,-10,0.3f);
				inverse *=-1;
				powerScaleTime = Time.timeSinceLevelLoad;
			}
			if(isBird) {
				playerMaterial.mainTexture = powerAnimationTextures1[Mathf.RoundToInt(runAnimationTextureCount)];
			}else if(isSquirrel) {
				playerMaterial.mainTexture = powerAnimationTextures2[Mathf.RoundToInt(runAnimationTextureCount)];
			}else if(isShuriken) {
				playerMaterial.mainTexture = powerAnimationTextures3[Mathf.RoundToInt(runAnimationTextureCount)];
			}
			// The power clip ending closes power mode. Time speed returns to 1, the icons hide,
			// the player faces as on the right wall, a held shield returns to state 1, and the
			// type flags clear so the next kill starts a new chain.
			if(!playerAnimations.isPlaying) {
				Time.timeScale =1;
                powerCount = 0;
                showPowerRenders(3);
                thisTransform.localScale = new Vector3(-7, -10, 0.3f);
				isLeft = false;
					if(isShield) {
						shieldPosition.transitionState = 1;
					}
					isBird = false;
					isSquirrel = false;
					isShuriken = false;
			}

            runAudio.Stop();
        } else {
            // x squared below 90 means |x| under about 9.49, treated as between the walls, so jump
            // frames show; at or beyond that, run frames show.
            if (Mathf.Pow(thisTransform.position.x, 2) < 90)
            {
                if (!runAudio.isPlaying)
                {
                    runAudio.Play();
                }
                playerMaterial.mainTexture = jumpTextures[Mathf.RoundToInt(runAnimationTextureCount)];
                powerAudio.volume = 0;
                grayEffect.enabled = false;
            }
            else
            {
                if (!runAudio.isPlaying)
                {
                    runAudio.Play();
                }
                playerMaterial.mainTexture = runTextures[Mathf.RoundToInt(runAnimationTextureCount)];
                powerAudio.volume = 0;

                grayEffect.enabled = false;
            }
        }
		
		if(Input.GetKeyDown(KeyCode.Space)||Input.GetKeyDown(KeyCode.Mouse0)) {
                if (health != 0)
                {
                    // A jump is refused while any clip plays, power clips included. isLeft flips
                    // at takeoff, so it names the wall being jumped to.
                    if (myAnimation.isPlaying)
                    {
                        return;
                    }
                    jumpAudio.Play();
                    if (isLeft)
                    {
                        thisTransform.localScale = new Vector3(7, -10, 0.3f);
                        playerAnimations.Play("leftToRightJump");
                        isLeft = false;
                    }
                    else
                    {
                        playerAnimations.Play("rightToLeftJump");
                        thisTransform.localScale = new Vector3(-7, -10, 0.3f);
                        isLeft = true;
                    }
                }
           
        }
        
	}

    void OnTriggerEnter(Collider c)
    {
        string colliderName = c.gameObject.name;
        string colliderTag = c.gameObject.tag;
		
		// Names are matched by substring. A held shield absorbs the next hit that would otherwise
		// kill.
		if(colliderName.Contains("shield")) {
			
			Destroy(c.gameObject);
			isShield = true;
			shiledRender.enabled = true;
            shieldPosition.transitionState = 1;
		    shieldAudio.Play();
		}
		else if(colliderTag.Contains("enemy")) {

            Destroy(c.gameObject);
            createEffectBasedOnEnemyName(colliderName, c.transform.position);
			
			// During power mode the enemy is still destroyed and its effect runs, but it cannot
			// hurt the player.
			if(powerCount>=2) {
				return;
			}
			
			// Other enemies only hurt when no clip is running, but names containing Climbing or
			// tree hurt even mid-jump.
			if(!myAnimation.isPlaying || colliderName.Contains ("Climbing") || colliderName.Contains ("tree")) {

				if(isShield) {
					shiledRender.enabled = false;
					isShield = false;
				    shieldPosition.transitionState = 0;
				}else if(health != 0) {
					health = 0;
					deadRigidBody();
					staticSpeed.scrollingSpeed = new Vector3 (0,20,0);
					Invoke("stopGame",1f);
					Invoke ("stopGameHide",3);
                    powerCount = 0;
                    showPowerRenders(3);
				    shieldPosition.transitionState = 0;
                    runAudio.Stop();
                    deathAudio.Play();

                }
		}
}
		// This check is separate from the branches above; the early return skips it for enemy hits
		// in power mode.
		if(colliderTag.Contains("coin")) {
	
			coin++;
			Destroy(c.gameObject);
		}
        Debug.Log("triggered with " + colliderName);
	}

    private void createEffectBasedOnEnemyName(string objName, Vector3 effectPosition) {
        GameObject go;
        // Each kill plays its sounds and spawns a particle removed after 1 s; the shuriken effect
        // appears at the player, the others at the enemy.
        if (objName.Contains("tree")) {
            go = Instantiate(particleEfects[0], effectPosition, Quaternion.identity) as GameObject;
            Destroy(go, 1f);

        } else if (objName.Contains("bee")) {
            slashAudio.Play();
            beeKillAudio.Play();

			// A kill of the same type as the current one sets powerCount to 2; any other type
			// resets it to 0 and becomes current. For example, with bee then bee, the first gives
			// 0 (one icon, isBird set) and the second gives 2 (three icons). While powerCount is
			// 2, the chain is frozen.
			if(powerCount!=2) {
				if(isBird) {
					powerCount =2;
				}else {
					powerCount = 0;
				}
					setTextureBasedOnID(0);
					showPowerRenders(powerCount);
						       isShuriken = false;
						       isSquirrel = false;
						       isBird = true;
				}
            go = Instantiate(particleEfects[1], effectPosition, Quaternion.identity) as GameObject;
            Destroy(go, 1f);
        } else if (objName.Contains("squaril")) {
            slashAudio.Play();
            sqKillAudio.Play();
			if(powerCount!=2) {
				if(isSquirrel) {
					powerCount = 2;

				}else {
					powerCount =0;
			    }
					setTextureBasedOnID(2);
					showPowerRenders(powerCount);
						       isShuriken = false;
						       isSquirrel = true;
						       isBird = false;
			}
            go = Instantiate(particleEfects[1], effectPosition, Quaternion.identity) as GameObject;
            Destroy(go, 1f);
        } else if (objName.Contains("ninjaShuriken")) {
            slashAudio.Play();
			if(powerCount!=2) {
				
				if(isShuriken) {
					powerCount = 2;
				}else {
					powerCount = 0;
				}
					setTextureBasedOnID(1);
					showPowerRenders(powerCount);
						isSquirrel = false;
						isShuriken = true;
						isBird = false;
			}
            go = Instantiate(particleEfects[2], thisTransform.position, Quaternion.identity) as GameObject;
            Destroy(go, 1f);
        }
			// Power mode plays the type's clip (bird 1, squirrel 2, shuriken 3), doubles time
			// speed, and moves a held shield to state 2.
			if(powerCount>=2) {
				if(isBird) {
					playerAnimations.Play("powerAnimation1");
				}
				if(isSquirrel) {
					playerAnimations.Play("powerAnimation2");
				}
				if(isShuriken) {
					playerAnimations.Play("powerAnimation3");
				}
				Time.timeScale =2;
				 if(isLeft==false) {
				        beforePowerPosition = new Vector3(-10,10,-5);
				    }else {
				       beforePowerPosition = new Vector3(10,10,-5);
				    }
					if(isShield) {
					shieldPosition.transitionState = 2;
				}
			}


    }
	public static void resetCounter() {
		counterForAds = counterReset;
	}
	/// <summary>
	/// With counterReset at 1, each call drops counterForAds from 1 to 0, which shows the
	/// interstitial and resets the counter, so every death shows an ad. isDied limits the
	/// play-again menu to one instance, and the run's coins are saved and added to TotalCoins.
	/// </summary>
	void stopGame() {
		demTutorial =1;
		PlayerPrefs.SetInt("demTutorial",demTutorial);
		counterForAds--;
		if(counterForAds<=0) {
		resetCounter();

		ShowBanner();
	       print("Show Banner Full Die");
		print ("Counter For Ads = " +counterForAds);
		}
		health = 0;
		if(isDied==false) {
			Instantiate(playAgainMenu);
		}
		isDied = true;
        CoinHide.SetActive(false);
        PlayerPrefs.SetInt("CoinEnd", coin);
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins", 0) + coin);
        print("ToTalCoin " + coin);

    }
    void stopGameHide() {
        staticSpeed.scrollingSpeed = new Vector3(0, 0, 0);
        renderer.enabled = false;
		
        showPowerRenders(3);
    }
    /// <summary>
    /// Past x 9 the body is kicked left, otherwise right. The upward push is 50, 60 or 70, because
    /// the integer Random.Range excludes 8, and both parts are scaled by deltaTime.
    /// </summary>
    void deadRigidBody() {
        rigidbody.constraints = RigidbodyConstraints.None;
		if(transform.position.x>9) {
		        rigidbody.AddForce(new Vector3(-1800, Random.Range(5,8)*10, 0) * Time.deltaTime, ForceMode.Impulse);
		}else{
				rigidbody.AddForce(new Vector3(1800, Random.Range(5,8)*10, 0) * Time.deltaTime, ForceMode.Impulse);
		}
    }

    /// <summary>
    /// Ids map as 0 bird, 1 shuriken, 2 squirrel; other ids change nothing.
    /// </summary>
    public void setTextureBasedOnID(int id) {

        switch (id) {
            case 0:
                powerMat.mainTexture = bird;
                powerUIbackGroundMaterial.SetColor("_TintColor", powerColor[0]);
                break;
            case 1:
                powerMat.mainTexture = shuriken;
                powerUIbackGroundMaterial.SetColor("_TintColor", powerColor[1]);
                break;
            case 2:
                powerMat.mainTexture = squirrel;
                powerUIbackGroundMaterial.SetColor("_TintColor", powerColor[2]);
                break;
        }
    }
    /// <summary>
    /// Ids 0 to 2 light one, two or three icons, and 3 hides all of them. Ids above 3 return early,
    /// and negative ids match no case, so the icons stay as they are.
    /// </summary>
    public void showPowerRenders(int id) {
        if (id > 3)
            return;

        switch (id) {
            case 0:
                powerRenderers[0].enabled = true;
                powerRenderers[1].enabled = false;
                powerRenderers[2].enabled = false;

                break;
            case 1:
                powerRenderers[0].enabled = true;
                powerRenderers[1].enabled = true;
                powerRenderers[2].enabled = false;

                break;
            case 2:
                powerRenderers[0].enabled = true;
                powerRenderers[1].enabled = true;
                powerRenderers[2].enabled = true;
                break;
            case 3:
                powerRenderers[0].enabled = false;
                powerRenderers[1].enabled = false;
                powerRenderers[2].enabled = false;
                break;
        }
    }
    /// <summary>
    /// Does nothing in power mode; otherwise it hides the icons and sets powerCount to -1.
    /// </summary>
    public void switchOffPowerRenderes() {
        if (powerCount == 2)
            return;

        powerRenderers[0].enabled = false;
        powerRenderers[1].enabled = false;
        powerRenderers[2].enabled = false;
        powerCount = -1;
    }

}
