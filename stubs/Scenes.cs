// Stand-in for the game's Unity scenes (splash, menu, gameplay): builds each scene's objects when it
// loads, with the components the scripts get and every inspector field filled. Objects that no
// script names are named after the field that holds them. Popups and the truck and level selection
// UIs start inactive, popups with scale y 0.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public static void Build(string scene)
	{
		// A scene name other than these three builds no objects, and Engine has already cleared
		// the old ones, so nothing is left loaded; Unity instead logs an error for a scene that is
		// not in the build and keeps the current one.
		if (scene == "splash") Add<splash>("splash", null);
		else if (scene == "menu") Menu();
		else if (scene == "gameplay") Gameplay();
	}

	private static GameObject Make(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	private static T Add<T>(string name, GameObject parent) where T : Component, new() { return Make(name, parent).AddComponent<T>(); }

	private static GameObject Popup(string name)
	{
		GameObject popup = Make(name, null, active: false);
		popup.transform.localScale = new Vector3(1, 0, 1);
		return popup;
	}

	private static ObserverCollider[] Buttons(GameObject parent, params string[] names)
	{
		return names.Select(name => Add<ObserverCollider>(name, parent)).ToArray();
	}

	private static void Menu()
	{
		mainmenu menu = Add<mainmenu>("MainCamera", null);
		menu.transform.localPosition = new Vector3(180, 42, 150);
		menu.auButton = menu.gameObject.AddComponent<AudioSource>();
		menu.auOpenDoor = Add<AudioSource>("auOpenDoor", menu.gameObject);
		menu.goDirectionalLight = Make("goDirectionalLight", null);
		menu.matsoundon = new Material("soundon");
		menu.matsoundoff = new Material("soundoff");

		menu.goMenuUI = Make("goMenuUI", null);
		menu.goTruckSelUI = Make("goTruckSelUI", null, active: false);
		menu.goLevelSelUI = Make("goLevelSelUI", null, 286, 50.5f, 236, false);
		menu.allColliders = Buttons(menu.goMenuUI, "btnPlay", "btnSound")
			.Concat(Buttons(menu.goTruckSelUI, "btnNext", "btnPrev", "btnGo", "btnBackTruck"))
			.Concat(Buttons(menu.goLevelSelUI, "btnBackLevel", "btnNextLevel", "btnPrevLevel")).ToArray();
		menu.trBtnSound = menu.allColliders[1].transform;
		Add<Renderer>("img", menu.trBtnSound.gameObject);
		menu.trBtnNext = menu.allColliders[2].transform;
		menu.trBtnPrev = menu.allColliders[3].transform;
		menu.trBtnGo = menu.allColliders[4].transform;
		menu.btnGo = menu.trBtnGo.gameObject;
		menu.trBtnNextLevel = menu.allColliders[7].transform;
		menu.trBtnPrevLevel = menu.allColliders[8].transform;
		menu.tmTotalScore = Add<TextMesh>("tmTotalScore", menu.goMenuUI);
		menu.tmUnlockscore = Add<TextMesh>("tmUnlockscore", menu.goTruckSelUI);
		menu.goTruckName = Make("goTruckName", menu.goTruckSelUI, 0, -20);
		menu.goTruckName.AddComponent<TextMesh>();
		menu.goUnlockTruckMsg = Make("goUnlockTruckMsg", menu.goTruckSelUI, -50, 6, 1);
		menu.goUnlockTruckMsg.AddComponent<TextMesh>();

		// Ten level buttons a page, named by level index and tagged "level"; pages after the first
		// wait off to the side.
		menu.levelPages = Enumerable.Range(0, CommonFunctions.totalLevelPages).Select(p => Make("levelPages" + p, menu.goLevelSelUI, p == 0 ? 0 : 32)).ToArray();
		menu.levelColliders = Enumerable.Range(0, CommonFunctions.totalLevels).Select(i => Buttons(menu.levelPages[i / 10], i.ToString())[0]).ToArray();
		menu.levels = menu.levelColliders.Select(level => level.gameObject).ToArray();
		foreach (GameObject level in menu.levels)
		{
			level.tag = "level";
			Make("lock", level);
			Add<TextMesh>("tmLevel", level).text = (int.Parse(level.name) + 1).ToString();
		}

		menu.popupLoading = Popup("popupLoading");
		menu.popupExit = Popup("popupExit");
		menu.popupColliders = Buttons(menu.popupExit, "btnexitno", "btnexityes");

		// The five truck bays, each with its truck and three closed doors.
		menu.goTrucksSel = new GameObject[CommonFunctions.totalPlayerTrucks];
		for (int i = 0; i < menu.goTrucksSel.Length; i++)
		{
			GameObject part = Make("part" + i, null, 0, 0, -38 + i * 20);
			menu.goTrucksSel[i] = Make("goTrucksSel" + i, part);
			for (int j = 0; j < 3; j++) Make("wall" + j, part, (j - 1) * 0.3f, 3.22f);
		}
	}

	private static void Gameplay()
	{
		controls hud = Add<controls>("controlsUI", null);
		hud.dispTime = Add<TextMesh>("dispTime", hud.gameObject);
		gameplay game = Add<gameplay>("gameplay", null);
		game.auButton = game.gameObject.AddComponent<AudioSource>();
		Add<SmoothFollow>("MainCamera", null).transform.localPosition = new Vector3(0, 5, -10);

		// The trucks' engine sounds play from the start; the HUD turns them off when the run ends.
		game.Trucks = Enumerable.Range(0, CommonFunctions.totalPlayerTrucks).Select(p => Make("Player" + p, null, active: false)).ToArray();
		hud.sounds = game.Trucks.Select(truck => truck.AddComponent<AudioSource>()).ToArray();
		foreach (GameObject truck in game.Trucks)
		{
			truck.AddComponent<Car>();
			truck.AddComponent<Rigidbody>();
			truck.GetComponent<AudioSource>().Play();
		}
		game.levels = Enumerable.Range(0, CommonFunctions.totalLevels).Select(i => Make("level" + (i + 1), null, i * 100, 0, 0, false)).ToArray();
		foreach (GameObject level in game.levels)
		{
			Make("_startpos", level, 5, 0.5f, 10).transform.localRotation = new Quaternion { eulerAngles = new Vector3(0, 90, 0) };
			Make("endpos", level, 40, 0, 250);
		}
		game.delivery = new[] { Make("delivery", null) };
		game.levelprops_0to9 = Make("levelprops_0to9", null, active: false);
		game.levelprops_10to19 = Make("levelprops_10to19", null, active: false);
		game.levelprops_20to29 = Make("levelprops_20to29", null, active: false);
		game.Train_obj = Make("Train_obj", null);
		Add<Train_Move>("train_enginecar", game.Train_obj);
		game.Train_obj2 = Make("Train_obj2", null);
		Add<Train_Move>("train_enginecar2", game.Train_obj2);
		game.Train_obj3 = Make("Train_obj3", null);
		game.Train_obj4 = Make("Train_obj4", null);
		game.finishPos = Make("finishPos", null);
		game.finishPole = Make("finishPole", game.finishPos);
		game.explosionPrefab = Make("explosionPrefab", null, active: false);
		game.matLightRed = new Material("lightred");
		game.matLightGreen = new Material("lightgreen");
		game.goEndLight1 = Make("goEndLight1", game.finishPos);
		game.goEndLight2 = Make("goEndLight2", game.finishPos);
		game.goEndLight3 = Make("goEndLight3", game.finishPos);
		foreach (GameObject light in new[] { game.goEndLight1, game.goEndLight2, game.goEndLight3 })
			light.AddComponent<Renderer>().material = game.matLightGreen;

		game.allBtns = Make("allBtns", null);
		game.popupControls = Popup("popupControls");
		game.popupLoading = Popup("popupLoading");
		game.popupLevelFailed = Popup("popupLevelFailed");
		game.popupLevelCleared = Popup("popupLevelCleared");
		game.popupUnlockTruck = Popup("popupUnlockTruck");
		game.popupGameEnd = Popup("popupGameEnd");
		foreach (GameObject popup in new[] { game.popupLevelFailed, game.popupLevelCleared })
			foreach (string text in new[] { "tmTime", "tmLevelScore", "tmTotalScore" }) Add<TextMesh>(text, popup);
		game.tmUnlockTruckMsg = Add<TextMesh>("tmUnlockTruckMsg", game.popupUnlockTruck);
		game.allColliders = Buttons(game.popupLevelFailed, "btnLFRestart", "btnLFLevels", "btnLFHome")
			.Concat(Buttons(game.popupLevelCleared, "btnLCNext", "btnLCRestart", "btnLCHome", "btnLCLevels"))
			.Concat(Buttons(game.popupUnlockTruck, "btnUnlockTruckYes"))
			.Concat(Buttons(game.popupGameEnd, "btnGameEndHome", "btnGameEndLevels")).ToArray();
	}
}
