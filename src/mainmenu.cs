/*
 * Drives the menu scene's three screens (main menu, truck selection and level selection) by flying
 * the camera between poses with iTween and toggling UI roots. Start hooks touches from the
 * ObserverCollider arrays to the processButtons handlers. Each handler sets ScreenStatus first,
 * then starts a camera move whose oncomplete calls, by name, gopos1 or another callback, and
 * gopos1 reads ScreenStatus to pick the second leg. The isAnimat flag blocks input until a
 * callback such as showLights or ShowTruckName clears it, and isLoading blocks it while a popup or
 * scene load is pending. Lock states, names and unlock scores come as strings from
 * CommonFunctions' game dictionary, while the chosen truck and the sound setting persist in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class mainmenu : MonoBehaviour {

	/// <summary>
	/// Menu and truck-selection buttons; their handlers dispatch on the collider name.
	/// </summary>
	public ObserverCollider[] allColliders;
	/// <summary>
	/// Level tiles; each collider needs the tag "level" and a name that parses as an int level
	/// index.
	/// </summary>
	public ObserverCollider[] levelColliders;
	/// <summary>
	/// Exit-popup buttons, handled without the isLoading check because the popup is opened with
	/// isLoading set.
	/// </summary>
	public ObserverCollider[] popupColliders;

	/// <summary>
	/// Static, so the chosen truck and level outlive the scene load into gameplay.
	/// </summary>
	public static int selectedCar;
	public static int selectedLevel;

	public GameObject[] goTrucksSel;

	public GameObject[] levels;

	public GameObject[] levelPages;
    /// <summary>
    /// nextPage is the level page on screen after the last slide, and currPage is the page that
    /// slides out; both start at page 0.
    /// </summary>
    private int currPage = 0;
    private int nextPage = 0;

	/// <summary>
	/// Index of the truck bay the camera is at; it indexes camposZ, camposY and the rows of goWall.
	/// </summary>
	private int carindex = 0;

	public Transform trBtnNext;
	public Transform trBtnPrev;
	public Transform trBtnGo;
	public Transform trBtnNextLevel;
	public Transform trBtnPrevLevel;
	public Transform trBtnSound;

	public GameObject popupLoading;

	public GameObject goDirectionalLight;

	public GameObject popupExit;

	public AudioSource auButton;
	public AudioSource auOpenDoor;

	/// <summary>
	/// Static, so Awake resets it; while true, menu and level touches and the escape key are
	/// ignored.
	/// </summary>
	public static bool isLoading = false;

	public static bool blnSound;

	public GameObject goMenuUI;

	public GameObject goTruckSelUI;

	public GameObject goLevelSelUI;

	/// <summary>
	/// Camera local z and y per truck bay, indexed by carindex; with five entries btnNext stops at
	/// carindex 4.
	/// </summary>
	private float[] camposZ = {-38, -17, 3 ,23.5f, 42};
	private float[] camposY = {2.5f,2.5f, 2.5f, 2.5f, 2.5f};

	public GameObject btnGo;

	public GameObject goUnlockTruckMsg;

	public GameObject goTruckName;

	public Material matsoundon;
	public Material matsoundoff;

	private int cash;
	private int carunlockbullet;

	private int tmscore;
	public TextMesh tmTotalScore;
	public TextMesh tmUnlockscore;

	public int totals;
	public int truckunlockscore;
	public int TruckUnlockValue;
	private TextMesh tmUnlockTruckMsg;

	public enum screenStatus
	{
		Menu,
		TruckSel,
		LevelSel
	}

	void Awake()
	{
		// Static pause state persists across scene loads, so it is reset before the menu runs.
		Time.timeScale = 1f;
		isLoading = false;
		gameplay.isPaused = false;
		gameplay.isGameStopped = false;

		if(!PlayerPrefs.HasKey("GameControl"))
		{
			PlayerPrefs.SetInt("GameControl",0);
		}

		// With no level0player0locked key yet, savePlayerData runs first so getPlayerData has
		// stored data to read.
		if(!PlayerPrefs.HasKey("level0player0locked"))
		{
			CommonFunctions.savePlayerData();
		}
		CommonFunctions.getPlayerData();

		if(!PlayerPrefs.HasKey("GameSound"))
		{
			PlayerPrefs.SetInt("GameSound",1);
		}
		// Sound is on unless GameSound is 0, and the listener volume and button icon are set to
		// match.
		blnSound = PlayerPrefs.GetInt("GameSound")==1;
		if(blnSound)
		{
			AudioListener.volume = 1f;
			trBtnSound.FindChild("img").GetComponent<Renderer>().material = matsoundon;
		}else
		{
			AudioListener.volume = 0f;
			trBtnSound.FindChild("img").GetComponent<Renderer>().material = matsoundoff;
		}

		// Caches three walls per truck bay from the paths part{i}/wall{j}; goTrucksSel.Length must
		// not exceed 5, goWall's first dimension, and every path must exist.
		for(int i=0;i<goTrucksSel.Length;i++)
		{			
			for(int j=0;j<3;j++)
			{
				goWall[i,j] = GameObject.Find("part"+i+"/wall"+j).gameObject;
			}			
		}

		// When controls.showLevelSelection is set, the scene opens straight on level selection;
		// clearing the flag makes this happen only once.
		if(controls.showLevelSelection)
		{
			ScreenStatus = screenStatus.LevelSel;
			controls.showLevelSelection = false;
			// SetLevels reads the static selectedCar as it stands now, before Start reloads it
			// from PlayerPrefs.
			SetLevels();
			setNextPrevBtns(0);
			goTruckSelUI.SetActive(false);
			goMenuUI.SetActive(false);

			iTween.MoveTo(gameObject,iTween.Hash("x",286,"y",50.5,"z",226,"time",1.0f,"easetype","linear","islocal",true,"ignoretimescale",true));
			iTween.RotateTo(gameObject,iTween.Hash("y",15,"time",1.0f,"easetype","linear","islocal",true,"ignoretimescale",true,"oncomplete","showLevelSel","oncompletetarget",gameObject));

		}else
		{
			ScreenStatus = screenStatus.Menu;
		}
		// In the Menu state setNextPrevBtns changes nothing, and in LevelSel it repeats the call
		// above.
		if (CommonFunctions.totalPlayerTrucks>1)
		{
			setNextPrevBtns(0);
		}
	}

    private void Start()
    {
        CommonFunctions.showBannerAds();

		tmscore = PlayerPrefs.GetInt("totalscore");
		tmTotalScore.text = "Total Score\n"+tmscore.ToString();

		foreach (ObserverCollider item in allColliders) {
			item.TouchDown += new ObserverColliderTouchEventHandler(processButtonsDown);
			item.TouchUp += new ObserverColliderTouchEventHandler(processButtonsUp);
		}
		foreach (ObserverCollider itemLevel in levelColliders) {
			itemLevel.TouchDown += new ObserverColliderTouchEventHandler (processButtonsLevelDown);
			itemLevel.TouchUp += new ObserverColliderTouchEventHandler (processButtonsLevelUp);
		}
		foreach (ObserverCollider itemp in popupColliders) {
			itemp.TouchDown += new ObserverColliderTouchEventHandler (processButtonsPopupDown);
			itemp.TouchUp += new ObserverColliderTouchEventHandler (processButtonsPopupUp);
		}
		// The saved truck choice defaults to 0 and is stored on the first run.
		if(PlayerPrefs.HasKey("selectedcar"))
		{
			selectedCar = PlayerPrefs.GetInt("selectedcar");
		}
		else
		{
			selectedCar = 0;
			PlayerPrefs.SetInt("selectedcar",0);
		}

    }

    void Update()
    {	
		// GetKey stays true while held, so isLoading, set when the popup opens, stops it reopening
		// each frame with the ad request repeated.
		if(Input.GetKey("escape") && ScreenStatus == screenStatus.Menu && !isLoading)
        {
			CommonFunctions.showFullscreenAds("exit");
			isLoading = true;
			goMenuUI.SetActive(false);
			Show_PopUp(popupExit);
        }
    }
	#region Level Selector

	public void processButtonsLevelDown(ObserverTouch source)
	{
		GameObject go = source.TouchCollider.gameObject;
		if (isLoading) 
		{
			return;
		}
		if (isAnimat) 
		{
			return;
		}
		animPunchScale(go,0.5f);
		auButton.Play ();
	}
	public void processButtonsLevelUp(ObserverTouch source)
	{
		string objectName = source.TouchCollider.name; 
		if (isLoading) 
		{
			return;
		}
		if (isAnimat) 
		{
			return;
		}
		if (source.TouchCollider.tag == "level") 
		{
			// Object names are level indexes, so a tile named "3" selects level 3; a non-numeric
			// name makes int.Parse throw.
			selectedLevel = int.Parse (objectName);

			// Locks are per level and per truck, for example key level3player1locked for level 3
			// with truck 1, and a locked tile does nothing.
			if(CommonFunctions.getGameDictionaryData("level"+selectedLevel.ToString()+"player"+selectedCar.ToString()+"locked")=="yes")
			{
				return;
			}

			isLoading = true;
			Show_PopUp(popupLoading);
			goLevelSelUI.SetActive(false);
			Show_PopUp(popupLoading);
			// Started by name, so the coroutine method must keep the name showGamePlay.
			StartCoroutine("showGamePlay");
		}

	}
	#endregion

	#region Exit PopUp

	public void processButtonsPopupDown(ObserverTouch source)
	{
		GameObject go = source.TouchCollider.gameObject;
		if (isAnimat) 
		{
			return;
		}
		animPunchScale(go,0.5f);
		auButton.Play ();
	}
	public void processButtonsPopupUp(ObserverTouch source)
	{
		string objectName = source.TouchCollider.name; 
		if (isAnimat) 
		{
			return;
		}
		if (objectName == "btnexitno") 
		{
			// Clearing isLoading re-enables the menu buttons and the escape key.
			isLoading = false;
			goMenuUI.SetActive(true);
			Hide_PopUp(popupExit);
		} else if(objectName == "btnexityes")
		{
			Hide_PopUp(popupExit);
			goMenuUI.SetActive(true);
			Application.Quit ();
		}
	}
	#endregion

	public void processButtonsDown(ObserverTouch source)
	{
		GameObject go = source.TouchCollider.gameObject;
		if (isLoading) 
		{
			return;
		}
		if (isAnimat) 
		{
			return;
		}
		animPunchScale(go,0.5f);
		auButton.Play ();
	}

	public void processButtonsUp(ObserverTouch source)
	{

		string objectName = source.TouchCollider.name; 
		if (isLoading) 
		{
			return;
		}
		if (isAnimat) 
		{
			return;
		}
		// The menu shrinks and the camera backs out to (0,3,-60); gopos1 then flies it to the
		// first bay, because ScreenStatus is already TruckSel.
		if (objectName == "btnPlay"){
			auOpenDoor.Play();

			ScreenStatus = screenStatus.TruckSel;
			iTween.ScaleTo(goMenuUI, iTween.Hash("y",0,"x",0,"time",0.25,"easetype",iTween.EaseType.easeInBounce,"islocal",true,"delay",0.1f));

			// Input stays blocked until ShowTruckName, after 2 s, or showLights clears isAnimat.
			isAnimat = true;

			carindex = 0;

			setNextPrevBtns(carindex);
			SetLockedTrucks(0);

			StartCoroutine("ShowTruckName");

            iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", 3, "z", -60, "time", 1.0f, "easetype", "linear", "islocal", true, "delay", 0.3f, "oncomplete", "gopos1", "oncompletetarget", gameObject));
		
		
		}
		else if(objectName == "btnSound"){

			// Toggles sound and saves it as GameSound 1 or 0, which Awake reads again on the next
			// load.
			if(blnSound)
			{
				trBtnSound.FindChild("img").GetComponent<Renderer>().material = matsoundoff;
				blnSound = false;
				AudioListener.volume = 0f;
				PlayerPrefs.SetInt("GameSound",0);
				Debug.Log("btn->  "+blnSound);
			}else
			{
				AudioListener.volume = 1f;
				blnSound = true;
				trBtnSound.FindChild("img").GetComponent<Renderer>().material = matsoundon;
				PlayerPrefs.SetInt("GameSound",1);
				Debug.Log("btn->  "+blnSound);
			}
		}
		else if(objectName == "btnNext"){
			// On leaving bay carindex, its outer walls slide sideways and the middle one drops,
			// the camera rises to y 8, and showNextVehicle then moves it along z.
			isAnimat = true;

			if(carindex < camposZ.Length-1)
			{
				auOpenDoor.Play();

				iTween.MoveTo(goWall[carindex,0],iTween.Hash("x",-0.5,"easetype",iTween.EaseType.linear,"time",1.0,"islocal",true));
				iTween.MoveTo(goWall[carindex,1],iTween.Hash("y",-2.5,"easetype",iTween.EaseType.linear,"time",1.0,"islocal",true));
				iTween.MoveTo(goWall[carindex,2],iTween.Hash("x",0.5,"easetype",iTween.EaseType.linear,"time",1.0,"islocal",true));

				iTween.MoveTo(gameObject,iTween.Hash("y",8,"time",1.2,"easetype",iTween.EaseType.linear,"islocal",true,"ignoretimescale",true,"oncomplete","showNextVehicle","oncompletetarget",gameObject));

				// Incremented before the rise finishes, so showNextVehicle and ShowTruckName see
				// the new bay; for example, 0 becomes 1 and the camera later reaches z -17.
				carindex++;

				iTween.MoveTo(goTruckName,iTween.Hash("y",-20,"easetype",iTween.EaseType.linear,"time",0.5f,"ignoretimescale",true,"islocal",true));
				iTween.MoveTo(goUnlockTruckMsg,iTween.Hash("x",-50,"easetype",iTween.EaseType.linear,"time",0.5f,"ignoretimescale",true,"islocal",true));

				// The light stays off during camera travel until showLights turns it back on.
				goDirectionalLight.SetActive(false);

				StartCoroutine("ShowTruckName");
			}

		}else if(objectName == "btnPrev"){
			isAnimat = true;
			if(carindex > 0)
			{
				auOpenDoor.Play();

				// Decremented first, so the walls closed are those of the bay being returned to,
				// back to the positions CloseAllDoors uses.
				carindex--;

				iTween.MoveTo(goWall[carindex,0],iTween.Hash("x",-0.3,"easetype",iTween.EaseType.linear,"time",1.0,"islocal",true));
				iTween.MoveTo(goWall[carindex,1],iTween.Hash("y",3.22,"easetype",iTween.EaseType.linear,"time",1.0,"islocal",true));
				iTween.MoveTo(goWall[carindex,2],iTween.Hash("x",0.3,"easetype",iTween.EaseType.linear,"time",1.0,"islocal",true));

				// z changes during the rise here, so showPrevVehicle only lowers y; for example,
				// going from bay 2 to 1 moves the camera to z -17, y 8 and then down to y 2.5.
				iTween.MoveTo(gameObject,iTween.Hash("z",camposZ[carindex],"y",8,"time",1.0,"easetype",iTween.EaseType.linear,"islocal",true,"ignoretimescale",true,"oncomplete","showPrevVehicle","oncompletetarget",gameObject));		
				goDirectionalLight.SetActive(false);

				iTween.MoveTo(goTruckName,iTween.Hash("y",-20,"easetype",iTween.EaseType.linear,"time",0.5f,"ignoretimescale",true,"islocal",true));
				iTween.MoveTo(goUnlockTruckMsg,iTween.Hash("x",-50,"easetype",iTween.EaseType.linear,"time",0.5f,"ignoretimescale",true,"islocal",true));

				StartCoroutine("ShowTruckName");
			}

		}else if(objectName == "btnBackTruck")
		{
			// gopos1 sees ScreenStatus Menu, takes the camera to the menu pose and closes all
			// doors.
			isAnimat = true;
			carindex = 0;
			auOpenDoor.Play();

			goDirectionalLight.SetActive(false);

			ScreenStatus = screenStatus.Menu;

			iTween.ScaleTo(goTruckSelUI, iTween.Hash("y",20,"x",20,"time",0.25,"easetype",iTween.EaseType.easeInBounce,"islocal",true));

			iTween.MoveTo(goTruckName,iTween.Hash("y",-20,"easetype",iTween.EaseType.linear,"time",0.5f,"ignoretimescale",true,"islocal",true));

            iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", 3, "z", -60, "time", 1.0f, "easetype", "linear", "islocal", true, "oncomplete", "gopos1", "oncompletetarget", gameObject));
						
		}
		else if(objectName == "btnGo")
		{
			isAnimat = true;
			auOpenDoor.Play();

			// The truck at the current bay becomes the selected one and is saved, so SetLevels
			// reads the level locks for it.
			selectedCar = carindex;
			PlayerPrefs.SetInt("selectedcar",selectedCar);
			ScreenStatus = screenStatus.LevelSel;
			SetLevels();
			// Uses nextPage so the buttons match the level page still on screen from before.
			setNextPrevBtns(nextPage);

			goDirectionalLight.SetActive(false);

			iTween.ScaleTo(goTruckSelUI, iTween.Hash("y",20,"x",20,"time",0.25,"easetype",iTween.EaseType.easeInBounce,"islocal",true));

			iTween.MoveTo(goTruckName,iTween.Hash("y",-20,"easetype",iTween.EaseType.linear,"time",0.5f,"ignoretimescale",true,"islocal",true));

            iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", 3, "z", -60, "time", 1.0f, "easetype", "linear", "islocal", true, "oncomplete", "gopos1", "oncompletetarget", gameObject));
			
		}
		else if(objectName == "btnBackLevel")
		{
			isAnimat = true;
			auOpenDoor.Play();

			ScreenStatus = screenStatus.TruckSel;

			// The camera goes back to the first bay, so the truck shown is truck 0.
			carindex = 0;
			setNextPrevBtns(carindex);

			goLevelSelUI.SetActive(false);

			StartCoroutine("ShowTruckName");

            iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", 3, "z", -60, "time", 1.0f, "easetype", "linear", "islocal", true, "oncomplete", "gopos1", "oncompletetarget", gameObject));
            // Undoes the y rotation of 15 degrees used for the level-selection pose.
            iTween.RotateTo(gameObject, iTween.Hash("y", 0, "time", 1.0f, "easetype", "linear", "islocal", true));
		}
		else if(objectName == "btnNextLevel")
		{
			// With 3 pages and nextPage 0, currPage becomes 0 and nextPage 1, so page 0 slides to
			// x -32 and showNextPage(1) brings page 1 to x 0.
			if (nextPage < CommonFunctions.totalLevelPages-1) {
				currPage = nextPage;
				nextPage++;
			}
            
            iTween.MoveTo(levelPages[currPage], iTween.Hash("x", -32, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInBack, "oncomplete", "showNextPage", "oncompleteparams", nextPage, "oncompletetarget", gameObject,"ignoretimescale",true));
		}
		else if(objectName == "btnPrevLevel")
		{
            Debug.Log("prev" + nextPage);
			// Mirror of btnNextLevel: from nextPage 1, page 1 slides to x 32 and page 0 returns to
			// x 0.
			if (nextPage > 0) {
				currPage = nextPage;				
				nextPage--;
			}
            iTween.MoveTo(levelPages[currPage],iTween.Hash("x",32,"time",0.5f,"islocal",true,"easetype",iTween.EaseType.easeInBack,"oncomplete","showNextPage","oncompleteparams",nextPage,"oncompletetarget",gameObject,"ignoretimescale",true));
		}
	}


	/// <summary>
	/// Static and set before each camera move, so gopos1 can choose the next leg from it.
	/// </summary>
	public static screenStatus ScreenStatus;
	/// <summary>
	/// Input lock for a screen or bay transition, set by the button handlers and cleared by the
	/// tween or coroutine callbacks.
	/// </summary>
	private bool isAnimat;
	private bool isUnlockDone;

	/// <summary>
	/// One row per truck bay and one column per wall (wall0 to wall2), filled in Awake.
	/// </summary>
	public GameObject[,] goWall = new GameObject[5,3];

	private void animPunchScale(GameObject go, float scalevalue)
	{
		iTween.PunchScale(go, iTween.Hash("x", scalevalue, "y", scalevalue, "easetype", iTween.EaseType.easeOutBack, "time", 1f));
	}

	/// <summary>
	/// Shows Prev/Next for trucks or level pages according to ScreenStatus, and does nothing in
	/// Menu. Index 0 is tested first, so with one page only Next shows; with 3 level pages, 0 hides
	/// Prev, 2 hides Next and 1 shows both.
	/// </summary>
	private void setNextPrevBtns(int pgNo)
	{		
		if (ScreenStatus == screenStatus.TruckSel) 
		{
			if(pgNo == 0)
			{
				trBtnPrev.gameObject.SetActive(false);
				trBtnNext.gameObject.SetActive(true);
			}else if(pgNo == (CommonFunctions.totalPlayerTrucks-1))
			{
				trBtnPrev.gameObject.SetActive(true);
				trBtnNext.gameObject.SetActive(false);
			}else{
				trBtnPrev.gameObject.SetActive(true);
				trBtnNext.gameObject.SetActive(true);
			}
		}else if (ScreenStatus == screenStatus.LevelSel) 
		{
			if(pgNo == 0)
			{
				trBtnPrevLevel.gameObject.SetActive(false);
				trBtnNextLevel.gameObject.SetActive(true);
			}else if(pgNo == (CommonFunctions.totalLevelPages-1))
			{
				trBtnPrevLevel.gameObject.SetActive(true);
				trBtnNextLevel.gameObject.SetActive(false);
			}else{
				trBtnPrevLevel.gameObject.SetActive(true);
				trBtnNextLevel.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Called by iTween once the camera has risen; it descends into bay carindex, and showLights
	/// ends the transition.
	/// </summary>
	private void showNextVehicle()
	{
        iTween.MoveTo(gameObject, iTween.Hash("z", camposZ[carindex], "y", camposY[carindex], "time", 1.0f, "easetype", "linear", "islocal", true, "ignoretimescale", true, "oncomplete", "showLights", "oncompletetarget", gameObject));
		setNextPrevBtns(carindex);

		SetLockedTrucks(carindex);
	}

	private void showPrevVehicle()
	{
        iTween.MoveTo(gameObject, iTween.Hash("y", camposY[carindex], "time", 1.0f, "easetype", "linear", "islocal", true, "ignoretimescale", true, "oncomplete", "showLights", "oncompletetarget", gameObject));
     
		setNextPrevBtns(carindex);
		SetLockedTrucks(carindex);
	}

	/// <summary>
	/// The lock state is a "yes" or "no" string; for any other value neither branch runs, and the
	/// Go button and message keep their current state.
	/// </summary>
	public void SetLockedTrucks(int carNum)
	{	

		if(CommonFunctions.getGameDictionaryData("playertruck"+carNum.ToString()+"locked")=="yes")
		{
			trBtnGo.gameObject.SetActive(false);
			// The unlock score must be a numeric string, or int.Parse throws.
			truckunlockscore = int.Parse(CommonFunctions.getGameDictionaryData("playertruck"+carindex.ToString()+"unlockvalue"));
			goUnlockTruckMsg.SetActive(true);

			StartCoroutine("ShowUnlockUI",carNum);
		}
		else if(CommonFunctions.getGameDictionaryData("playertruck"+carNum.ToString()+"locked")=="no")
		{
			goUnlockTruckMsg.SetActive(false);
			trBtnGo.gameObject.SetActive(true);
			// Parks the message off-screen at x -50 so ShowUnlockUI can slide it in to x 0 later.
			goUnlockTruckMsg.transform.localPosition = new Vector3(-50f,6f,1f);
		}
	}


	/// <summary>
	/// Sets the unlock message, waits 1 s, then slides the message into view.
	/// </summary>
	private IEnumerator ShowUnlockUI(int num)
	{
		
			goUnlockTruckMsg.GetComponent<TextMesh>().text = "UNLOCK THIS TRUCK WITH SCORE "+CommonFunctions.getGameDictionaryData("playertruck"+carindex.ToString()+"unlockvalue").ToString();
			yield return new WaitForSeconds(1f);
			iTween.MoveTo(goUnlockTruckMsg,iTween.Hash("x",0,"easetype",iTween.EaseType.linear,"time",0.5,"ignoretimescale",true,"islocal",true));
		
	}
	/// <summary>
	/// Waits 2 s for the camera move, shows the name of truck carindex, slides it up to y -6.5 and
	/// releases the input lock.
	/// </summary>
	private IEnumerator ShowTruckName()
	{
		
		yield return new WaitForSeconds(2f);		
		goTruckName.GetComponent<TextMesh>().text = CommonFunctions.getGameDictionaryData("playertruck"+carindex.ToString()+"name");
		iTween.MoveTo(goTruckName,iTween.Hash("y",-6.5,"easetype",iTween.EaseType.linear,"time",0.5f,"ignoretimescale",true,"islocal",true));
		isAnimat = false;
	}

	private void showMenu()
	{
		goMenuUI.SetActive(true);
		isAnimat = false;
	}
	/// <summary>
	/// The 2 s wait keeps the loading popup on screen before the gameplay scene loads.
	/// </summary>
	private IEnumerator showGamePlay()
	{	
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("gameplay");
	}
	private void showLights()
	{
		if(!goTruckSelUI.activeSelf)
		goTruckSelUI.SetActive(true);

		goDirectionalLight.SetActive(true);
		isAnimat = false;
	}
	private void showLevelSel()
	{
		if(!goLevelSelUI.activeSelf)
		goLevelSelUI.SetActive(true);
		isAnimat = false;
	}

	/// <summary>
	/// Puts every bay's walls back to their closed positions, so bays opened by btnNext are shut
	/// when the camera leaves truck selection.
	/// </summary>
	private void CloseAllDoors()
	{
		for(int i=0;i<goTrucksSel.Length;i++)
		{			
			for(int j=0;j<3;j++)
			{				
			 if(j==0)
				{
					goWall[i,j].transform.localPosition = new Vector3(-0.3f,3.22f,0);
				}else if(j==1)
				{
					goWall[i,j].transform.localPosition = new Vector3(0,3.22f,0);
				}else if(j==2)
				{
					goWall[i,j].transform.localPosition = new Vector3(0.3f,3.22f,0);
				}
			}			
		}

	}
	/// <summary>
	/// Second leg of the moves that pass through (0,3,-60), called by name from iTween;
	/// ScreenStatus, set before the first leg, picks the destination.
	/// </summary>
	private void gopos1()
	{		
		switch(ScreenStatus)
		{
		case screenStatus.Menu:

			goTruckSelUI.SetActive(false);
			goLevelSelUI.SetActive(false);			

            iTween.MoveTo(gameObject, iTween.Hash("x", 180, "y", 42, "z", 150, "time", 1.0f, "easetype", "linear", "islocal", true, "ignoretimescale", true, "oncomplete", "showMenu", "oncompletetarget", gameObject));
			CloseAllDoors();
		break;

		case screenStatus.TruckSel:

			// Restores the scales left by earlier buttons, 0 for the menu and 20 for the truck UI,
			// back to 1.
			iTween.ScaleTo(goMenuUI, iTween.Hash("y",1,"x",1,"time",0.25,"easetype",iTween.EaseType.linear,"islocal",true));
			
			goMenuUI.SetActive(false);			
			goLevelSelUI.SetActive(false);

			iTween.ScaleTo(goTruckSelUI, iTween.Hash("y",1,"x",1,"time",0.25,"easetype",iTween.EaseType.linear,"islocal",true));

            iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", 2.5, "z", -37, "time", 1.0f, "easetype", "linear", "oncomplete", "showLights", "oncompletetarget", gameObject));
			break;

		case screenStatus.LevelSel:
			// Entering level selection shows a fullscreen ad, then the camera flies to the level
			// pose and turns to 15 degrees on y.
			CommonFunctions.showFullscreenAds("start");
			iTween.ScaleTo(goTruckSelUI, iTween.Hash("y",1,"x",1,"time",0.25,"easetype",iTween.EaseType.linear,"islocal",true,"delay",0.1f));

			goTruckSelUI.SetActive(false);
			goMenuUI.SetActive(false);

            iTween.MoveTo(gameObject, iTween.Hash("x", 286, "y", 50.5, "z", 226, "time", 1.0f, "easetype", "linear", "islocal", true, "ignoretimescale", true));
            iTween.RotateTo(gameObject, iTween.Hash("y", 15, "time", 1.0f, "easetype", "linear", "islocal", true, "oncomplete", "showLevelSel", "oncompletetarget", gameObject));
			CloseAllDoors();
		break;
		}
	}

	/// <summary>
	/// Brings a page back to local x = 0; outgoing pages leave at local x = -32 or 32.
	/// </summary>
	private void showNextPage(int pageNo)
	{

        // pageNo arrives through oncompleteparams, and the buttons are refreshed once the outgoing
        // slide has finished.
        iTween.MoveTo(levelPages[pageNo], iTween.Hash("x", 0, "time", 0.3f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true));
		setNextPrevBtns(pageNo);
	}

	/// <summary>
	/// For each level, shows the lock icon or the level number for selectedCar; levels must hold at
	/// least totalLevels entries.
	/// </summary>
	public void SetLevels()
	{
		for(int i=0;i<CommonFunctions.totalLevels;i++)
		{
			if(CommonFunctions.getGameDictionaryData("level"+i.ToString()+"player"+selectedCar.ToString()+"locked")=="yes")
			{
				levels[i].transform.FindChild("lock").gameObject.SetActive(true);
				levels[i].transform.FindChild("tmLevel").gameObject.SetActive(false);
			
			}else{
				levels[i].transform.FindChild("lock").gameObject.SetActive(false);
				levels[i].transform.FindChild("tmLevel").gameObject.SetActive(true);

			}
		}
	}

	public void Hide_PopUp(GameObject hide)
	{

		// Squashes y to 0 over 0.2 s, then doDisable deactivates the object; ignoretimescale keeps
		// this running while time is stopped.
		iTween.ScaleTo(hide, iTween.Hash("y",0,"time",0.2f,"easetype",iTween.EaseType.linear,"ignoretimescale",true, "oncomplete","doDisable","oncompleteparams",hide,"oncompletetarget",gameObject));
	}
	public void Show_PopUp(GameObject Show)
	{
		// Activated before tweening, since an inactive object would not animate; y goes back to 1,
		// undoing Hide_PopUp.
		Show.SetActive (true);
		iTween.ScaleTo(Show, iTween.Hash("y",1.0f,"time",0.2f,"easetype",iTween.EaseType.linear,"ignoretimescale",true));
	}

	/// <summary>
	/// Target of Hide_PopUp's oncomplete, looked up by name, so renaming it breaks popup hiding
	/// without a compile error.
	/// </summary>
	private void doDisable(GameObject go)
	{
		go.SetActive(false);
	}

}
