/*
 * Runs a game in which two balls dodge spawned spike lines. Start fixes landscape orientation,
 * freezes time and restores first-run and full-screen settings. showTut unpauses and steps through
 * the tutorial. restart resets counters, clears the scene, spawns both balls and starts
 * spawnSpikes, which schedules itself every 0.7 seconds until the lost window shows. lost stops
 * that loop, shows the fire effect and requests the score. Score, speed and movement changes go by
 * SendMessage to components on this same GameObject, since Start sets gameManagerScript to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class shoot : MonoBehaviour
{
	
	//Touch Control
	public Vector2 touchStart;

	public Vector2 touchEnd;

	public float flickTime = 5;

	public int flickLength;

	public GameObject topBallPrefab;

	public GameObject bottomBallPrefab;

	private GameObject topBall;

	private GameObject bottomBall;

	public GameObject centerPos;

	private GameObject ball;

	public float comfortZone;

	public bool couldbeswipe;
	
	/// <summary>
	/// Static, so one value is shared by all instances; Start clears it and enableShoot sets it one
	/// second after each tutorial step.
	/// </summary>
	[NonSerialized]
	public static bool shootEnable;

	//ads
	private Camera Cam;

	public GameObject fire;
	
	//spikes
	public GameObject spikePrefab;

	public GameObject spikeSpawnPos;

	public GameObject bottomSpikeSpawnPos;

	public GameObject lostWindow;

	public GameObject topBallSpawnPos;

	public GameObject bottomBallSpawnPos;

	public GameObject centerSpikeSpawnPos;

	public GameObject spikeLongPrefab;

	public GameObject topMiddlePos;

	public GameObject bottomMiddlePos; 

	public GameObject spikeTopBigPrefab;

	public GameObject spikeBottomBigPrefab;
	
	//score
	public GameObject firePos;
	
	public GameObject scoreValue;
	
	public GameObject bestScoreValue;
	
	public GameObject sceneScoreValue;
	
	private TextMesh scoreValueText;
	
	private TextMesh sceneScoreValueText;

	private bool firstTimeOpened;
	
	//peke
	public GameObject spikeB;

	private GameObject spawnedSpike;

	private bool added;

	private int initScore;

	private UnityScript.Lang.Array arrayOfSpikes;
	
	public GameObject spike2BigPrefab;
	
	//milestone
	public GameObject milestonePrefab;
	
	//tutorial
	public GameObject tutText;

	private GameObject tutTextObject;

	/// <summary>
	/// Tutorial step; tutorial() shows text for steps 1, 2, 3 and 5, while other steps show none.
	/// </summary>
	private int tutFase;

	public GameObject centerTutSpawnPos;
	
	public GameObject bottomTutSpawnPos;
	
	public GameObject topTutSpawnPos;

	private TextMesh tutTextObjectText;
	
	
	private bool calledAlready;
	
	private float oldTime;

	private bool tutMode;

	public GameObject startGamePrefab;

	private GameObject startGameBtn;
	
	//allways in center (screen-mobile_banner_thickness)/2
	private float screenMiddlePixel;
	
	private float addtakesThisSpace;
	
	//how to window
	public GameObject howToObject;

	public GameObject howToBGObject;

	
	//gamemode
	private bool fullScreenGameMode;
	
	
	private bool callOnce = true;
	
	//credits
	public GameObject creditsWindow;
	
	//noads
	public GameObject noads;

	public GameObject noadsBG;

	
	//milestones
	private int milestoneNumber;

	/// <summary>
	/// Starts at 1, so the tenth spike line is the first for which count % 10 is 0.
	/// </summary>
	private int spawnedSpikeCount = 1;

	private bool nextIsMilestone;
	
	public SoundController SCScript;
	
	public GameObject gameManagerScript;
	
	public void  Start (){
		
		gameManagerScript = transform.gameObject;
			
		// way to lock rotation
		Screen.autorotateToPortrait = false;
		// Only the two landscape orientations may auto-rotate, so with AutoRotation the screen
		// stays in landscape.
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.orientation = ScreenOrientation.AutoRotation;
		
		noads.active = true;
		noadsBG.active = true;
		
		//check if boughtFullScreenMo
		if (PlayerPrefs.GetInt("boughtFullScreenMode") == 1) {
			fullScreenGameMode = true;
			// Cam must be found before gameMode, which sets its field of view and position.
			Cam = GameObject.Find("Main Camera").GetComponent<Camera>();
			gameMode();
		}
		
		// Space kept for a banner, 17.5% of the screen height. At 1920 pixels that is 336, so the
		// middle of the rest is (1920 - 336) / 2 = 792.
		addtakesThisSpace = Screen.height*17.5f/100;
		screenMiddlePixel = (Screen.height-addtakesThisSpace)/2;
		
		
		shootEnable = false;
		// Time.timeScale becomes 0, so Invoke calls and scaled timers wait until showTut unpauses.
		pauseGame(true);
		
		firstTimeOpened = false;
		Cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		
		if(PlayerPrefs.GetInt("firstTimeOpenedTheGame") == 1){
			firstTimeOpened = true;
		}
		
		// On the first run the stored scores are reset, and the how-to window stays hidden until
		// startGame shows it.
		if(firstTimeOpened==false){
			PlayerPrefs.SetInt("oldScore",0);
			PlayerPrefs.SetInt("currScore",0);
			howToObject.active = false;
			howToBGObject.active = false;
		}
		
	}
	
	
	//spawns one line of spikes
	public virtual void  spawnSpikes (){
		Debug.Log("milestonNumber="+milestoneNumber);
		// A milestone takes the place of a spike line: it spawns the marker, counts it and sends
		// incSpeed, without advancing spawnedSpikeCount.
		if(nextIsMilestone){
			//spawnout sloupek
			Instantiate(milestonePrefab, spikeSpawnPos.transform.position, milestonePrefab.transform.rotation);  
			
			nextIsMilestone=false;
			milestoneNumber++;
			
			gameManagerScript.SendMessage("incSpeed");
			
		}else{
			// The int overload excludes its maximum, so randomNum is 1 to 5 and every case below
			// can occur.
			int randomNum = UnityEngine.Random.Range(1, 6);
			
			switch(randomNum)
			{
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
			
			// Checked before the increment: count 10 sets the flag, so the next call spawns a
			// milestone instead of spikes, and the next flag comes at count 20.
			if(spawnedSpikeCount%10 ==0)
				nextIsMilestone = true;
			
			
			spawnedSpikeCount++;
			
		}
		
		// Invoke runs on scaled time, so a paused game also holds the loop.
		if(!lostWindow.active)
			Invoke("spawnSpikes",0.7f);

	}
	
	
	public virtual void  swipedDown (){
		// A downward swipe acts on the top ball and an upward swipe on the bottom one; nothing is
		// sent if that ball no longer exists.
		if(topBall)
			topBall.SendMessage("setValues",true);
	}
	
	public virtual void  swipedUp (){
		
		if(bottomBall)
			bottomBall.SendMessage("setValues",true);
			
	}
	
	
	//u gmo u Start
	public virtual void  restart (){
		// Resets milestone state so a new run starts with spike lines again.
		nextIsMilestone = false;
		milestoneNumber = 0;
		gameManagerScript.SendMessage("resetSpeed");
		
		transform.SendMessage("resetScore");
		
		gameMode();
		
		spawnedSpikeCount = 1;
		
		// Brings the score display back to the origin; lost moves it to y = 1100.
		sceneScoreValue.transform.position = new Vector3(0,0,0); 
		SCScript.LevelMusicSound();
		
		// Must come before the new balls are created, since cleanTheScene destroys whatever
		// topBall and bottomBall refer to.
		cleanTheScene();
		
		//zelenou a zlutou dam jako prefab, ne var/instance
		topBall = (GameObject)Instantiate(topBallPrefab, topBallSpawnPos.transform.position, topBallPrefab.transform.rotation);
		bottomBall = (GameObject)Instantiate(bottomBallPrefab, bottomBallSpawnPos.transform.position, bottomBallPrefab.transform.rotation);
		
		gameManagerScript.SendMessage("resetScore");
			
		transform.SendMessage("stopAllMovement", false);

		spawnSpikes();	
		
	}
	
	//called when poslouchác vyvolá smrt
	public virtual void  lost ( Vector3 pos  ){

		SCScript.BackgroundMusicSound();
		
		SCScript.loseSound();
		
		calculateScore();
		
		sceneScoreValue.transform.position = new Vector3(0,1100,0); 
		
		transform.SendMessage("stopAllMovement", true);

			
		lostWindow.active = true;
		pos.z = pos.z - 2;
		fire.transform.position = pos;
		fire.active = true;
			
		// Also drops a spawn already scheduled by Invoke, which would otherwise add one more line
		// before the lost-window check stops the loop.
		CancelInvoke("spawnSpikes");
			
	}
	
	public virtual void  calculateScore (){
		gameManagerScript.SendMessage("calculateScore");
	}
	
	/// <summary>
	/// true sets time scale 0 and false sets 1; code timed by real time, such as FadeOut, still
	/// runs while paused.
	/// </summary>
	public virtual void  pauseGame ( bool flag  ){
		
		if(flag)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
		
		
	}
	
	public virtual void  cleanTheScene (){
		
		if(topBall)
			Destroy(topBall);
			
		if(bottomBall)
			Destroy(bottomBall);
		
		// Only one object tagged milestone is found and destroyed, while every object tagged spike
		// is destroyed.
		GameObject milestoneGM = GameObject.FindGameObjectWithTag("milestone");
		
		if(milestoneGM)
			Destroy(milestoneGM);
		
		foreach (GameObject oneSpike in GameObject.FindGameObjectsWithTag("spike"))
		{
		    Destroy(oneSpike);
		}
		
		// Hides the fire and returns it to firePos, undoing what lost did.
		fire.active = false;
		fire.transform.position = firePos.transform.position;
		
	}
	
	public virtual void  submit (){
		// Needs a scene object named gameCenterObj that handles reportScoreToBoard, such as the
		// gameCenter component.
		GameObject.Find("gameCenterObj").SendMessage("reportScoreToBoard");
	}
	//TUTORIAL STUFF
	public virtual void  tutorial (){
		
		// Step 1 keeps the prefab's own text, while later steps replace it.
		if(tutFase == 1){
			tutTextObject = (GameObject)Instantiate(tutText, topTutSpawnPos.transform.position, tutText.transform.rotation);
		}else if(tutFase == 2){
			
			tutTextObject = (GameObject)Instantiate(tutText, bottomTutSpawnPos.transform.position, tutText.transform.rotation);
			
			tutTextObjectText = tutTextObject.GetComponent<TextMesh>();
			tutTextObjectText.text = "tap lower side";
			
		}else if(tutFase == 3){
		
			tutTextObject = (GameObject)Instantiate(tutText, centerTutSpawnPos.transform.position, tutText.transform.rotation);
			
			tutTextObjectText = tutTextObject.GetComponent<TextMesh>();
			tutTextObjectText.text = "tap and hold both sides";
			
		}else if(tutFase == 5){
		
			tutTextObject = (GameObject)Instantiate(tutText, centerTutSpawnPos.transform.position, tutText.transform.rotation);
			
			tutTextObjectText = tutTextObject.GetComponent<TextMesh>();
			tutTextObjectText.text = "Avoid ice cubes on your way!";
			
			// The last step shows the start button two seconds later through showStartGameBTN.
			Invoke("showStartGameBTN",2);
		}
		
		// Scheduled on every call, whatever the step, so input is enabled one second after each
		// step appears.
		Invoke("enableShoot",1);
		
		
	}
	
	public virtual void showStartGameBTN(){
		oldTime = Time.realtimeSinceStartup;
    	// Fades the tutorial text's alpha from 0.5 to 0 over 1 second, then deleteTutText moves to
    	// step 6, which shows no text but still schedules enableShoot.
    	StartCoroutine(FadeOut(0.5f, 0, 1));
    	
    	startGameBtn = (GameObject)Instantiate(startGamePrefab, centerTutSpawnPos.transform.position, startGamePrefab.transform.rotation);
	}
	
	//pocka pokud se tap nevyvola hned ~1 sec
	public virtual void  enableShoot (){
		
		shootEnable = true;
			
	}
	
	public virtual void  deleteTutText (){
		if(tutTextObject)
			Destroy(tutTextObject);

		// The old text is destroyed before the next step is shown, so only one step's text exists
		// at a time.
		tutFase++;
		
		tutorial();

	}
	
	public virtual void  startGame (){//start game from tutorial
		
		// Stores that the tutorial is done, so later Start calls skip the first-run reset.
		PlayerPrefs.SetInt("firstTimeOpenedTheGame", 1);
		firstTimeOpened = true;
		howToObject.active = true;
		howToBGObject.active = true;
		
		
	}
	
	public virtual void  openCredits (){
		lostWindow.active = false;
		creditsWindow.active = true;
	}
	
	public virtual void  openRateWindow (){
	}
	
    //tutorial
	public virtual void  showTut (){
		
		tutFase = 1;
		tutMode = true;
		cleanTheScene();
		// Unpausing lets the tutorial's Invoke calls fire after Start froze time.
		pauseGame(false);
			
		transform.SendMessage("stopAllMovement", false);

		lostWindow.active = false;
		
		//zelenou a zlutou dam jako prefab, ne var/instance
		topBall = (GameObject)Instantiate(topBallPrefab, topBallSpawnPos.transform.position, topBallPrefab.transform.rotation);
		bottomBall = (GameObject)Instantiate(bottomBallPrefab, bottomBallSpawnPos.transform.position, bottomBallPrefab.transform.rotation); 
		
		tutorial();
	}
	
	
	/// <summary>
	/// Steps over real time, not game time, so it keeps going while the game is paused. The fade
	/// takes length seconds from oldTime.
	/// </summary>
	public virtual IEnumerator  FadeOut ( float start  ,   float end  ,   float length  ){
		
		// With no tutorial text the coroutine ends at once and the step does not advance.
		if(tutTextObject != null ){
			// i is elapsed real seconds divided by length; the first pass uses i = 0. With length
			// 1, after 0.25 s i is 0.25 and alpha is Lerp(0.5, 0, 0.25) = 0.375.
			for (float i = 0.0f; i < 1.0f; i = (Time.realtimeSinceStartup-oldTime) * (1 / length)) {
			   float a = Mathf.Lerp(start, end, i);
			   Color color = tutTextObject.GetComponent<Renderer>().material.color;
			   color.a = a;
			   tutTextObject.GetComponent<Renderer>().material.color = color;
			   yield return null;
			   
			  }
			  deleteTutText();
		}
		
		
	}
	
	
	public virtual void  boughtItemById ( String ItemId  ){
		
		Debug.Log("kupil item id in js="+ItemId);
		
		// Only this item id turns full-screen mode on and stores it; gameMode runs for any id but
		// changes nothing while the mode is off.
		if(ItemId == "muffins_10"){
			fullScreenGameMode = true;
			
			PlayerPrefs.SetInt("boughtFullScreenMode", 1);
			
		}
		
		gameMode();
		
	}
	
	public virtual void  gameMode (){
		// Hides the no-ads controls, sends hide to an object found by name, and sets a narrow
		// field of view with a fixed camera position.
		if(fullScreenGameMode){
			
			noads.active = false;
			noadsBG.active = false;
			
			GameObject.Find("AdMobManager").SendMessage("hide");
			
			Cam.fieldOfView = 2;
			Vector3 newPosition = new Vector3(0, 0.1108018f, -331.7375f);
				   
				   
			Cam.transform.position = newPosition;
		}
		
	}
	
	public virtual void  Main () {}
}
