/*
 * Runs one play session of a truck level: it turns on the chosen level, truck, props and trains,
 * then handles the end-of-level popups, scoring and scene changes. Awake and Start read
 * mainmenu.selectedLevel and mainmenu.selectedCar to place the truck at the level's start marker
 * and point the camera at it. Other scripts end the run by calling showlevelfaied, showUnlockTruck
 * or showLevelCleared, which set isGameStopped, stop the stopwatch on the controls object and
 * animate a popup. Popup buttons report through ObserverCollider touch events, and
 * processButtonsUp picks the next step by the touched collider's name. isLoading blocks more
 * button input once a scene load has begun.
 */
using UnityEngine;
using System.Collections;
using System;
using Vectrosity;
using System.Collections.Generic;

public class gameplay : MonoBehaviour {
	
	/// <summary>
	/// Start subscribes to TouchDown and TouchUp on every collider in this array, so popup buttons
	/// only respond if their collider is listed here.
	/// </summary>
	public ObserverCollider[] allColliders;// Set in inspector Placed on Gui cameras
	public GameObject[] Trucks;// Set in inspector
	public GameObject[] levels;// Set in inspector
	public GameObject[] delivery;// Set in inspector
	public GameObject levelprops_0to9;// Set in inspector props for level 0 to 9
	public GameObject levelprops_10to19;// Set in inspector props for level 10 to 19
	public GameObject levelprops_20to29;// Set in inspector props for level 20 to 29
	public GameObject popupControls;// Set in inspector
	public GameObject popupLoading;// Set in inspector
	public GameObject popupLevelFailed;// Set in inspector
	public GameObject popupLevelCleared;// Set in inspector
	public GameObject allBtns;// Set in inspector
	public GameObject popupUnlockTruck;// Set in inspector
	public GameObject popupGameEnd;// Set in inspector
	private controls objControls;
	/// <summary>
	/// Static fields keep their values across Application.LoadLevel, so Awake resets these flags
	/// each time the scene loads.
	/// </summary>
	public static bool isPaused = false;
	public static bool isGameStopped = false;
	public static bool isTruckUnlocked = false;
    public TextMesh tmUnlockTruckMsg;// Set in inspector
    public AudioSource auButton;// Set in inspector
    private bool isLoading = false;
    public static int selectedCar = 0;
    public TimeSpan tsTotalTime;
    private int reportScore;
    public GameObject finishPos;// Set in inspector
    public GameObject finishPole;// Set in inspector
    private GameObject end_cam;
    private Car objCar;
    private int savemeAmount = 0;
    public GameObject explosionPrefab;// Set in inspector
    public GameObject Train_obj;
    public GameObject Train_obj2;
    public GameObject Train_obj3;
    public GameObject Train_obj4;
    private Train_Move ObjTrain;
    private Train_Move objTrain2;

    public GameObject goEndLight1;
    public GameObject goEndLight2;
    public GameObject goEndLight3;

    public Material matLightRed;
    public Material matLightGreen;

	Transform myTransform;
	private bool myState;


	/// <summary>
	/// The level and truck arrays are indexed directly by the menu selections, so each selection
	/// must be a valid index into its array.
	/// </summary>
	void Awake () {
		
		isPaused = false;
		isGameStopped = false;
		isTruckUnlocked = false;
		isLoading = false;
		
		objControls = GameObject.Find("controlsUI").GetComponent<controls>();
		
		levels[mainmenu.selectedLevel].SetActive(true);
		Trucks[mainmenu.selectedCar].SetActive(true);
		
		ObjTrain = GameObject.Find("train_enginecar").GetComponent<Train_Move>();
		objTrain2 = GameObject.Find("train_enginecar2").GetComponent<Train_Move>();
		
		// Time.timeScale is global and survives a scene load, so it is set back to normal speed
		// here.
		Time.timeScale = 1.0f;
		
	}
	
	
	Vector3 StartPos = Vector3.zero;
	/// <summary>
	/// Runs after every Awake, so the truck chosen in Awake is already active when GameObject.Find
	/// looks for "Player" plus the car index.
	/// </summary>
	void Start () {

        // ENABLING AND DIABLING ALL THE PROPS DON'T CHANGE THIS CODE
        if (mainmenu.selectedLevel >= 0 && mainmenu.selectedLevel <= 9)
        {
            levelprops_0to9.SetActive(true);

            Train_obj.SetActive(false);
            Train_obj2.SetActive(false);
            Train_obj3.SetActive(true);
            Train_obj4.SetActive(true);

        }
        else if (mainmenu.selectedLevel >= 10 && mainmenu.selectedLevel <= 19)
        {
            levelprops_10to19.SetActive(true);

            Train_obj.SetActive(true);
            Train_obj2.SetActive(true);
            Train_obj3.SetActive(false);
            Train_obj4.SetActive(false);
        }
        else if (mainmenu.selectedLevel >= 20 && mainmenu.selectedLevel <= 29)
        {
            levelprops_20to29.SetActive(true);

            Train_obj.SetActive(false);
            Train_obj2.SetActive(false);
            Train_obj3.SetActive(false);
            Train_obj4.SetActive(false);
        }


        foreach (ObserverCollider observerCollider in allColliders)
        {
            observerCollider.TouchDown += new ObserverColliderTouchEventHandler(processButtonsDown);
            observerCollider.TouchUp += new ObserverColliderTouchEventHandler(processButtonsUp);
        }
		objCar = GameObject.Find("Player"+ mainmenu.selectedCar).GetComponent<Car>();
		
		// Scene object names are one-based while selectedLevel is zero-based, so a selectedLevel
		// of 4 looks up "level5/_startpos".
		StartPos = GameObject.Find("level" + (mainmenu.selectedLevel+1) + "/_startpos").transform.position;
		
		Trucks[mainmenu.selectedCar].transform.position = StartPos;
        // Position comes from the marker's world position, but rotation comes from its
        // localRotation.
        Trucks[mainmenu.selectedCar].transform.rotation = GameObject.Find("level" + (mainmenu.selectedLevel + 1) + "/_startpos").transform.localRotation;
		
		SmoothFollow.target = Trucks[mainmenu.selectedCar].transform;
		
		
		// finishPos is moved onto the level's end marker so one shared finish object works for
		// every level.
		GameObject tempFinishPos= GameObject.Find("level"+ (mainmenu.selectedLevel+1) +"/endpos");
		finishPos.transform.position = tempFinishPos.transform.position;
        finishPos.transform.rotation = tempFinishPos.transform.rotation;
		
        Debug.Log("Tracks" + Trucks[mainmenu.selectedCar]);
	}/*Start*/
	
	
	/// <summary>
	/// Punches the object's x and y scale by scalevalue over one second with an easeOutBack curve.
	/// </summary>
	void animPunchScale(GameObject go,float scalevalue) {
		iTween.PunchScale(go,iTween.Hash("x",scalevalue,"y",scalevalue,"easetype",iTween.EaseType.easeOutBack,"time", 1.0f));
	}/*animPunchScale*/
	
	
	void Update () {
        if (isLoading || isPaused || isGameStopped)
        {
            return;
        }
	}/*Update*/

	/// <summary>
	/// Touch-down only gives feedback with a scale punch and the button sound. The action itself
	/// runs on touch-up.
	/// </summary>
	public void processButtonsDown( ObserverTouch source ) {
        if (isLoading)
        {
            return;
        }
		GameObject btn = source.TouchCollider.gameObject;
		
		animPunchScale(btn, 0.5f);
        auButton.Play();
	}

	public void processButtonsUp( ObserverTouch source ) {
	
        if (isLoading)
        {
            return;
        }

		string btnName = source.TouchCollider.name;
        // Before the last level, the index is increased and the gameplay scene reloads, so Awake
        // picks up the next level. On the last level, the game-end popup is shown instead.
        if (btnName == "btnLCNext")
        {
			if(mainmenu.selectedLevel < CommonFunctions.totalLevels-1){
                // isLoading is set before the one-second coroutine starts, so taps during the wait
                // are ignored by both handlers.
                isLoading = true;
                mainmenu.selectedLevel++;
                Hide_PopUp(popupLevelCleared);
				StartCoroutine("restartLevel");
			} else if(mainmenu.selectedLevel == CommonFunctions.totalLevels-1){
				Hide_PopUp(popupLevelCleared);
				popupGameEnd.SetActive(true);
				Show_PopUp(popupGameEnd);
			}
        }
        else if (btnName == "btnLCHome")
        {
            isLoading = true;
            Hide_PopUp(popupLevelCleared);
			StartCoroutine("showMenu");
        }
        else if (btnName == "btnLCRestart")
        {
            isLoading = true;
            Hide_PopUp(popupLevelCleared);
			StartCoroutine("restartLevel");
        }
        else if (btnName == "btnLCLevels")
        {
            isLoading = true;
            Hide_PopUp(popupLevelCleared);
				// Setting this static flag before loading the menu tells the controls script to
				// open level selection instead of the main menu.
				controls.showLevelSelection = true;
			StartCoroutine("showMenu");
        }
        else if (btnName == "btnLFRestart")
        {
            isLoading = true;
            Hide_PopUp(popupLevelFailed);
            StartCoroutine("restartLevel");
        }
        else if (btnName == "btnLFLevels")
        {
            isLoading = true;
            controls.showLevelSelection = true;
            Hide_PopUp(popupLevelFailed);
            StartCoroutine("showMenu");
        }
        else if (btnName == "btnLFHome")
        {
            isLoading = true;
            Hide_PopUp(popupLevelFailed);
            StartCoroutine("showMenu");
        }
		else if (btnName == "btnGameEndHome")
		{
			Hide_PopUp(popupGameEnd);
            isLoading = true;
            // Loads the menu at once, without the loading popup and one-second wait that showMenu
            // uses.
            Application.LoadLevel("menu");
            Debug.Log("btnGameEndHome");
		}
		else if (btnName == "btnGameEndLevels")
		{
            isLoading = true;
				controls.showLevelSelection = true;
			
				Hide_PopUp(popupGameEnd);
				showLoading();
				StartCoroutine("showMenu");
		}
        else if (btnName == "btnUnlockTruckYes")
        {
            auButton.Play();
            Hide_PopUp(popupUnlockTruck);
            showLevelCleared();
        }		
	}/*processButtonsUp*/
	
	/// <summary>
	/// Shows the loading popup, then waits one second before loading the menu scene. The wait is in
	/// scaled time.
	/// </summary>
	IEnumerator showMenu() {
		showLoading();
		yield return new WaitForSeconds(1);
        Application.LoadLevel("menu");
	}
	
	IEnumerator restartLevel() {
		showLoading();
		yield return new WaitForSeconds(1);
        Application.LoadLevel("gameplay");
	}
	
	IEnumerator WaitForGameOver() {
		yield return new WaitForSeconds(2);
		Show_PopUp(popupLevelFailed);
	}
	
	/// <summary>
	/// The isGameStopped check makes this run only once per session, even if several failure
	/// triggers fire.
	/// </summary>
	public void showlevelfaied() {
		if(isGameStopped) {
			return;
		}
        (objCar.transform.GetComponent<Rigidbody>()).constraints = RigidbodyConstraints.FreezeAll;
		isGameStopped = true;
		objControls.stopWatch.Stop();
		objControls.AllSoundOFF();
        allBtns.SetActive(false);
		
		popupLevelFailed.SetActive(true);
        popupLevelFailed.transform.FindChild("tmTime").GetComponent<TextMesh>().text = "Time\n" + objControls.dispTime.text;
        // A failed level always shows a level score of 0 and the stored total score without adding
        // to it.
        popupLevelFailed.transform.FindChild("tmLevelScore").GetComponent<TextMesh>().text = "Level Score\n"+0;
        popupLevelFailed.transform.FindChild("tmTotalScore").GetComponent<TextMesh>().text = "Total Score\n"+PlayerPrefs.GetInt("totalscore");
		
		// Scales the popup's y to 1 after a two-second delay, ignoring time scale. When the tween
		// finishes, showAds is called on this object.
		iTween.ScaleTo(popupLevelFailed, iTween.Hash("y",(1), "delay",(2f), "easetype",(iTween.EaseType.linear), "ignoretimescale",(true),"oncomplete","showAds","oncompletetarget",(this.gameObject)));
	}
	
	void showAds(){
        CommonFunctions.showFullscreenAds("gameover");
	}
	
	/// <summary>
	/// Unlocks truck trucknum in the game dictionary if it is still locked and shows the unlock
	/// popup first. Otherwise it goes straight to the level-cleared popup.
	/// </summary>
	public void showUnlockTruck(int trucknum) {
		if(isGameStopped) {
			return;
		}
        isGameStopped = true;
		if(isTruckUnlocked) {
			return;
		}
		if(CommonFunctions.getGameDictionaryData("playertruck"+trucknum+"locked") == "yes" && !isTruckUnlocked) {
            CommonFunctions.changeGameDictionary("playertruck" + trucknum + "locked", "no");
			tmUnlockTruckMsg.text = "congratulations!\nYou have\nunlocked a new\ntruck\n"+CommonFunctions.getGameDictionaryData("playertruck"+trucknum+"name");
            Show_PopUp(popupUnlockTruck);
		} else {
            showLevelCleared();
		}
	}
	
	/// <summary>
	/// The end lights turn red, and the truck's rigidbody is limited to freezing Y position instead
	/// of freezing everything.
	/// </summary>
	public void showLevelCleared() {
        goEndLight1.GetComponent<Renderer>().material = matLightRed;
        goEndLight2.GetComponent<Renderer>().material = matLightRed;
        goEndLight3.GetComponent<Renderer>().material = matLightRed;

        isGameStopped = true;
        (objCar.transform.GetComponent<Rigidbody>()).constraints = RigidbodyConstraints.FreezePositionY;
        objControls.stopWatch.Stop();
        objControls.AllSoundOFF();
		
		
		int levelscore;
		// The level's target time and base score are stored as strings in the game dictionary, so
		// int.Parse throws if an entry is missing or not numeric.
		int parcel_time = int.Parse(CommonFunctions.getGameDictionaryData("level"+mainmenu.selectedLevel+"time"));
        levelscore = int.Parse(CommonFunctions.getGameDictionaryData("level" + mainmenu.selectedLevel + "score"));
        // Each higher truck index gets more allowed seconds and a larger base bonus: car 0 adds 2
        // s, car 1 adds 4 s and 100 points, up to car 4 with 10 s and 800 points. Other indices
        // add nothing.
        if(mainmenu.selectedCar == 0){
			parcel_time+=2;
		}else if(mainmenu.selectedCar == 1){
			parcel_time+=4;
			levelscore+=100;
		}else if(mainmenu.selectedCar == 2){
			parcel_time+=6;
			levelscore+=200;
		}else if(mainmenu.selectedCar == 3){
			parcel_time+=8;
			levelscore+=400;
		}else if(mainmenu.selectedCar == 4){
			parcel_time+=10;
			levelscore+=800;
		}
		
		
		int totalscore;
		// The elapsed time is truncated to whole seconds. Example: target 30 s and base 1000. A
		// time of 40 s meets the first test and scores 1000. A time of 25 s fails every test and
		// reaches the last branch, scoring 1000 + 150 = 1150.
		if(((int)objControls.tsTotalTime.TotalSeconds) >= parcel_time) {
			totalscore = levelscore;
		} else if(((int)objControls.tsTotalTime.TotalSeconds) > (parcel_time+ ((int)(parcel_time * 0.05f)))) {
			totalscore = levelscore + ((int)(levelscore * 0.75f));
		} else if(((int)objControls.tsTotalTime.TotalSeconds) > (parcel_time+ ((int)(parcel_time * 0.1f)))) {
			totalscore = levelscore + ((int)(levelscore * 0.65f));
		} else if(((int)objControls.tsTotalTime.TotalSeconds) > (parcel_time+ ((int)(parcel_time * 0.15f)))) {
			totalscore = levelscore + ((int)(levelscore * 0.55f));
		} else {
			totalscore = levelscore + ((int)(levelscore * 0.15f));
		}
		
		// The level score is added to a running total kept in PlayerPrefs. The first cleared level
		// starts the total.
		if(!PlayerPrefs.HasKey("totalscore")) {
			PlayerPrefs.SetInt("totalscore",totalscore);
		} else {
			PlayerPrefs.SetInt("totalscore",PlayerPrefs.GetInt("totalscore")+totalscore);
		}
        reportScore = PlayerPrefs.GetInt("totalscore");
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android only, the new running total is sent to the Social leaderboard with the id
            // from CommonFunctions. The result is only logged.
            Social.ReportScore(reportScore, CommonFunctions.gpHighScoresId, success =>
            {
                Debug.Log(success ? "Reported score successfully" : "Failed to report score");
            });
        }
			
        allBtns.SetActive(false);
    
        // Clearing a level unlocks the next level for the current truck. For example, clearing
        // selectedLevel 3 with car 1 sets "level4player1locked" to "no". The last level has no
        // next level to unlock.
        if(mainmenu.selectedLevel < CommonFunctions.totalLevels - 1 && CommonFunctions.getGameDictionaryData("level"+(mainmenu.selectedLevel+1)+"player"+mainmenu.selectedCar+"locked") == "yes") {
            CommonFunctions.changeGameDictionary("level" + (mainmenu.selectedLevel + 1) + "player" + mainmenu.selectedCar + "locked", "no");
        } 
			popupLevelCleared.SetActive(true);
            popupLevelCleared.transform.FindChild("tmTime").GetComponent<TextMesh>().text = "Time\n" + objControls.dispTime.text;
            popupLevelCleared.transform.FindChild("tmLevelScore").GetComponent<TextMesh>().text = "Level Score\n" + totalscore;
            popupLevelCleared.transform.FindChild("tmTotalScore").GetComponent<TextMesh>().text = "Total Score\n" + reportScore;
            // The popup grows in after half a second, ignoring time scale, and fullscreen ads
            // follow when the tween completes.
            iTween.ScaleTo(popupLevelCleared, iTween.Hash("y", (1), "delay", (0.5f), "easetype", (iTween.EaseType.linear), "ignoretimescale", (true), "oncomplete", "showAds", "oncompletetarget", (this.gameObject)));
        
    }/*showLevelCleared*/
	
	/// <summary>
	/// Shrinks the popup's y to 0 over half a second, ignoring time scale, then passes the same
	/// object to doDisable so it is turned off only after the animation.
	/// </summary>
	public void Hide_PopUp(GameObject hide) {
        iTween.ScaleTo(hide, iTween.Hash("y", (0), "time", (0.5f), "easetype", (iTween.EaseType.linear), "ignoretimescale", true, "oncomplete", "doDisable", "oncompleteparams", (hide), "oncompletetarget", (this.gameObject)));		
	}
	
	void doDisable(GameObject go){
		go.SetActive(false);
	}
	
	/// <summary>
	/// The object must be active before the tween runs. The scale-up starts after a two-second
	/// delay and lasts one second.
	/// </summary>
	public void Show_PopUp(GameObject Show){
        Show.SetActive(true);
        iTween.ScaleTo(Show, iTween.Hash("y", (1), "time", (1.0), "easetype", (iTween.EaseType.linear), "ignoretimescale", true, "delay", (2f)));
	}
		
	/// <summary>
	/// Shows the loading popup quickly, ignoring time scale, and never hides it because a scene
	/// load always follows.
	/// </summary>
	public void showLoading() {
        popupLoading.SetActive(true);
        iTween.ScaleTo(popupLoading, iTween.Hash("y", (1), "time", (0.3), "easetype", (iTween.EaseType.linear), "ignoretimescale", (true)));
	}

}/*class*/
