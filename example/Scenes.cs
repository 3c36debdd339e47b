// Plays Unity's part in composing the game's scenes (Menu, Garage, FreeFlight1, FreeFlight2): only the objects
// the scenes' scripts look up, by the names they find them by, with the real scripts on them, the
// inspector fields set, and the scenes' buttons wired to the scripts' public methods. Art is blank.
using System;
using System.Collections.Generic;
using ProgressBar;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Start installs the loader, the builders create each scene's objects through Obj, Label, Btn and
/// Img, and Click and Flip then drive those objects the way a player would.
/// </summary>
public static class Scenes
{
	// Hands every Application.LoadLevel to Build, then loads the first scene.
	public static void Start(string scene)
	{
		// The loader is set before the first load, so this scene and every later
		// Application.LoadLevel are built by Build.
		Host.SceneLoader = Build;
		Host.LoadScene(scene);
	}

	// Scene names are matched without case, as the build settings do ("menu" is "Menu").
	public static void Build(string scene)
	{
		// For example, "FreeFlight2" becomes "freeflight2" and builds FreeFlight(2).
		switch (scene.ToLowerInvariant())
		{
			case "menu": Menu(); break;
			case "garage": Garage(); break;
			case "freeflight1": FreeFlight(1); break;
			case "freeflight2": FreeFlight(2); break;
			// Nothing is built for an unknown name, so any lookups in that scene find nothing.
			default: Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings"); break;
		}
	}

	// A scene button, as a player presses it: only an active one can be pressed.
	public static void Click(string button)
	{
		GameObject go = GameObject.Find(button);
		// Because GameObject.Find skips inactive objects, a button under a hidden panel also ends
		// up here, and the walk stops at that step.
		if (go == null) throw new InvalidOperationException("no active button " + button);
		go.GetComponent<Button>().onClick.Invoke();
	}

	// A toggle as Unity flips it: isOn changes, then its handler runs.
	public static void Flip(string toggle, Action handler)
	{
		// A missing or inactive toggle makes Find return null, and GetComponent on that null
		// throws.
		Toggle t = GameObject.Find(toggle).GetComponent<Toggle>();
		t.isOn = !t.isOn;
		// The toggles have no listeners of their own, so the caller passes the handler, and it
		// reads isOn after the change.
		handler();
	}

	/// <summary>
	/// Passing false to SetParent keeps the local transform, so positions set later on children are
	/// relative to the parent. An object made inactive hides itself and all its children from
	/// GameObject.Find.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The default text is empty, which Program's Show skips.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "")
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// With text null, no caption child is made; btLostRetry uses this and gets its own RetryText
	/// label.
	/// </summary>
	static GameObject Btn(string name, GameObject parent, UnityAction onClick, string text = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>();
		go.AddComponent<Button>().onClick.AddListener(onClick);
		if (text != null) Label("Text", go, text);
		return go;
	}

	static Image Img(string name, GameObject parent) { return Obj(name, parent).AddComponent<Image>(); }
	static Sprite Art(string name) { return new Sprite { name = name }; }
	static Texture2D Blank(string name) { return new Texture2D(1, 1) { name = name }; }

	/// <summary>
	/// Menu and Garage pass false, 0 and zero; FreeFlight passes true, the map number, and (0, 5,
	/// 0).
	/// </summary>
	static void Shared(bool initCAR, int map, Vector3 defPos)
	{
		StartUp startUp = Obj("StartUp").AddComponent<StartUp>();
		startUp.initCAR = initCAR;
		startUp.MapN = map;
		startUp.defPos = defPos;
		FPLocalization loc = Obj("Localization").AddComponent<FPLocalization>();
		loc.normFont = new Font { name = "Roboto" };
		loc.arabicFont = new Font { name = "ArabicFont" };
		changeFont font = Obj("Font").AddComponent<changeFont>();
		// The fonts are assigned to loc first, so normFont is already set when it is copied here.
		font.newFont = loc.normFont;
	}

	static void Menu()
	{
		Shared(false, 0, Vector3.zero);
		GameObject player = Obj("Player");
		RotateHeliMenu rotor = player.AddComponent<RotateHeliMenu>();
		rotor.transform1 = Obj("MainRotor", player).transform;
		rotor.transform2 = Obj("TailRotor", player).transform;

		GameObject canvas = Obj("Canvas");
		GameObject menuObject = Obj("Menu46", canvas);
		menuObject.AddComponent<AudioSource>();
		Menu46 menu = menuObject.AddComponent<Menu46>();
		// Background sits on the canvas next to Menu46, not under it.
		menu.background = Img("Background", canvas);
		menu.background1 = Art("background1");
		menu.background2 = Art("background2");
		menu.background3 = Art("background3");
		menu.background4 = Art("background4");

		menu.uiMenu = Obj("UIMenu", canvas);
		Btn("btPlay", menu.uiMenu, menu.openChoose, "Play");
		Btn("btGarage", menu.uiMenu, menu.onClickGarage, "Garage");
		Btn("btOption", menu.uiMenu, menu.onClickOption, "Options");
		Btn("btABOUT", menu.uiMenu, menu.onClickAbout, "About");
		Btn("btPUB", menu.uiMenu, menu.onClickPub, "More");
		Btn("btFB", menu.uiMenu, menu.onClickFB, "Facebook");
		menu.KMtext = Label("KMtext", menu.uiMenu);
		menu.Speedtext = Label("Speedtext", menu.uiMenu);
		menu.StarNbLabel = Label("StarNbLabel", menu.uiMenu);

		menu.uiOption = Obj("UIOption", canvas);
		// These toggles get no listener, which is why Program flips them with Scenes.Flip and
		// passes the Menu46 handler.
		menu.optSound = Obj("optSound", menu.uiOption).AddComponent<Toggle>();
		menu.optLefthand = Obj("optLefthand", menu.uiOption).AddComponent<Toggle>();
		// The options and about panels each have their own back button, and both use the same
		// onClickBack.
		Btn("btBackOption", menu.uiOption, menu.onClickBack, "Back");

		menu.uiAbout = Obj("UIAbout", canvas);
		Btn("btBackAbout", menu.uiAbout, menu.onClickBack, "Back");

		menu.uiPub = Obj("UIPub", canvas);
		menu.uiPubIas = Obj("UIPubIas", menu.uiPub);
		menu.uiPubQuit = Obj("UIPubQuit", menu.uiPub);
		menu.uiPubQuitYN = Obj("UIPubQuitYN", menu.uiPubQuit);
		Btn("btQuitYes", menu.uiPubQuitYN, menu.onClickQuitYes, "Yes");
		Btn("btQuitNo", menu.uiPubQuitYN, menu.onClickQuitNo, "No");
		menu.uiPubQuitYNR = Obj("UIPubQuitYNR", menu.uiPubQuit);
		// Both quit panels use the same Yes and No handlers; only the second one also has Rate.
		Btn("btQuitYesR", menu.uiPubQuitYNR, menu.onClickQuitYes, "Yes");
		Btn("btQuitNoR", menu.uiPubQuitYNR, menu.onClickQuitNo, "No");
		Btn("btRate", menu.uiPubQuitYNR, menu.onClickQuitRate, "Rate");

		menu.chooseUI = Obj("ChooseMap", canvas);
		Btn("btMap1", menu.chooseUI, menu.clickMap1, "Map 1");
		Btn("btMap2", menu.chooseUI, menu.clickMap2, "Map 2");
		Btn("btBackChoose", menu.chooseUI, menu.backChoose, "Back");

		menu.uiLoading = Obj("UILoading", canvas);
		menu.Loading = Label("LoadingText", menu.uiLoading);
		menu.Startext = Label("Startext", menu.uiLoading);
		// Btn returns the button object, which menu.BtGo keeps; btGo is also one of the names Show
		// reports.
		menu.BtGo = Btn("btGo", menu.uiLoading, menu.onClickPlay, "Go");
		menu.BtLoading = Obj("btLoading", menu.uiLoading);
		Btn("btAbortLoading", menu.uiLoading, menu.onClickPlayAbort, "Back");

		menu.uiAds = Obj("UIAds", canvas);
		// IASi6 is a root object, outside the canvas.
		menu.IASi6 = Obj("IASi6");
		menu.IASi6.AddComponent<GUITexture>();
	}

	static void Garage()
	{
		Shared(false, 0, Vector3.zero);
		// Of the scenes built here, only the garage gets an EventSystem.
		Obj("EventSystem").AddComponent<EventSystem>();
		Obj("GarageAnalytics").AddComponent<GarageAnalytics>();

		GameObject cam = Obj("Main Camera");
		// The MainCamera tag is what Camera.main looks for.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		CamGarage garage = cam.AddComponent<CamGarage>();
		// The Iap component goes on the camera object, next to CamGarage.
		garage.myIap = cam.AddComponent<Iap>();

		GameObject canvas = Obj("Canvas");
		GameObject panel = Obj("Panel", canvas);
		Btn("btBack", panel, garage.clickBack, "Back");
		Btn("btPlayGarage", panel, garage.clickPlay, "Play");
		Btn("btNext", panel, garage.NextCar, ">");
		Btn("btPrevious", panel, garage.PreviousCar, "<");
		Btn("btBuy", panel, garage.clickBuyCar, "Buy");
		garage.gameobjectLock = Obj("Lock", panel);
		// btStarUnlock is a child of Lock, so while Lock is inactive Scenes.Click("btStarUnlock")
		// throws.
		garage.starUnlock = Btn("btStarUnlock", garage.gameobjectLock, garage.clickStarCar, "Unlock");
		garage.txtStarU = Label("txtStarU", garage.gameobjectLock);
		garage.gameobjectLockTime = Obj("LockTime", panel);
		garage.txtTimeUnlock = Label("txtTimeUnlock", garage.gameobjectLockTime);
		garage.gameobjectLockDate = Obj("LockDate", panel);
		garage.gameObjectLockMap = Obj("LockMap", panel);
		garage.txtMapUnlock = Label("txtMapUnlock", garage.gameObjectLockMap);
		garage.gameobjectLockColor = Obj("LockColor", panel);
		garage.carName = Label("carName", panel);
		garage.txtBuyPrice = Label("txtBuyPrice", panel);
		garage.txtStars = Label("txtStars", panel);
		garage.progressAcc = Obj("progressAcc", panel).AddComponent<ProgressBarBehaviour>();
		garage.progressSpeed = Obj("progressSpeed", panel).AddComponent<ProgressBarBehaviour>();
		garage.progressHand = Obj("progressHand", panel).AddComponent<ProgressBarBehaviour>();
		// Both colour pickers are root objects, not under the canvas.
		garage.guiColorPick = Obj("ColorPick").AddComponent<GUITexture>();
		garage.guiColorPickLock = Obj("ColorPickLock").AddComponent<GUITexture>();
		garage.txtColorPick = Blank("colorwheel");
		garage.pointOn = Art("pointOn");
		garage.pointOff = Art("pointOff");

		// Heli 1 is free, heli 2 costs stars, heli 3 comes with the first map completed.
		garage.allCars = new List<GameObject>();
		garage.allPoints = new List<Image>();
		// Worked values: heli1 has Acc100 60, Speed100 50 and Hand100 60; heli2 has 80, 70 and 70
		// and needs 10 stars; heli3 has 100, 90 and 80, the top of the 0..100 range.
		for (int i = 1; i <= 3; i++)
		{
			GameObject heli = Obj("Heli" + i);
			CarInfo info = heli.AddComponent<CarInfo>();
			info.ID = "heli" + i;
			// The red channel is 124 on a 0..255 scale, turned into the 0..1 range that Color
			// uses.
			info.defaultColor = new Color(124f / 255f, 0, 0);
			info.MainTexture = new Material { name = "heli" + i };
			info.canColor = true;
			info.Acc100 = 40 + 20 * i;
			info.Speed100 = 30 + 20 * i;
			info.Hand100 = 50 + 10 * i;
			info.StarToUnlock = i == 2 ? 10 : 0;
			info.CompleteMapUnlock = i == 3;
			garage.allCars.Add(heli);
			// allPoints is filled in the same loop as allCars, so index i of each list refers to
			// the same helicopter.
			garage.allPoints.Add(Img("point" + i, panel));
		}
	}

	static void FreeFlight(int map)
	{
		// The default position is 5 metres above the origin.
		Shared(true, map, new Vector3(0, 5, 0));
		Obj("GarageAnalytics").AddComponent<GarageAnalytics>();
		Obj("ManageQuality").AddComponent<ManageQuality>();
		Obj("ManageObject").AddComponent<ManageObject>();
		ToolBoard tool = Obj("ToolBoard").AddComponent<ToolBoard>();

		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraMove>();
		Write write = cam.AddComponent<Write>();
		write.audioTypeWriter = cam.AddComponent<AudioSource>();
		write.InstructionCanvas = Obj("InstructionCanvas");
		write.InstructionText = Label("InstructionText", write.InstructionCanvas);

		// The mission markers, with their respawn and start points.
		GameObject missions = Obj("Missions");
		missions.AddComponent<AudioSource>();
		ManageMission manage = missions.AddComponent<ManageMission>();
		manage.mapN = map;
		manage.StarOn = new Material { name = "StarOn" };
		manage.StarOff = new Material { name = "StarOff" };
		for (int id = 1; id <= 4; id++)
		{
			GameObject marker = Obj("Mission" + id, missions);
			// The markers stand at x = 0, 300, 600 and 900, all with z = 400.
			marker.transform.position = new Vector3(300 * (id - 1), 0, 400);
			marker.AddComponent<Collider>().isTrigger = true;
			StartMission start = marker.AddComponent<StartMission>();
			start.ID = id;
			start.nbMission = id;
			// Each respawn point is 30 metres behind its marker on local z and each start point 30
			// metres ahead, both 2 metres up.
			start.ReSpawn = Obj("ReSpawn", marker).transform;
			start.ReSpawn.localPosition = new Vector3(0, 2, -30);
			start.SpawnStart = Obj("SpawnStart", marker).transform;
			start.SpawnStart.localPosition = new Vector3(0, 2, 30);
			// Marker 1 matches mission Id 1, which InitMissions makes the tutorial.
			if (id == 1) manage.TutorialMission = start;
		}
		manage.HangarPos = Obj("HangarPos").transform;
		manage.HangarPos.position = new Vector3(-200, 1, -200);
		manage.hangarPad = Obj("HangarPad");

		GameObject stars = Obj("MainStars");
		stars.AddComponent<StarsMain>();
		// The objects BonusStar1 to BonusStar3 are children of MainStars.
		for (int i = 1; i <= 3; i++) Obj("BonusStar" + i, stars);
		Obj("IASAdvertWinLost");

		// The touch controls.
		GameObject controls = Obj("AllControls");
		foreach (string pad in new[] { "LeftPad", "RightPad" })
		{
			GameObject go = Obj(pad, controls);
			go.AddComponent<GUITexture>();
			go.AddComponent<GuiPadXY>();
		}
		GameObject center = Obj("CenterPad", controls);
		center.AddComponent<GUITexture>();
		center.AddComponent<GuiPad>();
		GameObject second = Obj("SecondButton", controls);
		second.AddComponent<GUITexture>();
		second.AddComponent<GuiButton>();

		GameObject mapButton = Obj("MapButton");
		mapButton.AddComponent<AudioSource>();
		MapGui mapGui = mapButton.AddComponent<MapGui>();
		mapButton.AddComponent<GuiButtonRect>();
		mapGui.mapN = map;
		mapGui.txtMap = Blank("map" + map);
		mapGui.txtPlayer = Blank("player");
		mapGui.txtLevel = Blank("level");
		mapGui.txtStarOn = Blank("starOn");
		mapGui.txtStarOff = Blank("starOff");

		GameObject hud = Obj("HUD");
		// ManageMission and MapGui are given the same button object.
		GameObject garageButton = Btn("GarageButton", hud, manage.PreLaunchGarage, "Garage");
		manage.garageButton = garageButton;
		mapGui.garageButton = garageButton;
		// GarageMessage starts inactive, so Click cannot reach its OK and Cancel buttons until
		// something activates it.
		manage.garageMessage = Obj("GarageMessage", hud, false);
		// OK first calls clickOk, then hides the message, and then calls PreLaunchGarage again, in
		// that order.
		Btn("btGarageOk", manage.garageMessage, () => { manage.clickOk(); manage.garageMessage.SetActive(false); manage.PreLaunchGarage(); }, "OK");
		Btn("btGarageCancel", manage.garageMessage, manage.clickCancel, "Cancel");

		// The dialogs: one holder with the scripts, and the panels under their own canvas.
		GameObject dialogs = Obj("Dialogs");
		ManageDialog dialog = dialogs.AddComponent<ManageDialog>();
		// DialogCanvas starts inactive, so LoadingMission, WinUI, LostUI and PauseUI under it are
		// not found by name, and Show does not list them, until it is activated.
		dialog.Canvas = Obj("DialogCanvas", null, false);
		UIActive save = dialog.Canvas.AddComponent<UIActive>();
		// UIActive is given the ToolBoard built above.
		save.myTool = tool;

		GameObject loadingBox = Obj("LoadingMissionBox", dialogs);
		LoadingMissionGui loading = loadingBox.AddComponent<LoadingMissionGui>();
		dialog.LoadingMission = Obj("LoadingMission", dialog.Canvas);
		loading.UILoadingMission = Obj("UILoadingMission", dialog.LoadingMission);
		GameObject lm = loading.UILoadingMission;
		loading.NbMission = Label("NbMission", lm);
		loading.NameMission = Label("NameMission", lm);
		loading.goalScore3 = Label("goalScore3", lm);
		loading.goalScore2 = Label("goalScore2", lm);
		loading.goalScore1 = Label("goalScore1", lm);
		loading.Label1 = Label("Label1", lm);
		loading.Label2 = Label("Label2", lm);
		loading.Label3 = Label("Label3", lm);
		loading.Objective = Label("Objective", lm);
		loading.Loading = Label("LoadingText", lm);
		loading.Star1 = Img("Star1", lm);
		loading.Star2 = Img("Star2", lm);
		loading.Star3 = Img("Star3", lm);
		loading.StarOn = Art("starOn");
		loading.StarOff = Art("starOff");
		loading.BtGo = Btn("btGoMission", lm, manage.onClickLaunchMission, "Go");
		loading.BtLoading = Obj("btLoadingMission", lm);
		Btn("btAbortLoading", lm, manage.onClickAbortMission, "Back");
		loading.UIRefuel = Obj("UIRefuel", dialog.LoadingMission);
		GameObject rf = loading.UIRefuel;
		loading.foregroundProgress = Img("FuelBar", rf);
		loading.LoadingFUEL = Label("LoadingFuelText", rf);
		loading.KMtext = Label("KMtext", rf);
		loading.Speedtext = Label("Speedtext", rf);
		loading.Startext = Label("Startext", rf);
		loading.BtGoFUEL = Btn("btGoFuel", rf, manage.onClickLoadingRefuelEnd, "Go");
		loading.BtLoadingFUEL = Obj("btLoadingFuel", rf);

		GameObject winBox = Obj("WinBox", dialogs);
		winBox.AddComponent<WinGui>();
		dialog.WinUI = Obj("WinUI", dialog.Canvas);
		Btn("btWinEnd", dialog.WinUI, manage.onClickWinEndMission, "OK");
		Btn("btWinRetry", dialog.WinUI, manage.onClickRetryMission, "Retry");

		GameObject lostBox = Obj("LostBox", dialogs);
		lostBox.AddComponent<AudioSource>();
		LostGui lost = lostBox.AddComponent<LostGui>();
		dialog.LostUI = Obj("LostUI", dialog.Canvas);
		// The retry button has no caption from Btn; its RetryText label is made as a child, and
		// LostGui keeps that Text.
		lost.myRetry = Label("RetryText", Btn("btLostRetry", dialog.LostUI, manage.onClickLostEndRetry));
		lost.myBTAbortMission = Btn("btLostAbort", dialog.LostUI, manage.onClickLostEndAbort, "Abort");
		lost.IASi6 = Obj("IASi6Lost");
		lost.IASi6.AddComponent<GUITexture>();

		GameObject pauseBox = Obj("PauseBox", dialogs);
		PauseGui pause = pauseBox.AddComponent<PauseGui>();
		manage.pause = pause;
		dialog.PauseUI = Obj("PauseUI", dialog.Canvas);
		Btn("btResume", dialog.PauseUI, pause.askForPause, "Resume");
		// Retry and Abort both call askForPause first and then the ManageMission action; Resume
		// calls only askForPause.
		Btn("btPauseRetry", dialog.PauseUI, () => { pause.askForPause(); manage.onClickRetryMissionDuringMission(); }, "Retry");
		Btn("btPauseAbort", dialog.PauseUI, () => { pause.askForPause(); manage.onClickAbortMission(); }, "Abort");
		// Menu uses LostGui's home handler, not a pause handler.
		Btn("btPauseHome", dialog.PauseUI, lost.onClick_Home, "Menu");

		// ManageGUI is added last, after every object above exists.
		Obj("GuiControl").AddComponent<ManageGUI>();
	}
}
