/*
 * Runs one Unity scene of a two-ball game: a single surviving instance turns touches and keys into
 * jumps for a top and a bottom ball, spawns obstacle patterns on a self-repeating timer, and
 * counts points, levels and best score in PlayerPrefs. A round starts from restart or from the
 * tutorial started by showTut, runs until lost or levelPassed cancels the spawn timer, and resumes
 * through loadNextLevel or the continueTheLevel/continueTheLevel2 pair. Shared state includes the
 * topBall/bottomBall references, which are often destroyed and recreated, the counters
 * spawnedSpikeCount, levelsToPass and levelCount, and the invinsible flag. Time.timeScale is used
 * as a pause switch, so Invoke and WaitForSeconds calls stall while it is zero.
 */
using UnityEngine;
using System.Collections;

using EasyMobile;

public class gameManager : MonoBehaviour {

    /// <summary>
    /// Points at the first gameManager whose Awake ran; later copies destroy themselves, so this
    /// stays the same object across scene loads.
    /// </summary>
    public static gameManager Instance
    {
        get
        {
            return _Instance;
        }
    }

    /// <summary>
    /// Keeps one instance across scenes. A duplicate destroys itself and returns early, so only the
    /// first instance ever runs the EasyMobile runtime init below.
    /// </summary>
    void Awake()
    {
        if (_Instance == null)
        {
            Debug.Log("----init gameManager------");
            DontDestroyOnLoad(this.gameObject);
            _Instance = this;
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }
        // The IsInitialized check stops a second Init when the manager is already running.
        if (!RuntimeManager.IsInitialized())
        {
			RuntimeManager.Init();
        }
	}

	private static gameManager _Instance = null;

    /// <summary>
    /// Set only through stopAllMovement, which is reached by SendMessage on this GameObject.
    /// </summary>
    public bool stop = false;
    /// <summary>
    /// Starts at 0.1 but restart sets it to 1 through resetSpeed, and incSpeed adds 0.1 steps on
    /// top of that.
    /// </summary>
    public float speed = 0.1f;
    /// <summary>
    /// Points earned in the current level; restart and resetScore zero it, while curScore keeps the
    /// running total across levels.
    /// </summary>
    public int initScore = 0;
    /// <summary>
    /// Starts at 1 and goes up after each normal obstacle spawn. It drives the milestone check in
    /// spawnSpikes, the speed check in incSpeed and the gate in showContinueBtn.
    /// </summary>
    private int spawnedSpikeCount = 1;
    /// <summary>
    /// Points since the last reset; when it equals scoresToBecomeInvinsible the balls are enlarged
    /// and made invincible. The test is for equality, so it fires only once until the count is
    /// reset to zero.
    /// </summary>
    private int countInvinsible = 0;
    /// <summary>
    /// Normal spawns between milestones. Start adds the saved levelCount and loadNextLevel adds the
    /// new levelCount, so the gap grows each level: 20, then 21 after level 1, then 23 after level
    /// 2.
    /// </summary>
    private int levelsToPass = 20;
    private int scoresToBecomeInvinsible = 5;


    public GameObject topPos;
    public GameObject centerPos;
    public GameObject bottomPos;
    private TextMesh bestScoreValueText;

    public GameObject scoreValue;
    public GameObject bestScoreValue;
    private TextMesh scoreValueText;
    private int oldScore = 0;

    public changeLabel sceneScoreValueScript;
    public bestScoreText sceneBestScoreValueScript;
    public sceneBetScoreLabelScript bestScoreValueLabelScript;
    public scoreText sceneScoreTextValueScript;


    /// <summary>
    /// Static gate for touch input in Update; it is turned on only by enableShoot, which is always
    /// called on a delay.
    /// </summary>
    private static bool shootEnable;
    private Vector2 touchStart;
    public GameObject lostWindow;
    public GameObject fire;
    public GameObject spikePrefab;
    public GameObject spikeSpawnPos;

    public GameObject bottomSpikeSpawnPos;

    public GameObject topBallSpawnPos;
    public GameObject bottomBallSpawnPos;
    public GameObject centerSpikeSpawnPos;

    public GameObject spikeLongPrefab;
    public GameObject topMiddlePos;
    public GameObject bottomMiddlePos;
    public GameObject spikeTopBigPrefab;
    public GameObject spikeBottomBigPrefab;
    public GameObject firePos;

    public GameObject spikeB;
    private bool firstTimeOpened;
    /// <summary>
    /// Sets up the first screen: landscape-only rotation, the screen split used for touches, a
    /// paused game and the saved score labels. The game stays frozen at timeScale 0 until the
    /// player presses start.
    /// </summary>
    void Start()
    {
        adScript.showBannerAd();
        if (PlayerPrefs.HasKey("levelCount"))
        {
            levelCount = PlayerPrefs.GetInt("levelCount");
            levelsToPass += levelCount;
        }
        winText.SetActive(false);
        nextLevelBtn.SetActive(false);
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
        

        // Reserves 17.5% of the screen height at the bottom. With a 1080-pixel-high screen that is
        // 189 pixels, which gives a middle line at (1080 - 189) / 2 = 445.5 pixels, measured up
        // from the bottom edge.
        addtakesThisSpace = (Screen.height * 17.5f) / 100f;
        screenMiddlePixel = (Screen.height - addtakesThisSpace) / 2;
        shootEnable = false;
        // Freezes physics, Invoke timers and WaitForSeconds until a later pauseGame(false).
        pauseGame(true);
        firstTimeOpened = false;
        // A stored 1 means startGame has run before; a missing key reads as 0, so a new install
        // follows the first-run branch.
        if (PlayerPrefs.GetInt("firstTimeOpenedTheGame") == 1)
        {
            firstTimeOpened = true;
        }

        // On a first run the score labels and help objects are hidden and both stored scores are
        // set to zero, ready for the tutorial started from the start button.
        if (!firstTimeOpened)
        {
           disActivate();
            Debug.Log("opened first time");
            showVideoBtn.SetActive(false);
            PlayerPrefs.SetInt("oldScore", 0);
            PlayerPrefs.SetInt("currScore", 0);
            howToObject.SetActive(false);
            howToBGObject.SetActive(false);
        }

        setLabelVisibilty(false);
        initScore = 0;
        bestScoreValueText = bestScoreValue.GetComponent<TextMesh>();
        bestScoreValueText.text = PlayerPrefs.GetInt("bestScore").ToString();

        scoreValueText = scoreValue.GetComponent<TextMesh>();
        scoreValueText.text = "0";
    }



    public GameObject spike2BigPrefab;

    public GameObject milestonePrefab;
    public GameObject tutText;
    private GameObject tutTextObject;
    private int tutFase = 0;

    public GameObject centerTutSpawnPos;
    public GameObject bottomTutSpawnPos;
    public GameObject topTutSpawnPos;
    private TextMesh tutTextObjectText;
    bool added = false;
    private bool calledAlready;
    private float oldTime;
    private bool tutMode;

    /// <summary>
    /// Spawns one obstacle pattern, or the milestone once one is due, and then schedules itself
    /// again 0.7 s later. The chain ends only when the lost window is showing or when
    /// CancelInvoke("spawnSpikes") is called.
    /// </summary>
    void spawnSpikes()
    {
        if (nextIsMilestone)
        {


            // Places the milestone at the spike spawn x, halfway between the two ball spawn
            // heights, at z = -7.
            Vector3 pos = new Vector3(spikeSpawnPos.transform.position.x, (topBallSpawnPos.transform.position.y + bottomBallSpawnPos.transform.position.y) / 2, -7);

            milestone = Instantiate(milestonePrefab, pos, milestonePrefab.transform.rotation) as GameObject;
            // Tints the milestone mesh and its particle child with the top ball's colour, so a
            // topBall must exist at this point.
            milestone.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = topBall.GetComponent<MeshRenderer>().material.color;
            milestone.transform.GetChild(1).transform.GetChild(0).GetComponent<ParticleRenderer>().material.color = topBall.GetComponent<MeshRenderer>().material.color;
            nextIsMilestone = false;
            milestoneNumber++;
            incSpeed();

        }
        else
        {
            
            // The int overload of Random.Range leaves out the upper bound, so a is 1 to 5 and each
            // of the five cases is picked with equal chance.
            int a = Random.Range(1, 6);
			switch (a) {
			case 1:
                Instantiate(spikePrefab, spikeSpawnPos.transform.position, spikePrefab.transform.rotation);
                Instantiate(spikeBottomBigPrefab, bottomMiddlePos.transform.position, spikeBottomBigPrefab.transform.rotation);
                added = false;
                break;
			case 2:
                Instantiate(spikePrefab, bottomSpikeSpawnPos.transform.position, spikePrefab.transform.rotation);
                Instantiate(spikeTopBigPrefab, topMiddlePos.transform.position, spikeTopBigPrefab.transform.rotation);
                added = false;
                break;
            case 3:
                    Instantiate(spikePrefab, spikeSpawnPos.transform.position, spikePrefab.transform.rotation);
                    Instantiate(spikeB, bottomSpikeSpawnPos.transform.position, spikeB.transform.rotation);
                    added = false;
                    break;
            case 4:
                    Instantiate(spike2BigPrefab, centerSpikeSpawnPos.transform.position, spike2BigPrefab.transform.rotation);
                    added = false;
                    break;
            case 5:
                    Instantiate(spikeLongPrefab, centerSpikeSpawnPos.transform.position, spikePrefab.transform.rotation);
                    added = false;
                    break;
			}
            // The test runs before the increment. With levelsToPass 20, the 20th normal spawn sets
            // the flag and the next call places the milestone, when spawnedSpikeCount has already
            // reached 21.
            if (spawnedSpikeCount % levelsToPass == 0)
            {
                nextIsMilestone = true;
            }
            spawnedSpikeCount++;

            
        }
        // The reschedule depends on the lost window, so a chain stops by itself once the player
        // has lost.
        if (!lostWindow.activeSelf)
            Invoke("spawnSpikes", 0.7f);
    }

    public GameObject topBall;
    public GameObject bottomBall;
    public GameObject topBallPrefab;
    public GameObject bottomBallPrefab;
    public gameCenter guiAndroidGameCenterScript;
    private int levelCount;

    /// <summary>
    /// Screen y, in pixels from the bottom, that splits a tap between the top and bottom ball; set
    /// once in Start.
    /// </summary>
    private float screenMiddlePixel;
    private float addtakesThisSpace;

    public GameObject startGamePrefab;
    private GameObject startGameBtn;

    public GameObject howToObject;
    public GameObject howToBGObject;

    private bool fullScreenGameMode;
    public GameObject creditsWindow;
    public GameObject noads;
    public GameObject noadsBG;


    /// <summary>
    /// Counts milestones placed since the last restart; restart sets it back to zero.
    /// </summary>
    private int milestoneNumber = 0;
    private bool nextIsMilestone = false;

    public SoundController SCScript;
    public toggleFade toggleFadeScript;
    public Camera Cam;


    /// <summary>
    /// Lets the two-finger jump play its sound only once until the second touch ends.
    /// </summary>
    bool callOnce = true;

	/// <summary>
	/// Each frame handles key shortcuts, then tapped UI colliders, then touch jumps when shooting
	/// is on, and last updates merged from the distance between the balls.
	/// </summary>
	void Update () {

		// GetKey is true on every frame the key is held, so holding W or S jumps again each frame.
		if(Input.GetKey(KeyCode.W)){
			swipedDown();
		}
		if(Input.GetKey(KeyCode.S)){
			swipedUp();
		}

		if(Input.GetKeyUp(KeyCode.Z) ) {
			continueTheLevel();
		}
		if(Input.GetKeyUp(KeyCode.X) ) {
		}
		if(Input.GetKeyUp(KeyCode.C) ) {
		}
				
		// Called before the touch code, so a tap on a UI collider is handled before any jump on
		// the same frame.
		TapSelect();
		
		if(shootEnable){
			
			
			// A single finger acts only in the Began phase, so one tap gives one jump. The
			// tutorial checks match phase 1 to the top half and phase 2 to the bottom half.
			if( Input.touchCount == 1){
					
					
					Touch touch = Input.touches[0];

					switch(touch.phase) {
                        case TouchPhase.Began:

    						touchStart = touch.position;
						
    						if(!lostWindow.active ){
    							// Touch y counts up from the bottom edge, so a value above
    							// screenMiddlePixel is a tap on the upper part of the screen,
    							// which moves the top ball.
    							if( touchStart.y > screenMiddlePixel){
    
    								SCScript.jumpSound();
    								swipedDown();
    								if(tutMode && tutFase == 1)
    								{
    									
    									oldTime = Time.realtimeSinceStartup;
    									FadeOut(1.6f);
    								}
    							}
    							else{
    								if(tutMode && tutFase == 2)
    								{
    									oldTime = Time.realtimeSinceStartup;
    									FadeOut(1.6f);
    								}
    								SCScript.jumpSound();
    								swipedUp();
    							}
						}
						break;
					}
			}
			else if(Input.touchCount == 2  && !lostWindow.active){
				if(tutMode && tutFase == 3){
					// Setting phase 4 here, not 3 + 1, means the next deleteTutText call goes
					// straight to phase 5.
					tutFase = 4;
					oldTime = Time.realtimeSinceStartup;
					FadeOut(1.6f);
				}
				if(callOnce){
					SCScript.jumpSound();
					callOnce = false;
				}
				swipedDown();
				swipedUp();
				// Only the second touch's phase is read, so lifting the first finger while the
				// second stays down does not re-arm the sound.
				Touch touch = Input.touches[1];
					switch(touch.phase) {
						case TouchPhase.Ended:
						callOnce = true;
                        break;
					}
				}
				else{
					
				}
					
			}
	        // merged is true while the balls are less than 3 world units apart. Only bottomBall is
	        // tested for null before topBall is read.
	        if (bottomBall)
	        {
	            float dist = Vector3.Distance(bottomBall.transform.position, topBall.transform.position);
	            if (dist < 3f)
	            {
	                merged = true;
	            }
	            else
	            {
	                merged = false;
	            }
	        }
		}


    /// <summary>
    /// Reached through SendMessage("stopAllMovement", flag), which calls the method of that name on
    /// every component of this GameObject.
    /// </summary>
    void stopAllMovement(bool flag)
    {
        stop = flag;
    }

    /// <summary>
    /// Zeroes only the per-level points and their two labels; curScore and the score TextMesh are
    /// cleared by resetGame.
    /// </summary>
    public void resetScore()
    {
        initScore = 0;
        sceneScoreValueScript.changeSceneScoreValue(initScore.ToString());
        sceneScoreTextValueScript.changeScoreValue(initScore.ToString());
    }

    /// <summary>
    /// Adds one point. The per-level count goes up by 1, while the total goes up by 1 + levelCount,
    /// so at levelCount 2 each point adds 3. The best score is updated from the new total.
    /// </summary>
    public void addScore()
    {
        initScore++;
        countInvinsible++;
        sceneScoreValueScript.changeSceneScoreValue(initScore.ToString());
        // The score labels use curScore, and calcBestScore parses scoreValueText, so both must be
        // updated before the call below.
        curScore += (1 + levelCount);
        sceneScoreTextValueScript.changeScoreValue(curScore.ToString());
        scoreValueText.text = curScore.ToString();
        spawnScoreValue();
        
        calcBestScore();
        // On the fifth point the balls grow. If shields are active, one shield is also added and
        // saved.
        if (countInvinsible == scoresToBecomeInvinsible)
        {
            bigBallSize();
            if (shieldLivesScr.isShieldActiveFunc())
            {
                shieldCount++;
                PlayerPrefs.SetInt("shieldCount", shieldCount);
                shieldNumText.GetComponent<TextMesh>().text = shieldCount.ToString();
            }
        }
    }

    /// <summary>
    /// Sets the enlarged state: invincible and scale 1.2. restart and disableInvinsibleness bring
    /// the normal scale back to 0.5. Both balls must exist.
    /// </summary>
    void bigBallSize()
    {
        invinsible = true;
        float ballScale = 1.2f;
        topBall.GetComponent<Transform>().localScale = new Vector3(ballScale, ballScale, ballScale);
        bottomBall.GetComponent<Transform>().localScale = new Vector3(ballScale, ballScale, ballScale);
    }

    /// <summary>
    /// Saves the new level number at once, so Start picks it up on the next launch. It then stops
    /// the round and destroys both balls.
    /// </summary>
    void levelPassed()
    {
        levelCount++;
        PlayerPrefs.SetInt("levelCount", levelCount);
        showWinWindow();
        
        checkAchi();
        Fabric.Answers.Answers.LogCustom("you passed the level", new System.Collections.Generic.Dictionary<string, object> { { "level number", levelCount } });
        
        
        showMilestoneParticles();
    }

    /// <summary>
    /// Each threshold is an exact match, so an achievement is unlocked only on the level that
    /// reaches it.
    /// </summary>
    void checkAchi()
    {
        if (levelCount == 10)
        {
            gamecenterScript.UnlockAchievement("newbie");
        }
        else if (levelCount == 50)
        {
            gamecenterScript.UnlockAchievement("beginner");
        }
        else if (levelCount == 100)
        {
            gamecenterScript.UnlockAchievement("intermediate");
        }
        else if (levelCount == 200)
        {
            gamecenterScript.UnlockAchievement("talented");
        }
        else if (levelCount == 500)
        {
            gamecenterScript.UnlockAchievement("master");
        }
        else if (levelCount == 1000)
        {
            gamecenterScript.UnlockAchievement("champion");
        }
        else if (levelCount == 2000)
        {
            gamecenterScript.UnlockAchievement("experienced");
        }
        else if (levelCount == 5000)
        {
            gamecenterScript.UnlockAchievement("advanced");
        }
        else if (levelCount == 10000)
        {
            gamecenterScript.UnlockAchievement("expert");
        }
        else if (levelCount == 15000)
        {
            gamecenterScript.UnlockAchievement("hardcore");
        }
    }

    void handleShieldLives()
    {
        shieldLivesScr.decreaseLife();
    }
    /// <summary>
    /// Turns off each ball's first child before destroying the ball.
    /// </summary>
    void showMilestoneParticles()
    {
        topBall.transform.GetChild(0).gameObject.SetActive(false);
        bottomBall.transform.GetChild(0).gameObject.SetActive(false);
        Destroy(topBall);
        Destroy(bottomBall);
    }

    /// <summary>
    /// Ends the round: movement stops, the spawn chain is cancelled, and the win text and
    /// next-level button are shown.
    /// </summary>
    void showWinWindow()
    {
        transform.SendMessage("stopAllMovement", true);
        winText.GetComponent<TextMesh>().text = "You've passed\n level " + levelCount;
        CancelInvoke("spawnSpikes");
        nextLevelBtn.SetActive(true);
        winText.SetActive(true);
    }

    /// <summary>
    /// Starts the next level. levelCount was already raised in levelPassed, so the gap between
    /// milestones grows by the new level number before restart rebuilds the scene.
    /// </summary>
    void loadNextLevel()
    {
        levelsToPass += levelCount;
        transform.SendMessage("stopAllMovement", false);
        nextLevelBtn.SetActive(false);
        winText.SetActive(false);
        restart();
        Debug.Log("levelCount=" + levelCount);
        handleShieldLives();
        resetScore();
    }

    public GameObject bg1;

    /// <summary>
    /// Resets the next-level button colour to white, then picks a ball, background and spike
    /// palette from levelCount; only the level-3 palette turns it black.
    /// </summary>
    void changeTheme()
    {
        nextLevelBtn.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = Color.white;
        // Below level 5 each level has its own palette. Levels 2 and 4 use the palettes that the
        // modulo branch gives to indexes 4 and 2.
        if (levelCount < 5)
        {
            if (levelCount == 0)
            {
                changeGameColor(new Color32(255, 129, 0, 255), new Color32(89, 74, 180, 255), new Color32(4, 217, 255, 255));
            }
            if (levelCount == 1)
            {
                changeGameColor(new Color32(29, 45, 140, 159), new Color32(53, 193, 254, 255), new Color32(255, 133, 254, 255));
            }
            if (levelCount == 4)
            {
                changeGameColor(new Color32(187, 88, 255, 255), new Color32(66, 155, 151, 255), new Color32(255, 231, 89, 255));
                bg3.GetComponent<MeshRenderer>().material.color = new Color32(148, 220, 198, 255);
            }
            if (levelCount == 3)
            {
                changeGameColor(new Color32(255, 255, 0, 255), new Color32(119, 119, 119, 0), new Color32(227, 25, 37, 255));
                bg3.GetComponent<MeshRenderer>().material.color = new Color32(43, 36, 52, 255);
                nextLevelBtn.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = Color.black;
            }
            if (levelCount == 2)
            {
                changeGameColor(new Color32(0, 159, 255, 255), new Color32(0, 0, 0, 255), new Color32(255, 128, 56, 255));
                bg3.GetComponent<MeshRenderer>().material.color = new Color32(255, 255, 255, 255);
            }

        }
        else
        {
            // From level 5 on the palette repeats every five levels, so level 7 gives index 2.
            paletteIndex = levelCount % 5;
            if (paletteIndex == 0)
            {
                changeGameColor(new Color32(255, 129, 0, 255), new Color32(89, 74, 180, 255), new Color32(4, 217, 255, 255));
            }
            if (paletteIndex == 1)
            {
                changeGameColor(new Color32(29, 45, 140, 159), new Color32(53, 193, 254, 255), new Color32(255, 133, 254, 255));
            }
            if (paletteIndex == 2)
            {
                changeGameColor(new Color32(187, 88, 255, 255), new Color32(66, 155, 151, 255), new Color32(255, 231, 89, 255));
                bg3.GetComponent<MeshRenderer>().material.color = new Color32(148, 220, 198, 255);
            }
            if (paletteIndex == 3)
            {
                changeGameColor(new Color32(255, 255, 0, 255), new Color32(119, 119, 119, 0), new Color32(227, 25, 37, 255));
                bg3.GetComponent<MeshRenderer>().material.color = new Color32(43, 36, 52, 255);
                nextLevelBtn.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = Color.black;
            }
            if (paletteIndex == 4)
            {
                changeGameColor(new Color32(0, 159, 255, 255), new Color32(0, 0, 0, 255), new Color32(255, 128, 56, 255));
                bg3.GetComponent<MeshRenderer>().material.color = new Color32(255, 255, 255, 255);
            }
        }
    }
    /// <summary>
    /// Copies the shown score into scoreValueText before the best-score check, because
    /// calcBestScore parses that text.
    /// </summary>
    public void calculateScore()
    {
        scoreValueText.text = sceneScoreTextValueScript.getSceneScoreValue();
        calcBestScore();
    }

    /// <summary>
    /// Saves the parsed score as currScore and keeps the larger of it and the stored bestScore. The
    /// text must hold a whole number or int.Parse throws.
    /// </summary>
    void calcBestScore()
    {
        int score = int.Parse(scoreValueText.text);


        PlayerPrefs.SetInt("currScore", score);

        oldScore = PlayerPrefs.GetInt("bestScore");
        if (oldScore < score)
        {
            PlayerPrefs.SetInt("bestScore", score);
            bestScoreValueText.text = score.ToString();

        }
        else
        {
            bestScoreValueText.text = oldScore.ToString();

            PlayerPrefs.SetInt("bestScore", oldScore);
        }
    }

    public void resetSpeed()
    {
        speed = 1f;
    }
    /// <summary>
    /// Only a milestone spawn calls this, and speed rises by 0.1 only when spawnedSpikeCount is a
    /// multiple of 20 at that moment.
    /// </summary>
    public void incSpeed()
    {

        if (spawnedSpikeCount % 20 == 0)
        {
            speed += 0.1f;
        }
    }


    int paletteIndex;
    private GameObject milestone;
    /// <summary>
    /// Casts a ray from the pointer on the frame the button goes down and acts on the name of the
    /// collider hit. Each name is tested on its own, not with else-if.
    /// </summary>
    private void TapSelect()
    {
        
        RaycastHit hit;
        Ray ray = Cam.ScreenPointToRay(Input.mousePosition);
        // Only one collider, the nearest one hit, is checked per click.
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit))
        {
                if (hit.collider.name == "rankBG")
                { submit();  }
                if (hit.collider.name == "continueBg")
                {
                    continueGameWasPressed();
                }
                if (hit.collider.name == "shieldBG")
                {
                openStoreShield();
                }
                if (hit.collider.name == "shareBG")
                {
                    openShareWindow();
                }
                if (hit.collider.name == "startBG")
                {

                    // A first start runs the tutorial. Later starts rebuild the round: restart
                    // clears the scene and spawns, resetGame zeroes the total, and
                    // pauseGame(false) lets the timers run.
                    if (!firstTimeOpened)
                    {
                        showTut();
                        startGame();
                    }
                    else
                    {
                        // Removes the start button made by showStartGameBTN at the end of the
                        // tutorial, if it is still there.
                        if (startGameBtn)
                        {
                            Destroy(startGameBtn);
                        }
                        lostWindow.active = false;
                        startGame();
                        restart();
                        resetGame();
                        tutMode = false;
                        pauseGame(false);
                        bestScoreValue.SetActive(true);
                        scoreValue.SetActive(true);
                        bestScoreLab.SetActive(true);
                        // Touch jumps begin 0.4 s later, so the tap that pressed start does not
                        // also jump.
                        Invoke("enableShoot", 0.4f);

                    }
                }
                if (hit.collider.name == "noAdsBG")
                {
                    GameObject.Find("StoreEvents").SendMessage("removeAds");
                }
                if (hit.collider.name == "restoreBG")
                {
                    GameObject.Find("StoreEvents").SendMessage("restore");
                }
                if (hit.collider.name == "rateBG")
                {
                    openRateWindow();
                }
                if (hit.collider.name == "creditsBG")
                {
                    openCredits();
                }
                if (hit.collider.name == "achiBG")
                {
                    openAchi();
                }
                if (hit.collider.name == "xBG")
                {
                    creditsWindow.active = false;
                    lostWindow.active = true;
                }
                if (hit.collider.name == "xStoreBG")
                {
                    closeStoreShield();
                    lostWindow.active = true;
                }
                if (hit.collider.name == "nextLevelBtn")
                {
                    loadNextLevel();
                }
                if (hit.collider.name == "btn1Store")
                {
                    btn1StoreWasPressed();
                }
                if (hit.collider.name == "btn2Store")
                {
                    btn2StoreWasPressed();
                }
                if (hit.collider.name == "btn3Store")
                {
                    btn3StoreWasPressed();

                }
                


            }
        }

    void openShareWindow()
    {
        shareScr.ShareText();
    }

    void openAchi()
    {
        gamecenterScript.ShowAchievementUI();
    }

    public void giveOneLife()
    {
        shieldLivesScr.increaseLife();
    }

    public void boughtFullLife()
    {
        shieldLivesScr.activateFullShield();
    }
    public void boughtForever()
    {
        shieldLivesScr.activateForever();
    }
    void btn1StoreWasPressed()
    {
        adScript.ShowRewardedAd("oneLife");
    }
    void btn2StoreWasPressed()
    {
        iapPurchaeScr.BuyConsumableFullLife();
    }
    void btn3StoreWasPressed()
    {
        iapPurchaeScr.BuyNonConsumable();
    }
    /// <summary>
    /// Asks the ad script about a rewarded video only after more than 10 spikes; the count starts
    /// at 1, so that takes at least 10 normal spawns.
    /// </summary>
    void showContinueBtn()
    {
        Debug.Log("spike count=" + spawnedSpikeCount);
        if (spawnedSpikeCount > 10)
        {
            adScript.checkIfRewardedVidoeIsAvailable();
        }
    }

    void openStoreShield()
    {
        storeWindow.SetActive(true);
    }
    void closeStoreShield()
    {
        storeWindow.SetActive(false);
        shieldLivesScr.updateInfo();
        shieldLivesScr.updateState();
    }

    /// <summary>
    /// Acts on the top ball. When estcontact returns false, the instance is replaced with a new one
    /// from the prefab, keeping only its position and scale.
    /// </summary>
    void swipedDown()
    {
        
		if( topBall){

			topBall.GetComponent<topBallScript>().setValues(true);
			// The new instance is put back into topBall, so every other reference to the old
			// object now points to a destroyed one.
			if(!topBall.GetComponent<topBallScript>().estcontact()){
				Vector3 pos = topBall.transform.position;
				Vector3 scale = topBall.transform.localScale;

				Destroy(topBall);
				topBall = Instantiate(topBallPrefab, pos, topBallPrefab.transform.rotation) as GameObject;
                topBall.transform.localScale = scale;
            }
		}
	}
	/// <summary>
	/// Same as swipedDown, but for the bottom ball and its bottomBallScript.
	/// </summary>
	void swipedUp(){
		if( bottomBall){
			bottomBall.GetComponent<bottomBallScript>().setValues(true);
			if(!bottomBall.GetComponent<bottomBallScript>().estcontact()){
				
				Vector3 pos = bottomBall.transform.position;
                Vector3 scale = bottomBall.transform.localScale;
				Destroy(bottomBall);
				bottomBall = Instantiate(bottomBallPrefab, pos, bottomBallPrefab.transform.rotation) as GameObject;
                bottomBall.transform.localScale = scale;
            }
		}
	}
    GameObject spawnedSpike;

    /// <summary>
    /// Logs the current and best score texts, then asks for the rewarded video tagged "continue".
    /// </summary>
    void continueGameWasPressed()
    {
        Fabric.Answers.Answers.LogCustom("watch video to continue -  btn  was pressed", new System.Collections.Generic.Dictionary<string, object> { { "current  score", scoreValue.GetComponent<TextMesh>().text },{ "best  score", bestScoreValue.GetComponent<TextMesh>().text } });
        Debug.Log("cont");
        showRVAds();
    }

    void showRVAds()
    {
        adScript.ShowRewardedAd("continue");

    }

    public GameObject winText;

    public GameObject nextLevelBtn;

	/// <summary>
	/// First half of continuing after a loss: clears the windows and fire, unpauses, respawns both
	/// balls at their start points and removes the spike nearest each one. Movement and spawning
	/// resume in continueTheLevel2.
	/// </summary>
	public void continueTheLevel(){
        winText.SetActive(false);
        nextLevelBtn.SetActive(false);
        lostWindow.SetActive(false);
		fire.active = false;
		fire.transform.position = firePos.transform.position;
		pauseGame(false);
		Destroy(topBall);
		Destroy(bottomBall);
		topBall = Instantiate(topBallPrefab, topBallSpawnPos.transform.position, topBallPrefab.transform.rotation) as GameObject;
        bottomBall = Instantiate(bottomBallPrefab, bottomBallSpawnPos.transform.position, bottomBallPrefab.transform.rotation) as GameObject;

        // Each call destroys the spike nearest the new ball, so a continued round does not begin
        // with an obstacle right beside a ball.
        detectTheNearestSpike(topBall);
        detectTheNearestSpike(bottomBall);

        otchet.SetActive(true);

    }
    /// <summary>
    /// Second half of continuing: it turns on touch and movement and starts a new spawn chain.
    /// </summary>
    public void continueTheLevel2()
    {
        
        enableShoot();
        
        transform.SendMessage("stopAllMovement", false);
        // CancelInvoke comes first so that only one self-repeating spawn chain runs.
        CancelInvoke("spawnSpikes");
        Invoke("spawnSpikes", 0.7f);

    }
    /// <summary>
    /// Rebuilds a round. It resets counters, speed and score, clears the scene, spawns fresh balls
    /// and the first obstacle, applies the level palette and restores any saved shields.
    /// </summary>
    void restart(){
        Fabric.Answers.Answers.LogCustom("restart btn  was pressed");
            
        countInvinsible = 0;
        sceneBestScoreValueScript.changeBestScoreValue(PlayerPrefs.GetInt("bestScore").ToString());
        nextIsMilestone = false;
        milestoneNumber = 0;
        resetSpeed();
        // SendMessage calls resetScore on every component of this GameObject, including this one.
        transform.SendMessage("resetScore");
        gameMode();
        // Set back to 1 before spawnSpikes, so the milestone count starts fresh each round.
        spawnedSpikeCount = 1;
        setLabelVisibilty(true);
        SCScript.LevelMusicSound();
        // Destroys the old balls before the new ones are put into topBall and bottomBall.
        cleanTheScene();

        topBall = Instantiate(topBallPrefab, topBallSpawnPos.transform.position, topBallPrefab.transform.rotation) as GameObject;
        bottomBall = Instantiate(bottomBallPrefab, bottomBallSpawnPos.transform.position, bottomBallPrefab.transform.rotation) as GameObject;

        resetScore();
        
        transform.SendMessage("stopAllMovement", false);
        // Starts the self-repeating spawn chain; the first pattern appears at once.
        spawnSpikes();
        
        invinsible = false;
        topBall.GetComponent<Transform>().localScale = new Vector3(0.5f, 0.5f, 0.5f);
        bottomBall.GetComponent<Transform>().localScale = new Vector3(0.5f, 0.5f, 0.5f);
        
        winText.SetActive(false);
        nextLevelBtn.SetActive(false);
        // Runs after the new balls exist, so their shared material gets the palette's ball colour.
        changeTheme();
        Debug.Log("levelsToPass=" + levelsToPass);

        // With shields active, a saved shield count above zero starts the round enlarged and
        // invincible.
        if (shieldLivesScr.isShieldActiveFunc())
        {
            shieldCount = PlayerPrefs.GetInt("shieldCount");
            shieldNumText.GetComponent<TextMesh>().text = shieldCount.ToString();
            if (shieldCount > 0)
            {
                bigBallSize();
                invinsible = true;
            }
        }
    }

    /// <summary>
    /// Creates both balls at the given positions and starts the shield and invincibility check.
    /// </summary>
    public void spawnBalls(Vector3 topPos, Vector3 botPos)
    {
        Debug.Log("bothhhh");
        topBall = Instantiate(topBallPrefab, topPos, topBallPrefab.transform.rotation) as GameObject; 
        bottomBall = Instantiate(bottomBallPrefab, botPos, bottomBallPrefab.transform.rotation) as GameObject; 

        StartCoroutine("disableInvinsibleness");
        

    }
    public void spawnBallBottom(Vector3 botPos)
    {
        Debug.Log("bott");
        bottomBall = Instantiate(bottomBallPrefab, botPos, bottomBallPrefab.transform.rotation) as GameObject;

        StartCoroutine("disableInvinsibleness");

       
    }
    public void spawnBallTop(Vector3 topPos)
    {
        Debug.Log("upp");
        topBall = Instantiate(topBallPrefab, topPos, topBallPrefab.transform.rotation) as GameObject;
        
        StartCoroutine("disableInvinsibleness");
        

    }

	/// <summary>
	/// Settles invincibility after a ball respawns. With shields active it uses up one shield and
	/// keeps the balls large while any shields are left. Without shields it shrinks the balls and
	/// clears invinsible after 0.2 s.
	/// </summary>
	IEnumerator disableInvinsibleness() {
        Debug.Log("invinsible=" + invinsible);


        // Calls that start while an earlier one is still running see a count above 1 and skip the
        // shield logic. Each call sets the count back to 0 after its last 0.2 s wait.
        bothWasCalled++;
        if (bothWasCalled == 1)
        {
            
        // Example: with 2 shields, one is used and the balls stay large. With 1, it drops to 0,
        // the balls shrink, and invincibility ends 0.1 s later.
        if (shieldLivesScr.isShieldActiveFunc())
        {
            if (shieldCount > 0)
            {
                shieldCount--;
                PlayerPrefs.SetInt("shieldCount", shieldCount);
                shieldNumText.GetComponent<TextMesh>().text = shieldCount.ToString();
                yield return new WaitForSeconds(0.1F);
            }
            if(shieldCount > 0)
            {
                bigBallSize();
            }
            if (shieldCount == 0)
            {
                Instance.topBall.GetComponent<Transform>().localScale = new Vector3(0.5f, 0.5f, 0.5f);
                Instance.bottomBall.GetComponent<Transform>().localScale = new Vector3(0.5f, 0.5f, 0.5f);
                yield return new WaitForSeconds(0.1F);
                Instance.invinsible = false;
            }
        }
        else
        {
            // The wait before clearing invinsible keeps the newly spawned balls invincible for 0.2
            // s, and countInvinsible restarts the five-point count.
            Instance.topBall.GetComponent<Transform>().localScale = new Vector3(0.5f, 0.5f, 0.5f);
            Instance.bottomBall.GetComponent<Transform>().localScale = new Vector3(0.5f, 0.5f, 0.5f);
            yield return new WaitForSeconds(0.2F);
            Instance.invinsible = false;
            countInvinsible = 0;
        }
        }
        // WaitForSeconds uses scaled time, so this reset does not happen while the game is paused.
        yield return new WaitForSeconds(0.2F);
        bothWasCalled = 0;
    }

    /// <summary>
    /// Shows or hides all three score labels and the best-score label object together.
    /// </summary>
    void setLabelVisibilty(bool fl)
    {
        sceneScoreValueScript.toogleVisibility(fl);
        sceneBestScoreValueScript.toogleVisibility(fl);
        sceneScoreTextValueScript.toogleVisibility(fl);
        bestScoreLabel.SetActive(fl);
    }
	/// <summary>
	/// Ends a round at pos: offers the continue video, switches music, saves the score, stops
	/// movement, shows the lost window, places the fire effect at pos and destroys both balls.
	/// </summary>
	void lost(Vector3 pos){
        // Runs before the balls are destroyed and reads spawnedSpikeCount for this round.
        showContinueBtn();
        SCScript.BackgroundMusicSound();
        SCScript.loseSound();
        calculateScore();
        setLabelVisibilty(false);
        transform.SendMessage("stopAllMovement", true);
        lostWindow.active = true;
        // Moves the fire 2 units toward negative z from where the loss happened.
        pos.z -= 2f;
        fire.transform.position = pos;
        fire.active = true;


        CancelInvoke("spawnSpikes");

        Destroy(topBall);
        Destroy(bottomBall);
        
        // Runs after calculateScore, because it reads the best score from the label that
        // calculateScore updates.
        submitScoreToleaderboard();

        // The rate prompt comes only after level 11 and at most once, since openRateMeWindow saves
        // its key before showing the popup.
        if (levelCount > 11)
        {
            if (!PlayerPrefs.HasKey("showedRateMe"))
            {
                openRateMeWindow();
            }
        }
       
        Fabric.Answers.Answers.LogCustom("you lost the game");
    }
    /// <summary>
    /// Saves showedRateMe before showing the popup, so the prompt is never shown again, whatever
    /// the player answers.
    /// </summary>
    void openRateMeWindow()
    {
        PlayerPrefs.SetInt("showedRateMe", 1);
        Fabric.Answers.Answers.LogCustom("showed rate me window");
        // Display the alert popup
        var popup = NativeUI.ShowTwoButtonAlert(
            "Thanks for playing.",
            "Would you be willing to rate us in the google play store?",
            "No Thanks",
            "Yes!"
        );

        if (popup != null)
        {
            popup.OnComplete += OnAlertComplete;
        }
    }

    /// <summary>
    /// The index follows the order of the buttons: 0 is "No Thanks" and 1 is "Yes!".
    /// </summary>
    void OnAlertComplete(int buttonIndex)
    {

        bool cancelled = buttonIndex == 0;
        bool doneIt = buttonIndex == 1;


        if (cancelled)
        {
            noRatePressed();
        }
        if (doneIt)
        {
            yesRatePressed();
        }

    }

    public void yesRatePressed()
    {
        Fabric.Answers.Answers.LogCustom("yes i will rate btn was pressed");
        Debug.Log("yes rated");
        gameURL();

    }

    public void noRatePressed()
    {
        Fabric.Answers.Answers.LogCustom("no i will NOT rate btn was pressed");
    }


    void openRateWindow()
    {
        Fabric.Answers.Answers.LogCustom("rate btn  was pressed");
        gameURL();
    }
	void gameURL(){
        Application.OpenURL("market://details?id=com.zenteza.fireballsbvsb");
	}
	/// <summary>
	/// Reports the best score shown in the label. The label must hold a whole number or int.Parse
	/// throws.
	/// </summary>
	void submitScoreToleaderboard(){
        Fabric.Answers.Answers.LogCustom("my best score", new System.Collections.Generic.Dictionary<string, object> { { "amount", int.Parse(bestScoreValue.GetComponent<TextMesh>().text) } });
        gamecenterScript.ReportScore(int.Parse(bestScoreValue.GetComponent<TextMesh>().text));

    }

    /// <summary>
    /// Time scale 0 stops physics, Invoke timers and WaitForSeconds. Time.realtimeSinceStartup,
    /// used for oldTime, keeps running.
    /// </summary>
    void pauseGame(bool flag){
		if(flag){
        	Time.timeScale = 0.0f;
		}
		else{
			Time.timeScale= 1.0f;
		}
	}
    
	/// <summary>
	/// Removes both balls, the latest milestone and every spike, then hides the fire and moves it
	/// back to firePos. The ball fields still hold destroyed objects until the caller sets new
	/// ones.
	/// </summary>
	void cleanTheScene()
	{
        if (topBall)
        {
            Destroy(topBall);
        }
        if (bottomBall)
        {
            Destroy(bottomBall);
        }
        if (milestone)
        {
            Destroy(milestone);
        }
		// Only objects tagged "spike" are removed here. Milestones are removed through milestone,
		// which holds only the latest one.
		GameObject[] destroyAll = GameObject.FindGameObjectsWithTag("spike");
		foreach (GameObject i in destroyAll) {
            Destroy(i);
		}

        fire.active = false;
        fire.transform.position = firePos.transform.position;
    }
    void submit()
    {
        Debug.Log("rank");
        Fabric.Answers.Answers.LogCustom("rank btn  was pressed");
        gamecenterScript.ShowLeaderboardUI();
    }

    /// <summary>
    /// Hides the score value, best score and best-score label objects.
    /// </summary>
    void disActivate()
    {
        Debug.Log("disactiv");
        bestScoreValue.SetActive(false);
        scoreValue.SetActive(false);
        bestScoreLab.SetActive(false);
        
        
    }

    /// <summary>
    /// Shows the text for the current tutorial phase. Phase 1 keeps the prefab's own text, phase 4
    /// spawns nothing, and phase 5 also schedules the start button.
    /// </summary>
    void tutorial()
    {
        shieldNumText.transform.parent.gameObject.SetActive(false);
        if (tutFase == 1)
        {

            // Only the newest text object is kept in tutTextObject, which is what deleteTutText
            // destroys and FadeOut fades.
            tutTextObject = Instantiate(tutText, topTutSpawnPos.transform.position, tutText.transform.rotation) as GameObject;
        }
        else if (tutFase == 2)
        {

            tutTextObject = Instantiate(tutText, bottomTutSpawnPos.transform.position, tutText.transform.rotation) as GameObject;
            tutTextObjectText = tutTextObject.GetComponent<TextMesh>();
            tutTextObjectText.text = "tap lower side";
        }
        else if (tutFase == 3)
        {
            tutTextObject = Instantiate(tutText, centerTutSpawnPos.transform.position, tutText.transform.rotation) as GameObject;

            tutTextObjectText = tutTextObject.GetComponent<TextMesh>();
            tutTextObjectText.text = "tap and hold both sides";
        }
        else if (tutFase == 5)
        {
            tutTextObject = Instantiate(tutText, centerTutSpawnPos.transform.position, tutText.transform.rotation) as GameObject;
            tutTextObjectText = tutTextObject.GetComponent<TextMesh>();
            tutTextObjectText.text = "Avoid ice cubes on your way!";
            Invoke("showStartGameBTN", 2f);
        }

        // Each phase turns touches back on 1 s later.
        Invoke("enableShoot", 1f);
    }
    /// <summary>
    /// Fades out the final tutorial text and places the start button at the center spawn point.
    /// TapSelect removes the button through startGameBtn.
    /// </summary>
    void showStartGameBTN()
    {
        oldTime = Time.realtimeSinceStartup;
        FadeOut(1.6f);
        startGameBtn = Instantiate(startGamePrefab, centerTutSpawnPos.transform.position, startGamePrefab.transform.rotation) as GameObject;
    }

    void enableShoot()
    {
        shootEnable = true;
    }

    /// <summary>
    /// Moves the tutorial forward: it destroys the current text and shows the next phase while the
    /// phase is below 6.
    /// </summary>
    public void deleteTutText()
    {
        if (tutTextObject)
        {
            Destroy(tutTextObject);
        }
        tutFase++;
       
        if (tutFase < 6)
            tutorial();
    }

    /// <summary>
    /// Marks the first run as done, both in PlayerPrefs and in memory, so later start taps skip the
    /// tutorial.
    /// </summary>
    void startGame()
    {
        PlayerPrefs.SetInt("firstTimeOpenedTheGame", 1);
        firstTimeOpened = true;
    }

    void openCredits()
    {
        Fabric.Answers.Answers.LogCustom("open credits  btn was pressed");
        lostWindow.SetActive(false);
        creditsWindow.SetActive(true);
        
    }

    /// <summary>
    /// Starts the tutorial at phase 1. It clears the scene, unpauses, hides the lost window and
    /// spawns both balls before the first text appears.
    /// </summary>
    void showTut()
    {
        tutFase = 1;
        tutMode = true;
        cleanTheScene();
        pauseGame(false);
        transform.SendMessage("stopAllMovement", false);
        lostWindow.active = false;
        topBall = Instantiate(topBallPrefab, topBallSpawnPos.transform.position, topBallPrefab.transform.rotation) as GameObject;
        bottomBall = Instantiate(bottomBallPrefab, bottomBallSpawnPos.transform.position, bottomBallPrefab.transform.rotation) as GameObject;
        tutorial();
    }

    /// <summary>
    /// Always fades tutTextObject, the most recent tutorial text.
    /// </summary>
    void FadeOut(float fadeSpeed)
    {

        toggleFadeScript.FadeOut(tutTextObject, fadeSpeed);


    }

    /// <summary>
    /// Set by bigBallSize and cleared by restart or disableInvinsibleness.
    /// </summary>
    public bool invinsible;
    /// <summary>
    /// Updated each frame in Update; true while the balls are less than 3 units apart.
    /// </summary>
    public bool merged = false;
	public GameObject bestScoreLab;
    public GameObject shieldNumText;
    private int shieldCount;
    public myAdsScript adScript;
    public GameObject showVideoBtn;
    public GameObject theCubeToDestroyBottom;
    public GameObject theCubeToDestroyTop;
    public GameObject otchet;
    public GameObject storeWindow;
    public Purchaser iapPurchaeScr;
    public shieldLivesScript shieldLivesScr;
    public GameObject btn1Store;
    public GameObject btn3Store;
    public gameCenter gamecenterScript;
    public shareTextScript shareScr;
    /// <summary>
    /// Number of disableInvinsibleness runs still in progress; only the run that makes it 1 changes
    /// shields and scale.
    /// </summary>
    private int bothWasCalled;

    /// <summary>
    /// Only "muffins_10" switches on the full-screen mode and saves it. gameMode runs for every id.
    /// </summary>
    public void boughtItemById(string ItemId)
    {
        Debug.Log("kupil item id in js=" + ItemId);
        if(ItemId == "muffins_10")
        {
            fullScreenGameMode = true;

            PlayerPrefs.SetInt("boughtFullScreenMode", 1);
        }
        gameMode();
    }
    /// <summary>
    /// Does nothing unless fullScreenGameMode is set, which only boughtItemById does. In that mode
    /// it hides the no-ads buttons, sends "hide" to the object found by name, sets a 2-degree field
    /// of view and moves the camera to a fixed position.
    /// </summary>
    void gameMode()
    {
        if (fullScreenGameMode)
        {
            noads.active = false;
            noadsBG.active = false;
            GameObject.Find("AdMobManager").SendMessage("hide");
            Cam.fieldOfView = 2;
            Vector3 pos = new Vector3(0, 0.1108018f, -331.7375f);
            Cam.transform.position = pos;
        }
    }

    /// <summary>
    /// Zeroes the running total and its label; resetScore clears only the per-level points.
    /// </summary>
    void resetGame()
    {
        curScore = 0;
        scoreValueText.text = curScore.ToString();
    }
    

    /// <summary>
    /// Applies one palette. bg1 gets its own material copy, while the spikes and balls change their
    /// shared material.
    /// </summary>
    void changeGameColor(Color ballColor, Color bgColor, Color spikeColor)
    {
        bg1.GetComponent<MeshRenderer>().material.color = bgColor;
        if (spikePrefab)
        {
            // sharedMaterial changes the material asset itself, so every spike using it changes
            // colour, including ones already in the scene.
            spikePrefab.GetComponent<MeshRenderer>().sharedMaterial.color = spikeColor;
        }
        if (spikeB)
        {
            spikeB.GetComponent<MeshRenderer>().sharedMaterial.color = spikeColor;
        }

        if (spikeLongPrefab)
        {
            spikeLongPrefab.GetComponent<MeshRenderer>().sharedMaterial.color = spikeColor;
        }

        if (topBall)
        {
            topBall.GetComponent<MeshRenderer>().sharedMaterial.color = ballColor;
        }
        if (bottomBall)
        {
            bottomBall.GetComponent<MeshRenderer>().sharedMaterial.color = ballColor;
        }
        sceneScoreTextValueScript.changeColor(ballColor);
        sceneBestScoreValueScript.changeColor(ballColor);
        bestScoreValueLabelScript.changeColor(ballColor);

        nextLevelBtn.GetComponent<TextMesh>().color = ballColor;
        winText.GetComponent<TextMesh>().color = ballColor;
    }

    public GameObject spawnScoreVal;
    /// <summary>
    /// Shows a "+N" popup halfway between the two ball spawn points, in the top ball's colour;
    /// topBall must exist.
    /// </summary>
    void spawnScoreValue()
    {
        Vector3 pos = new Vector3((topBallSpawnPos.transform.position.x + bottomBallSpawnPos.transform.position.x) / 2, (topBallSpawnPos.transform.position.y + bottomBallSpawnPos.transform.position.y) / 2, -7);
        GameObject go = Instantiate(spawnScoreVal, pos, Quaternion.identity) as GameObject;

        // Matches the amount addScore adds, so at levelCount 3 the popup reads "+4".
        int scoreToAdd = 1 + levelCount;

        go.GetComponent<TextMesh>().text = "+" + scoreToAdd;

        go.GetComponent<TextMesh>().color = topBall.GetComponent<MeshRenderer>().sharedMaterial.color;


    }

    public GameObject bg3;

    int curScore;

    public GameObject bestScoreLabel;

    /// <summary>
    /// Destroys the spike nearest to ball b, found by scanning every object tagged "spike".
    /// </summary>
    void detectTheNearestSpike(GameObject b)
    {
        var distance = Mathf.Infinity;

        var position = b.transform.position;


        

        var gos = GameObject.FindGameObjectsWithTag("spike");

        GameObject closest = null;

        foreach (GameObject i in gos)
        {

           

            Vector3 diff = i.transform.position - position;
            // Comparing squared distances gives the same nearest spike as real distances without a
            // square root.
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                closest = i;
                distance = curDistance;
            }
        }

        Destroy(closest);
    }
}
