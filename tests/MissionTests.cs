/*
 * Tests for the FreeFlight1 map and its missions. The map is opened through the menu, and a
 * mission is started by sending a trigger to a marker named Mission plus its id. That shows a
 * loading panel whose Go button spawns the mission's M{id}-prefab. Config.Step and
 * Config.MissionStep record the game's state and are asserted as the tests move through the win
 * dialog, the lost dialog, aborts, the refuel break and the garage prompt. Helpers build on one
 * another: Launch needs Map to have run first, and Gangsters needs a launched mission.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : Play
{
	static ManageMission Map()
	{
		OpenMap();
		Host.Step();
		return Find<ManageMission>("Missions");
	}

	/// <summary>
	/// Loads the map again with PlayerPrefs kept, then steps two frames before returning the
	/// mission manager.
	/// </summary>
	static ManageMission Reload()
	{
		Application.LoadLevel("FreeFlight1");
		Host.Steps(2);
		return Find<ManageMission>("Missions");
	}

	static GameObject Player { get { return GameObject.Find("Player"); } }
	static string Text(string name) { return Find<Text>(name).text; }
	/// <summary>
	/// The respawn point for mission n sits at x = 300(n−1). For example, mission 3 gives (600, 2,
	/// 370). A mission's own start point is the same x at z 430.
	/// </summary>
	static Vector3 Respawn(int id) { return new Vector3(300 * (id - 1), 2, 370); }
	static StartMission Marker(int id) { return Find<StartMission>("Mission" + id); }

	/// <summary>
	/// Two seconds lets the loading panel fill in, and one more frame replaces the loading button
	/// with Go. The last step starts the mission.
	/// </summary>
	static void Launch(int id)
	{
		EnterMarker(id);
		Host.Run(2f);
		Host.Step();
		Scenes.Click("btGoMission");
		Host.Step();
	}


	/// <summary>
	/// A fake collision whose relative velocity along z is the given speed. In the tests a speed of
	/// 10 is ignored and a speed of 20 counts as a crash.
	/// </summary>
	static void Crash(float speed) { Player.SendMessage("OnCollisionEnter", new Collision(new GameObject("Rock").AddComponent<Collider>(), new Vector3(0, 0, speed))); }

	// The no-escape script that the mission's prefab holds.
	static NoescapeMain Gangsters(int id)
	{
		// Finding the parent requires the mission prefab to be in the scene already. A missing
		// prefab makes GameObject.Find return null and the call fails.
		GameObject go = new GameObject("Mission");
		go.transform.SetParent(GameObject.Find("M" + id + "-prefab").transform, false);
		return go.AddComponent<NoescapeMain>();
	}

	static void CrashGangsters(NoescapeMain mission)
	{
		// Three cars out, matching the mission's goal of crashing three gangster cars. The
		// following step lets the result take effect.
		for (int i = 0; i < 3; i++) mission.isOUT(true);
		Host.Step();
	}

	[Fact]
	public void MapStartLaunchesTheTutorialOnFirstPlayAndReadsStarsPerMission()
	{
		// A tutorial value of 1 launches mission 1 directly. tabStar is indexed from zero by
		// mission, so mission_2 lands at index 1 and mission_4 at index 3.
		PlayerPrefs.SetInt("tutorial", 1);
		PlayerPrefs.SetInt("mission_2", 3);
		PlayerPrefs.SetInt("mission_4", 1);
		ManageMission manage = Map();

		Assert.Equal(new[] { 0, 3, 0, 1 }, manage.tabStar);
		Assert.Equal(1, Config.currentMISSION.Id);
		Assert.NotNull(GameObject.Find("M1-prefab"));
		Assert.Equal(Config.mstepInGame, Config.MissionStep);
		Assert.Equal(new Vector3(0, 2, 430), Player.transform.position);
		Assert.False(Shown("Mission2") || Shown("BonusStar1") || Shown("GarageButton"));
	}

	[Fact]
	public void MapStartSpawnsAtTheNearestMissionOrOnceAtTheHangar()
	{
		// The saved position (590, 350) is closest to mission 3's respawn at (600, 2, 370).
		PlayerPrefs.SetFloat("lastposx1", 590f);
		PlayerPrefs.SetFloat("lastposz1", 350f);
		Map();
		Assert.Equal(Respawn(3), Player.transform.position);
		Assert.Equal(Config.stepInGameButNotReady, Config.Step);
		Assert.True(Shown("Mission4") && Shown("BonusStar1"));

		// The garage button leaves after about two seconds. The next reload spawns at the hangar
		// once and clears spawnHangar, and the reload after that goes back to the nearest mission.
		Scenes.Click("GarageButton");
		Host.Run(2.1f);
		Assert.Equal("Garage", Application.loadedLevelName);
		Reload();
		Assert.Equal(new Vector3(-200, 1, -200), Player.transform.position);
		Assert.False(Config.spawnHangar);

		Reload();
		Assert.Equal(Respawn(3), Player.transform.position);
	}

	[Fact]
	public void MarkerShowsTheMissionsLoadingPanelAndGoStartsIt()
	{
		PlayerPrefs.SetInt("mission_2", 2);
		Map();
		// The saved last position is the mission's respawn (300, 2, 370), not where the player
		// actually touched the marker.
		Player.transform.position = new Vector3(300, 10, 400);
		EnterMarker(2);
		Assert.Equal(Config.stepLoadingMission, Config.Step);
		Assert.Equal(1, PlayerPrefs.GetInt("MissionEnter2"));
		Assert.Equal(new Vector3(300, 2, 370), new Vector3(PlayerPrefs.GetFloat("lastposx1"), PlayerPrefs.GetFloat("lastposy1"), PlayerPrefs.GetFloat("lastposz1")));
		Assert.False(Shown("AllControls") || Shown("LoadingMission"));

		Host.Run(2f);
		Assert.Equal("Mission 2: No Escape", Text("NbMission"));
		// With mission_2 at 2, the first two stars are lit and the third is off.
		Assert.Equal("starOn|starOn|starOff", Find<Image>("Star1").sprite.name + "|" + Find<Image>("Star2").sprite.name + "|" + Find<Image>("Star3").sprite.name);
		Assert.Equal(": Time < 60 sec", Text("goalScore3"));
		Assert.Equal(": Time < 100 sec", Text("goalScore2"));
		Assert.Equal("Crash 3 gangster cars before they escape", Text("Objective"));
		Assert.Equal("Do not let them get away!", Text("Label3"));
		Host.Step();
		Assert.False(Shown("btLoadingMission"));

		Scenes.Click("btGoMission");
		Host.Step();
		Assert.Equal(new Vector3(300, 2, 430), Player.transform.position);
		Assert.NotNull(GameObject.Find("M2-prefab"));
		Assert.Equal(Config.mstepInGame, Config.MissionStep);
		Assert.True(Shown("AllControls") && !Shown("SecondButton") && !Shown("LoadingMission"));
		Assert.False(Shown("Mission1") || Shown("GarageButton"));
	}

	[Fact]
	public void MarkerLaunchesOnlyForThePlayerInFreeFlightAndCountsEachEntry()
	{
		Map();
		// A collider other than the player's does not start anything. While paused, touching a
		// marker is ignored.
		GameObject.Find("Mission1").SendMessage("OnTriggerEnter", new GameObject("Car").AddComponent<Collider>());
		Assert.Equal(Config.mstepNone, Config.MissionStep);

		PauseButton();
		EnterMarker(1);
		Assert.Equal(Config.stepPause, Config.Step);
		Assert.Equal(Config.mstepNone, Config.MissionStep);
		PauseButton();

		// Each entry is counted, including one that ended in an abort, which gives 2 here.
		EnterMarker(1);
		Host.Run(2f);
		Scenes.Click("btAbortLoading");
		EnterMarker(1);
		Assert.Equal(2, PlayerPrefs.GetInt("MissionEnter1"));
	}

	[Fact]
	public void AbortingWhileLoadingPutsThePlayerBackWhereItEntered()
	{
		Map();
		// An abort during loading puts the player back at the exact point of entry, not at the
		// respawn, and removes the prefab.
		Player.transform.position = new Vector3(20, 15, 390);
		EnterMarker(1);
		Host.Run(2f);
		Scenes.Click("btAbortLoading");
		Host.Run(2f);

		Assert.Equal(new Vector3(20, 15, 390), Player.transform.position);
		Assert.Equal(Config.stepInGameButNotReady, Config.Step);
		Assert.Equal(Config.mstepNone, Config.MissionStep);
		Assert.False(Shown("DialogCanvas"));
		Assert.True(Shown("AllControls") && Shown("Mission1"));
		Assert.Null(GameObject.Find("M1-prefab"));
	}

	[Fact]
	public void AbortingWhilePlayingUndoesTheMarkersSetup()
	{
		Map();
		// Every marker setting must be applied on launch and undone when the mission is aborted.
		// After the abort the camera defaults return to (15, 8, 0), top speed to 50, and the
		// hidden tree is shown again.
		GameObject tree = new GameObject("Tree");
		StartMission marker = Marker(3);
		marker.HideObject_M = new[] { tree };
		marker.Speed_M = 20;
		marker.CamAngleY = 30;
		marker.CamUpY = 12;
		marker.CamRight = 4;
		marker.CanCrash = false;
		marker.StartAir = true;
		Launch(3);

		HelicopterController copter = Player.GetComponent<HelicopterController>();
		CameraMove cam = Find<CameraMove>("Main Camera");
		Assert.Equal(Config.stepInGame, Config.Step);
		Assert.False(tree.activeSelf || copter.CanCrash);
		Assert.True(Shown("SecondButton"));
		Assert.Equal(new Vector3(30, 12, 4), new Vector3(cam.AngleDefault, cam.UpDefault, cam.RightDefault));
		// A velocity of 40 is capped to the marker's Speed_M of 20 within one frame.
		Player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 40);
		Host.Step();
		Assert.Equal(20f, Player.GetComponent<Rigidbody>().velocity.magnitude, 3);

		PauseButton();
		Scenes.Click("btPauseAbort");
		Host.Step();
		Assert.Equal(Respawn(3), Player.transform.position);
		Assert.Null(GameObject.Find("M3-prefab"));
		Assert.Equal(50f, copter.FORWARD_MAXSPEED);
		Assert.Equal(new Vector3(15, 8, 0), new Vector3(cam.AngleDefault, cam.UpDefault, cam.RightDefault));
		Assert.True(tree.activeSelf && copter.CanCrash && Shown("Mission3") && Shown("GarageButton"));
		Assert.False(Shown("SecondButton"));
	}

	[Fact]
	public void WinningShowsTheWinDialogAndStoresTheStars()
	{
		// A quick win earns 3 stars, and both the mission's record and the running total go from 0
		// to 3.
		Map();
		Launch(2);
		CrashGangsters(Gangsters(2));

		Assert.Equal(Config.stepWinMission, Config.Step);
		Assert.True(Shown("WinUI"));
		Assert.True(Drawn("Mission complete!"));
		Assert.Equal(3, PlayerPrefs.GetInt("mission_2"));
		Assert.Equal(3, PlayerPrefs.GetInt("stars"));
		Assert.Equal(3, Config.STARS);

		Scenes.Click("btWinEnd");
		Host.Step();
		Assert.Equal(Config.mstepNone, Config.MissionStep);
		Assert.Null(GameObject.Find("M2-prefab"));
		Assert.True(Shown("Mission2") && Shown("AllControls") && !Shown("WinUI"));
	}

	[Fact]
	public void WinningKeepsTheBestStarsAndRetriesOrEndsAtAForcedPlace()
	{
		// After 101 s the time is over the 100 s goal for two stars, so the win earns 1. The best
		// of 2 is kept and the total stays at 5.
		PlayerPrefs.SetInt("mission_2", 2);
		PlayerPrefs.SetInt("stars", 5);
		Map();
		Marker(2).StartAir = true;
		Launch(2);
		NoescapeMain slow = Gangsters(2);
		Host.Run(101f, 1f);
		CrashGangsters(slow);
		Assert.Equal(1, Config.winNbStar);
		Assert.Equal(2, PlayerPrefs.GetInt("mission_2"));
		Assert.Equal(5, Config.STARS);

		// Retry reopens the mission's loading panel. A quick win then raises the record to 3 and
		// adds only the improvement of 1 to the total, taking it from 5 to 6.
		Scenes.Click("btWinRetry");
		Host.Step();
		Assert.Equal(Config.stepLoadingMission, Config.Step);
		Assert.True(Shown("UILoadingMission"));
		Scenes.Click("btGoMission");
		Host.Step();
		CrashGangsters(Gangsters(2));
		Assert.Equal(3, PlayerPrefs.GetInt("mission_2"));
		Assert.Equal(6, PlayerPrefs.GetInt("stars"));

		// A forced position overrides where the player is placed after the win, and it is reset to
		// zero once used.
		Config.ForcePositionCopter = new Vector3(10, 20, 30);
		Scenes.Click("btWinEnd");
		Assert.Equal(new Vector3(10, 20, 30), Player.transform.position);
		Assert.Equal(Vector3.zero, Config.ForcePositionCopter);
	}

	[Fact]
	public void CrashInAMissionShowsTheLostDialogASecondLaterAndRetries()
	{
		Map();
		Launch(2);
		// A crash inside a mission fails it at once, but the lost dialog appears only a second
		// later.
		Crash(20f);
		Assert.Equal(Config.stepFinFailed, Config.Step);
		Assert.False(Shown("AllControls") || Shown("LostUI"));

		Host.Run(1f);
		Assert.True(Shown("LostUI") && Shown("btLostAbort"));
		Assert.Equal("Retry mission", Text("RetryText"));
		Assert.True(Drawn("Mission failed!"));

		// Retry removes the prefab and reopens loading. Aborting from there sends the player to
		// mission 2's respawn.
		Scenes.Click("btLostRetry");
		Host.Step();
		Assert.Equal(Config.stepLoadingMission, Config.Step);
		Assert.True(Shown("UILoadingMission") && !Shown("LostUI"));
		Assert.Null(GameObject.Find("M2-prefab"));
		Scenes.Click("btAbortLoading");
		Assert.Equal(Respawn(2), Player.transform.position);
	}

	[Fact]
	public void LosingInFreeFlightRespawnsAndAnEscapeInAMissionCanBeAborted()
	{
		Map();
		// In free flight, the lost dialog offers only Respawn with no abort. From (320, 50, 380)
		// the nearest respawn is mission 2's at (300, 2, 370).
		Crash(10f);
		Assert.Equal(Config.stepInGameButNotReady, Config.Step);

		Crash(20f);
		Host.Run(1f);
		Assert.Equal("Respawn", Text("RetryText"));
		Assert.False(Shown("btLostAbort"));
		Player.transform.position = new Vector3(320, 50, 380);
		Scenes.Click("btLostRetry");
		Assert.Equal(Respawn(2), Player.transform.position);
		Assert.Equal(Config.stepInGameButNotReady, Config.Step);

		// A child object on layer 8, tagged TopWater, that enters a WaterTop trigger fails the run
		// just as a crash does.
		GameObject top = new GameObject("TopWater") { layer = 8, tag = "TopWater" };
		top.transform.SetParent(Player.transform, false);
		new GameObject("Water").AddComponent<WaterTop>().SendMessage("OnTriggerEnter", top.AddComponent<Collider>());
		Assert.Equal(Config.stepFinFailed, Config.Step);
		Host.Run(1f);
		Scenes.Click("btLostRetry");

		Launch(2);
		// Gangsters escaping through finishOK also leads to the lost dialog, and its abort clears
		// the mission.
		Gangsters(2).finishOK();
		Host.Run(1f);
		Scenes.Click("btLostAbort");
		Host.Step();
		Assert.Equal(Respawn(2), Player.transform.position);
		Assert.Equal(Config.mstepNone, Config.MissionStep);
		Assert.Null(GameObject.Find("M2-prefab"));
	}

	[Fact]
	public void EmptyTankTakesTheRefuelBreak()
	{
		// A tank holding 1 runs dry within about 1.1 s of moving. The helicopter stops and "Need
		// gas!" is drawn while the controls are hidden.
		PlayerPrefs.SetFloat("fuel", 1f);
		PlayerPrefs.SetFloat("distancekm", 12f);
		PlayerPrefs.SetFloat("maxspeed", 30f);
		PlayerPrefs.SetInt("findstars", 4);
		Map();
		Config.NOADS = false;
		Player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
		Host.Run(1.1f);
		Assert.Equal(Config.stepRefuel, Config.Step);
		Assert.Equal(Vector3.zero, Player.GetComponent<Rigidbody>().velocity);
		Assert.True(Drawn("Need gas!"));
		Assert.False(Shown("AllControls"));

		// The refuel panel then pauses audio, resets the fuel to 600 and repeats the saved totals.
		// 12 km is shown as "12.0 km" and a stored 30 as 120 km/h.
		Host.Run(1.8f);
		Assert.False(Drawn("Need gas!"));
		Assert.True(Shown("UIRefuel") && !Shown("UILoadingMission") && AudioListener.pause);
		Assert.Equal("Total distance: 12.0 km", Text("KMtext"));
		Assert.Equal("Max speed: 120 km/h", Text("Speedtext"));
		Assert.Equal("Bonus stars found: 4 / 10", Text("Startext"));
		Assert.Equal(600f, PlayerPrefs.GetFloat("fuel"));
		// After a further 1.9 s the bar is about half full, and Go is still hidden until refueling
		// is complete.
		Host.Run(1.9f);
		Assert.Equal(0.5f, Find<Image>("FuelBar").fillAmount, 1);
		Assert.StartsWith("REFUELING", Text("LoadingFuelText"));
		Assert.False(Shown("btGoFuel"));
		Host.Run(2f);

		Scenes.Click("btGoFuel");
		Assert.Equal(Config.stepInGameButNotReady, Config.Step);
		Assert.True(Shown("AllControls") && !Shown("UIRefuel") && !AudioListener.pause);
		Assert.Equal(1, Config.nbMissionRefuel);
	}

	[Fact]
	public void EmptyTankDrainsOnlyInPlayAndWaitsForTheMissionsEnd()
	{
		PlayerPrefs.SetFloat("fuel", 1f);
		Map();
		// Hovering in free flight without moving leaves the fuel gauge full.
		Host.Run(2f);
		Assert.Equal(1f, Find<ToolBoard>("ToolBoard").FillFuelCL);

		Marker(2).StartAir = true;
		// During a mission the tank drains to empty, but no refuel break starts until the mission
		// is aborted and the helicopter moves.
		Launch(2);
		Host.Run(2f);
		Assert.Equal(0f, Find<ToolBoard>("ToolBoard").FillFuelCL);
		Assert.Equal(Config.stepInGame, Config.Step);

		PauseButton();
		Scenes.Click("btPauseAbort");
		Player.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
		Host.Step();
		Assert.Equal(Config.stepRefuel, Config.Step);
	}

	[Fact]
	public void GaragePromptAfterTenMinutesOfPlayAndOkGoesToTheGarage()
	{
		Map();
		// In 10 s steps, the prompt is still hidden at 590 s and shown by 610 s. Showing it is
		// logged and saved as a PlayerPrefs key.
		Host.Run(590f, 10f);
		Assert.False(Shown("GarageMessage"));
		Host.Run(20f, 10f);
		Assert.True(Shown("GarageMessage"));
		Assert.Contains("Showed Garage Message", Host.Log);
		Assert.True(PlayerPrefs.HasKey("GarageMessageShowed"));

		// OK hides the controls, loads the Garage after about two seconds and asks for a hangar
		// spawn on return.
		Scenes.Click("btGarageOk");
		Assert.Contains("MessageOk", Host.Log);
		Assert.False(Shown("GarageMessage") || Shown("AllControls"));
		Host.Run(2.1f);
		Assert.Equal("Garage", Application.loadedLevelName);
		Assert.True(Config.spawnHangar);
	}

	[Fact]
	public void GaragePromptCancelledShowsNeverAgain()
	{
		// Cancelling hides the prompt for the rest of the session and, because of the saved key,
		// after a reload too.
		Map();
		Host.Run(610f, 10f);
		Scenes.Click("btGarageCancel");
		Assert.Contains("MessageCancel", Host.Log);
		Assert.False(Shown("GarageMessage"));
		Host.Run(20f, 10f);
		Assert.False(Shown("GarageMessage"));

		Reload();
		Host.Run(610f, 10f);
		Assert.False(Shown("GarageMessage"));
		Assert.Equal("FreeFlight1", Application.loadedLevelName);
	}
}
