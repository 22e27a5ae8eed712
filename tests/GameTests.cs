/*
 * Runs each scenario through Player's text commands, then checks objects found through Engine,
 * values in PlayerPrefs and CommonFunctions' dictionary, and the captured console lines. The tests
 * share static state (Engine's objects, the PlayerPrefs file, Console and the game's static
 * fields), so parallel runs are off and the constructor resets the parts the tests change.
 * StartLevel goes straight to gameplay with mainmenu's static level and truck set, and ClearIn
 * then ends that level with a chosen elapsed time. A wait of s seconds runs round(s × 30) frames.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the player does, from a fresh PlayerPrefs, with frames stepped without sleeping.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Receives all Console output, which carries Debug.Log, the ad lines and the scene-load lines,
	/// so tests can search it.
	/// </summary>
	private readonly StringWriter log = new StringWriter();

	public GameTests()
	{
		System.Console.SetOut(log);
		// An empty PlayerPrefs file lets the tests expect first-run defaults; Engine.quit and
		// showLevelSelection are reset because the exit popup and the Levels buttons leave them
		// set.
		PlayerPrefs.DeleteAll();
		Engine.quit = false;
		controls.showLevelSelection = false;
		// Load runs one frame of whatever scene is current, then builds splash and runs its Awake;
		// the 1.5 s wait (45 frames) is what the first test relies on to see the menu loaded.
		Player.Load("splash");
		Run("wait 1.5");
	}

	private static void Run(params string[] commands)
	{
		foreach (string command in commands) Player.Command(command);
	}

	/// <summary>
	/// Looks among inactive objects too, so hidden popups and UIs can be found and asserted
	/// inactive; a path "a/b" reaches a child by name.
	/// </summary>
	private static GameObject Find(string name) { return Engine.Find(name, false); }
	private static bool Active(string name) { return Find(name).activeInHierarchy; }
	private static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }
	private static string Data(string key) { return CommonFunctions.getGameDictionaryData(key); }

	private static void StartLevel(int level, int car)
	{
		// Sets the statics the menu would set, so gameplay starts with this level index and truck
		// without going through the menu; the 0.5 s wait runs 15 frames.
		mainmenu.selectedLevel = level;
		mainmenu.selectedCar = car;
		Player.Load("gameplay");
		Run("wait 0.5");
	}

	private static void ClearIn(int seconds)
	{
		// The call below runs with no frame in between, so the time set here is still in place
		// when showLevelCleared runs, before controls.Update copies the stopwatch over it.
		Find("controlsUI").GetComponent<controls>().tsTotalTime = System.TimeSpan.FromSeconds(seconds);
		Run("call gameplay showLevelCleared", "wait 2");
	}

	[Fact]
	public void SplashLoadsMenuWithFirstRunDefaults()
	{
		Assert.Contains("scene menu", log.ToString());
		Assert.Contains("ad: banner", log.ToString());
		Assert.Equal("Total Score\n0", Text("tmTotalScore"));
		Assert.True(Active("btnPlay"));
		Assert.Equal("no", PlayerPrefs.GetString("level0player4locked"));
		Assert.Equal("yes", PlayerPrefs.GetString("level1player0locked"));
		Assert.Equal("no", PlayerPrefs.GetString("playertruck0locked"));
		Assert.Equal("yes", PlayerPrefs.GetString("playertruck1locked"));
		Assert.Equal("2500", PlayerPrefs.GetString("playertruck1unlockvalue"));
	}

	[Fact]
	public void MenuKeepsSavedDataOnTheNextRun()
	{
		// Written straight to PlayerPrefs, not through CommonFunctions, so the dictionary holds it
		// only if loading the menu reads stored values back.
		PlayerPrefs.SetString("level5player0locked", "no");
		Player.Load("menu");
		Assert.Equal("no", Data("level5player0locked"));
	}

	[Fact]
	public void SoundTogglesAndTheChoiceIsKept()
	{
		Run("tap btnSound");
		Assert.Equal("soundoff", Find("img").GetComponent<Renderer>().material.name);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("GameSound"));
		Player.Load("menu");
		Assert.Equal("soundoff", Find("img").GetComponent<Renderer>().material.name);
		// After Load the new menu has had only Awake; these three frames let its Start run before
		// the tap.
		Run("wait 0.1", "tap btnSound");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("soundon", Find("img").GetComponent<Renderer>().material.name);
	}

	[Fact]
	public void PlayShowsTheFirstTruck()
	{
		Run("tap btnPlay", "wait 3");
		Assert.True(Active("goTruckSelUI"));
		Assert.False(Active("btnPrev"));
		Assert.True(Active("btnNext"));
		Assert.True(Active("btnGo"));
		Assert.Equal("TRUCK 1", Text("goTruckName"));
	}

	[Fact]
	public void BrowsingTrucksShowsLockedOnesAndIgnoresTapsWhileMoving()
	{
		// The Prev tap comes with no wait after Next, while the bays are still moving; TRUCK 2
		// being shown proves that tap was ignored.
		Run("tap btnPlay", "wait 3", "tap btnNext", "tap btnPrev", "wait 3");
		Assert.False(Active("btnGo"));
		Assert.Equal("UNLOCK THIS TRUCK WITH SCORE 2500", Text("goUnlockTruckMsg"));
		Assert.Equal("TRUCK 2", Text("goTruckName"));
		Run("tap btnPrev", "wait 3");
		Assert.True(Active("btnGo"));
		Assert.Equal("TRUCK 1", Text("goTruckName"));
		Run("tap btnNext", "wait 3", "tap btnNext", "wait 3", "tap btnNext", "wait 3", "tap btnNext", "wait 3");
		Assert.Equal("TRUCK 5", Text("goTruckName"));
		Assert.False(Active("btnNext"));
	}

	[Fact]
	public void BackFromTrucksReturnsToTheMenuWithDoorsClosed()
	{
		Run("tap btnPlay", "wait 3", "tap btnNext", "wait 3", "tap btnBackTruck", "wait 3");
		Assert.True(Active("goMenuUI"));
		Assert.False(Active("goTruckSelUI"));
		// wall0 of part0 was built at x (0 − 1) × 0.3 = −0.3 and y 3.22, so this checks the door
		// is back where it started; comparing ToString strings rounds to two decimals.
		Assert.Equal(new Vector3(-0.3f, 3.22f, 0).ToString(), Find("part0/wall0").transform.localPosition.ToString());
	}

	[Fact]
	public void GoOpensLevelSelectionAndPagesStopAtTheEnds()
	{
		Run("tap btnPlay", "wait 3", "tap btnGo", "wait 3");
		Assert.Equal(0, PlayerPrefs.GetInt("selectedcar"));
		Assert.Contains("ad: fullscreen start", log.ToString());
		Assert.True(Active("goLevelSelUI"));
		Assert.True(Active("0/tmLevel"));
		Assert.True(Active("1/lock"));
		Assert.False(Active("btnPrevLevel"));
		Run("tap btnNextLevel", "wait 1", "tap btnNextLevel", "wait 1");
		// Page 0 starts at x 0 and the others at 32, so levelPages2 at 0 after two Next taps means
		// it now stands where the first page stood.
		Assert.Equal(0f, Find("levelPages2").transform.localPosition.x);
		Assert.False(Active("btnNextLevel"));
		Run("tap btnPrevLevel", "wait 1", "tap btnPrevLevel", "wait 1");
		Assert.Equal(0f, Find("levelPages0").transform.localPosition.x);
		Assert.False(Active("btnPrevLevel"));
	}

	[Fact]
	public void BackFromLevelsShowsTheFirstBayAndItsTruck()
	{
		CommonFunctions.changeGameDictionary("playertruck1locked", "no");
		Run("tap btnPlay", "wait 3", "tap btnNext", "wait 3", "tap btnGo", "wait 3", "tap btnBackLevel", "wait 3");
		Assert.Equal(1, mainmenu.selectedCar);
		Assert.True(Active("goTruckSelUI"));
		// part0, the first bay, sits at z −38, so −37 is the camera's place at that bay; the truck
		// named is TRUCK 1 although selectedCar stays 1 until Go is tapped.
		Assert.Equal(-37f, Find("MainCamera").transform.position.z);
		Assert.Equal("TRUCK 1", Text("goTruckName"));
		Assert.False(Active("btnPrev"));
		Assert.True(Active("btnGo"));
		Run("tap btnGo", "wait 3");
		Assert.Equal(0, mainmenu.selectedCar);
	}

	[Fact]
	public void OnlyAnOpenLevelLoadsGameplay()
	{
		Run("tap btnPlay", "wait 3", "tap btnGo", "wait 3", "tap 1", "wait 0.5");
		Assert.False(Active("popupLoading"));
		Run("tap 0", "wait 0.5");
		Assert.True(Active("popupLoading"));
		Assert.False(Active("goLevelSelUI"));
		Run("wait 2");
		Assert.NotNull(Find("gameplay"));
	}

	[Fact]
	public void MenuIgnoresTapsWhileLoading()
	{
		mainmenu.isLoading = true;
		Run("tap btnPlay", "wait 3");
		Assert.Equal(mainmenu.screenStatus.Menu, mainmenu.ScreenStatus);
	}

	[Fact]
	public void EscapeOpensTheExitPopup()
	{
		Run("key escape", "wait 1");
		Assert.Contains("ad: fullscreen exit", log.ToString());
		Assert.True(Active("popupExit"));
		Run("tap btnexitno", "wait 1", "tap btnSound");
		Assert.False(Active("popupExit"));
		Assert.Equal(0f, AudioListener.volume);
		Run("key escape", "wait 1", "tap btnexityes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuOpensOnLevelSelectionWhenAsked()
	{
		controls.showLevelSelection = true;
		Player.Load("menu");
		Run("wait 2");
		Assert.True(Active("goLevelSelUI"));
		Assert.False(controls.showLevelSelection);
	}

	[Theory]
	[InlineData(0, "levelprops_0to9", false, true)]
	[InlineData(15, "levelprops_10to19", true, false)]
	[InlineData(25, "levelprops_20to29", false, false)]
	public void LevelStartsWithItsTruckPropsAndTrains(int level, string props, bool trains12, bool trains34)
	{
		StartLevel(level, 2);
		string name = "level" + (level + 1);
		Assert.True(Active(name));
		Assert.True(Active("Player2"));
		// Positions are compared as ToString strings, so to two decimals; level index n's objects
		// are named level(n + 1), so index 15 uses level16.
		Assert.Equal(Find(name + "/_startpos").transform.position.ToString(), Find("Player2").transform.position.ToString());
		Assert.Equal(Find(name + "/endpos").transform.position.ToString(), Find("finishPos").transform.position.ToString());
		Assert.True(Active(props));
		Assert.Equal(trains12, Active("Train_obj2"));
		Assert.Equal(trains34, Active("Train_obj4"));
		Assert.Same(Find("Player2").transform, SmoothFollow.target);
		Assert.True(Find("controlsUI").GetComponent<controls>().stopWatch.IsRunning);
		Assert.Equal("00:00", Text("dispTime"));
	}

	[Fact]
	public void CameraFollowsTheTruck()
	{
		StartLevel(3, 0);
		// SmoothFollow closes 0.1 of the gap each frame (damping 3 × 1/30 s), so after these 60
		// frames a gap is down to 0.9^60 ≈ 0.2 % of itself; the ±0.5 bands around x 0 and z −10
		// allow for that remainder.
		Run("wait 2");
		Vector3 offset = Find("MainCamera").transform.position - Find("Player0").transform.position;
		Assert.InRange(offset.x, -0.5f, 0.5f);
		Assert.InRange(offset.z, -10.5f, -9.5f);
	}

	[Fact]
	public void FailedLevelStopsTheRunOnce()
	{
		StartLevel(0, 0);
		// Calls the fail twice and then an unlock, with no frame between, to check that only the
		// first ends the run: one gameover ad, truck 1 still locked and no unlock popup.
		Run("call gameplay showlevelfaied", "call gameplay showlevelfaied", "call gameplay showUnlockTruck 1", "wait 3.5");
		Assert.Equal(RigidbodyConstraints.FreezeAll, Find("Player0").GetComponent<Rigidbody>().constraints);
		Assert.False(Find("controlsUI").GetComponent<controls>().stopWatch.IsRunning);
		Assert.False(Find("Player0").GetComponent<AudioSource>().isPlaying);
		Assert.False(Active("allBtns"));
		Assert.True(Active("popupLevelFailed"));
		Assert.Equal("Level Score\n0", Text("popupLevelFailed/tmLevelScore"));
		Assert.Equal("Total Score\n0", Text("popupLevelFailed/tmTotalScore"));
		Assert.Single(log.ToString().Split('\n'), line => line == "ad: fullscreen gameover");
		Assert.Equal("yes", Data("playertruck1locked"));
		Assert.False(Active("popupUnlockTruck"));
	}

	/// <summary>
	/// Each row starts from a saved total of 1000 on level 0, whose defaults are 60 s and 500
	/// points (60 + 0 × 5, 500 + 0 × 50); the score depends on truck and time, e.g. truck 1 gets
	/// 690 at 50 s but 600 at 70 s.
	/// </summary>
	[Theory]
	[InlineData(0, 50, 575)]
	[InlineData(1, 50, 690)]
	[InlineData(1, 70, 600)]
	[InlineData(2, 50, 805)]
	[InlineData(3, 50, 1035)]
	[InlineData(4, 50, 1495)]
	public void ClearedLevelScoresByTruckAndTime(int car, int seconds, int score)
	{
		PlayerPrefs.SetInt("totalscore", 1000);
		StartLevel(0, car);
		ClearIn(seconds);
		Assert.Equal("Level Score\n" + score, Text("popupLevelCleared/tmLevelScore"));
		Assert.Equal("Total Score\n" + (1000 + score), Text("popupLevelCleared/tmTotalScore"));
		Assert.Equal(1000 + score, PlayerPrefs.GetInt("totalscore"));
		Assert.Equal("no", Data("level1player" + car + "locked"));
		// Only the truck that played gets level 1 opened; (car + 1) % 5 checks another truck and
		// wraps car 4 to truck 0.
		Assert.Equal("yes", Data("level1player" + ((car + 1) % 5) + "locked"));
		Assert.Equal("lightred", Find("goEndLight3").GetComponent<Renderer>().material.name);
		Assert.Contains("ad: fullscreen gameover", log.ToString());
	}

	[Fact]
	public void LastLevelOpensNothingAndNextShowsTheGameEnd()
	{
		StartLevel(29, 0);
		ClearIn(500);
		// defaultPlayerData has keys only for levels 0 to 29, so null here means clearing the last
		// level wrote no key for a level past it.
		Assert.Null(Data("level30player0locked"));
		Run("tap btnLCNext", "wait 3");
		Assert.True(Active("popupGameEnd"));
		Assert.False(Active("popupLevelCleared"));
	}

	[Fact]
	public void UnlockingALockedTruckShowsItThenClears()
	{
		StartLevel(0, 0);
		Run("call gameplay showUnlockTruck 2", "wait 3.5");
		Assert.Equal("no", Data("playertruck2locked"));
		Assert.EndsWith("TRUCK 3", Text("tmUnlockTruckMsg"));
		Assert.True(Active("popupUnlockTruck"));
		Run("tap btnUnlockTruckYes", "wait 1");
		Assert.False(Active("popupUnlockTruck"));
		Assert.True(Active("popupLevelCleared"));
	}

	[Fact]
	public void AnOpenTruckGoesStraightToTheClearedPopup()
	{
		StartLevel(0, 0);
		Run("call gameplay showUnlockTruck 0", "wait 2");
		Assert.False(Active("popupUnlockTruck"));
		Assert.True(Active("popupLevelCleared"));
	}

	[Theory]
	[InlineData("showLevelCleared", "btnLCNext", "level3", false)]
	[InlineData("showLevelCleared", "btnLCRestart", "level2", false)]
	[InlineData("showlevelfaied", "btnLFRestart", "level2", false)]
	[InlineData("showLevelCleared", "btnLCHome", "goMenuUI", false)]
	[InlineData("showlevelfaied", "btnLFHome", "goMenuUI", false)]
	[InlineData("showLevelCleared", "btnLCLevels", "goLevelSelUI", true)]
	[InlineData("showlevelfaied", "btnLFLevels", "goLevelSelUI", true)]
	public void PopupButtonsLoadTheirScene(string end, string button, string shown, bool levelSelection)
	{
		StartLevel(1, 0);
		// The button sound is checked right after the tap, before the wait lets the next scene
		// replace the gameplay object.
		Run("call gameplay " + end, "wait 3.5", "tap " + button);
		Assert.True(Find("gameplay").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(levelSelection, controls.showLevelSelection);
		Run("wait 3");
		Assert.True(Active(shown));
	}

	[Theory]
	[InlineData("btnGameEndHome", "goMenuUI")]
	[InlineData("btnGameEndLevels", "goLevelSelUI")]
	public void GameEndButtonsGoBackToTheMenu(string button, string shown)
	{
		StartLevel(29, 0);
		ClearIn(500);
		Run("tap btnLCNext", "wait 3", "tap " + button, "wait 3");
		Assert.True(Active(shown));
	}

	[Fact]
	public void GameplayIgnoresTapsWhileLoading()
	{
		StartLevel(1, 0);
		Run("call gameplay showlevelfaied", "wait 3.5", "tap btnLFHome", "tap btnLFRestart", "wait 3");
		Assert.True(Active("goMenuUI"));
	}

	[Fact]
	public void WholePathFromSplashToTheNextOpenLevel()
	{
		Run("tap btnPlay", "wait 3", "tap btnGo", "wait 3", "tap 0", "wait 3");
		Run("call gameplay showLevelCleared", "wait 2", "tap btnLCNext", "wait 2");
		Assert.True(Active("level2"));
		Run("call gameplay showlevelfaied", "wait 3.5", "tap btnLFLevels", "wait 3");
		Assert.True(Active("goLevelSelUI"));
		Assert.True(Active("1/tmLevel"));
		Assert.False(Active("1/lock"));
	}
}
