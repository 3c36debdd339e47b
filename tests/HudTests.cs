/*
 * Opens a flight map through the test host and checks the in-game HUD: pause, the priority between
 * banners, per-mission score lines, the wrong-way alert, typed instructions, the mini and full
 * map, touch-control layout per screen size and density, the second button's tool texture and the
 * free-stars reward. Map sets the handedness pref before opening, and Launch enters a mission
 * marker and confirms it. Most checks read back the GUI draw calls that Host records each step, by
 * text or by texture name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : Play
{
	static Write Map(int lefthand = 0)
	{
		// Set before the map opens, since the touch layout is read at that point; 1 mirrors the
		// pads, as the last layout test expects.
		PlayerPrefs.SetInt("lefthand", lefthand);
		OpenMap();
		Host.Steps(2);
		return Find<Write>("Main Camera");
	}

	static void Launch(int id)
	{
		EnterMarker(id);
		// Waits 6.5 s at the marker before the mission button is clicked.
		Host.Run(6.5f);
		Scenes.Click("btGoMission");
		Host.Step();
	}

	/// <summary>
	/// Clicks 5 pixels in from the screen corner where the minimap is drawn, then waits for the map
	/// to toggle.
	/// </summary>
	static void ClickMap() { Host.Click(new Vector2(Screen.width - 5, Screen.height - 5)); Host.Run(0.2f); }

	/// <summary>
	/// Single makes the test fail when the text is missing or drawn more than once.
	/// </summary>
	static Host.Drawn Label(string text) { return Host.Gui.Single(d => d.text == text); }

	static int Textures(string texture) { return Host.Gui.Count(d => d.texture?.name == texture); }

	static Rect Inset(string name) { return Find<GUITexture>(name).pixelInset; }

	[Fact]
	public void PauseButtonPausesAndResumesPlay()
	{
		Map();
		PauseButton();
		Assert.Equal(Config.stepPause, Config.Step);
		Assert.NotNull(GameObject.Find("PauseUI"));
		Assert.True(Drawn("PAUSE"));
		PauseButton();
		// Unpausing before take-off returns to the not-ready step rather than stepInGame.
		Assert.Equal(Config.stepInGameButNotReady, Config.Step);
		Assert.Null(GameObject.Find("DialogCanvas"));
		Assert.False(Drawn("PAUSE"));
	}

	[Fact]
	public void PauseInAMissionNamesItAndResumesItsStepAndLabel()
	{
		Write write = Map();
		Launch(2);
		Find<HelicopterController>("Player").StartAir();
		write.ecrireTopLeft("Go", 0, false);
		PauseButton();
		Assert.True(Drawn("PAUSE : Mission"));
		Scenes.Click("btResume");
		Host.Step();
		Assert.Equal(Config.stepInGame, Config.Step);
		Assert.True(Drawn("Go"));
		// Resuming restores the mission step, the top-left label and its 19-point font.
		Assert.Equal(19, Config.guiskin.GetStyle("GameLabelTopLeft").fontSize);
	}

	[Fact]
	public void HudDrawsTopLabelArrowAndScoreLine()
	{
		Write write = Map();
		Launch(2);
		write.changeBeacon(new GameObject("Gangster").transform);
		write.ecrireTopLeft("Catch them", 0, true);
		Config.currentScore = 1;
		Host.Step();
		Rect top = Label("Catch them").rect;
		Assert.Equal(Screen.width, top.xMax, 2);
		// The arrow sits 54 × 0.9 = 48.6 pixels left of the right-aligned top label, and the score
		// line starts 6 pixels below that label.
		Assert.Equal(top.x - 54 * 0.9f, Host.Gui.Single(d => d.texture?.name == "fleche").rect.x, 2);
		Assert.Equal(top.yMax + 6, Label("Gangsters crashed: 1 / 3").rect.y, 2);
	}

	[Fact]
	public void BannersShowOneAtATimeByPriority()
	{
		Write write = Map();
		Launch(1);
		write.ecrireTopLeft("Top", 2, false);
		write.ecrireLimit(true, "Limit");
		write.ecrireIntro("Intro", 0.5f);
		write.hasFailedExplication = true;
		write.failedExplication = "Too slow";
		write.ecrireMission("Failed", 1);
		PauseButton();
		// Pause hides every other banner; after unpausing, the intro wins until its 0.5 s run out,
		// and then the failure message shows with its explanation on a second line.
		Assert.Equal(new[] { "PAUSE : Mission" }, Texts());
		PauseButton();
		Assert.Equal(new[] { "Intro" }, Texts());
		Host.Run(0.5f);
		Assert.Equal(new[] { "Failed\nToo slow" }, Texts());
		write.Clear();
		write.ecrireTopLeft("Top", 2, false);
		write.ecrireLimit(true, "Limit");
		Host.Step();
		// With only the limit and top-left banners set, both draw, the limit first.
		Assert.Equal(new[] { "Limit", "Top" }, Texts());
		write.InstructionMsg("Fly", 0, 0);
		Host.Step();
		// A running instruction hides the top-left label but not the limit banner.
		Assert.Equal(new[] { "Limit" }, Texts());
	}

	static string[] Texts() { return Host.Gui.Where(d => d.text != null && d.text.Length > 0).Select(d => d.text).ToArray(); }

	[Fact]
	public void ScoreLinesFollowTheMissionType()
	{
		Write write = Map();
		Launch(1);
		Host.Step();
		Assert.Empty(Texts());
		Config.currentScore3 = 1;
		Host.Step();
		// A nonzero star score turns on the star line for mission 1, which shows nothing at the
		// start.
		Assert.True(Drawn("Stars collected: 0 / 2"));
		Config.currentMISSION = Config.AllMissions[2];
		NoEscapeRocket.single = true;
		Host.Step();
		Assert.True(Drawn("Vehicles destroyed: 0 / 3"));
		Config.currentMISSION = Config.AllMissions[3];
		Host.Step();
		Assert.True(Drawn("Gangsters crashed: 0 / 2"));
		Config.currentMISSION = new OneMission { Type = Config.typeFollowMe, opt1 = 10, opt2 = 20 };
		Config.currentScore = -1;
		Host.Step();
		// A negative score shows dashes in both distance lines.
		Assert.True(Drawn("Distance : -- m") && Drawn("Max distance : -- m"));
		Config.currentScore = 12.34f;
		Config.winScore = "15";
		Host.Step();
		// The distance line shows winScore as given, while the max line shows currentScore to one
		// decimal: 12.34 becomes 12.3.
		Assert.True(Drawn("Distance : 15 m") && Drawn("Max distance : 12.3 m"));
		write.changeTextFin();
		Host.Step();
		// After changeTextFin only the max line remains, now showing winScore.
		Assert.Equal(new[] { "Max distance : 15 m" }, Texts());
	}

	[Fact]
	public void WrongWayAlertAfterTwoSecondsAwayAndGoneWhenBack()
	{
		Write write = Map();
		Launch(2);
		Config.currentMISSION = new OneMission { Type = Config.typeRace };
		Find<HelicopterController>("Player").StartAir();
		Transform player = GameObject.Find("Player").transform;
		GameObject beacon = new GameObject("Beacon");
		// The beacon is 100 units toward -z while the player faces +z, so the player is pointed
		// away from it.
		beacon.transform.position = player.position - new Vector3(0, 0, 100);
		player.rotation = Quaternion.identity;
		write.ecrireTopLeft("Race", 0, true);
		Host.Run(1.9f);
		// The alert needs about 2 s facing away: it is absent at 1.9 s and present at 2.1 s.
		Assert.False(Drawn("!! WRONG WAY !!"));
		Host.Run(0.2f);
		Assert.True(Drawn("!! WRONG WAY !!"));
		player.rotation = Quaternion.Euler(0, 180, 0);
		Host.Run(1.2f);
		// After turning to face the beacon the alert stays for at least 1.2 s and is gone by 1.5
		// s.
		Assert.True(Drawn("!! WRONG WAY !!"));
		Host.Run(0.3f);
		Assert.False(Drawn("!! WRONG WAY !!"));
	}

	[Fact]
	public void InstructionIsTypedLetterByLetterAfterItsDelayAndEnds()
	{
		Write write = Map();
		UnityEngine.UI.Text text = write.InstructionText;
		write.InstructionMsg("Take off", 2f, 0.5f);
		Host.Run(0.45f);
		// With a 0.5 s delay nothing is typed at 0.45 s; by 0.75 s the first four letters show, by
		// 1.35 s the full text, and by 2.05 s the canvas is removed.
		Assert.Equal("", text.text);
		Host.Run(0.3f);
		Assert.Equal("Take", text.text);
		Host.Run(0.6f);
		Assert.Equal("Take off", text.text);
		Host.Run(0.7f);
		Assert.Null(GameObject.Find("InstructionCanvas"));
		Relaunch(800, 480);
		Host.SetLanguage(SystemLanguage.Korean);
		write = Map();
		write.InstructionMsg("Take off", 2f, 0.5f);
		Host.Run(0.55f);
		// With Korean set the full text shows as soon as the delay ends, without letter-by-letter
		// typing.
		Assert.Equal("Take off", write.InstructionText.text);
	}

	[Fact]
	public void MapButtonOpensTheWholeMapWithMissionsAndPlayer()
	{
		Map();
		// On an 800 × 480 screen the minimap is 203 × 0.72 = 146.16 pixels square in the top-right
		// corner.
		Assert.Equal(new Rect(800 - 203 * 0.72f, 0, 203 * 0.72f, 203 * 0.72f), Host.Gui.First(d => d.texture?.name == "map1").rect);
		GameObject.Find("Player").transform.position = new Vector3(500, 5, -250);
		Host.Step();
		Rect mini = Host.Gui.First(d => d.texture?.name == "map1").texCoords;
		// The minimap shows a 0.3-wide window of the map texture, starting 0.15 before the
		// player's map coordinate on each axis.
		Assert.Equal(320 / 480f - 0.15f, mini.x, 3);
		Assert.Equal(200 / 480f - 0.15f, mini.y, 3);
		ClickMap();
		Assert.Equal(new Rect(320, 0, 480, 480), Host.Gui.First(d => d.texture?.name == "map1").rect);
		// The full map is 480 square at x 320; the 24-pixel player icon centres on (640, 280),
		// that is 320 + 320 across and 480 - 200 down.
		Assert.Equal(new Rect(628, 268, 24, 24), Host.Gui.Single(d => d.texture?.name == "player").rect);
		Assert.Equal(new Rect(596, 164, 24, 24), Host.Gui.Where(d => d.texture?.name == "level").ElementAt(1).rect);
		Assert.Null(GameObject.Find("GarageButton"));
		ClickMap();
		Assert.Equal(203 * 0.72f, Host.Gui.First(d => d.texture?.name == "map1").rect.width, 2);
		Assert.NotNull(GameObject.Find("GarageButton"));
	}

	[Fact]
	public void WholeMapLightsEachMissionsStarsAndIsOffInAMission()
	{
		PlayerPrefs.SetInt("mission_2", 3);
		PlayerPrefs.SetInt("mission_3", 1);
		PlayerPrefs.SetInt("mission_4", 2);
		Map();
		ClickMap();
		// Counts the lit stars in each of four columns 48 pixels apart starting at x 548,
		// expecting the saved results 0, 3, 1 and 2.
		int[] on = Enumerable.Range(0, 4).Select(i => Host.Gui.Count(d => d.texture?.name == "starOn" && d.rect.x > 548 + 48 * i - 12 && d.rect.x < 548 + 48 * i + 24)).ToArray();
		Assert.Equal(new[] { 0, 3, 1, 2 }, on);
		Assert.Equal(548 + 96 + 12 - 14.4f * 1.5f, Host.Gui.Single(d => d.texture?.name == "starOn" && d.rect.x > 630 && d.rect.x < 680).rect.x, 2);
		ClickMap();
		Launch(2);
		ClickMap();
		// During a mission a click on the map corner does not open the map.
		Assert.Equal(0, Textures("map1"));
		Assert.Null(GameObject.Find("GarageButton"));
	}

	[Fact]
	public void TouchControlsFitATablet()
	{
		Host.SetScreen(2048, 1536, 264f);
		Map();
		// Sizes scale by dpi over 164: the 140-pixel pad base × 1.6 × 264 / 164 ≈ 360.6, with a
		// margin of 32 × 2.56 = 81.92.
		float pad = 140 * 1.6f * 264 / 164, pad32 = 32 * 2.56f;
		Assert.Equal(new Rect(2048 - pad - pad32, pad32, pad, pad), Inset("RightPad"));
		Assert.Equal(new Rect(pad32, 16 * 2.56f, pad * 1.27f * 0.62f, pad * 1.27f), Inset("LeftPad"));
		Assert.Equal(new Rect(0, 0, 50 * 1.6f * 264 / 164, 50 * 1.6f * 264 / 164), Host.Gui.Single(d => d.style == "PauseBT").rect);
	}

	[Fact]
	public void TouchControlSizesPerDeviceClassAndLeftHandMirror()
	{
		Host.SetScreen(1280, 720, 300f);
		Map();
		// At 1280 × 720 and 300 dpi the pad base is 190 and the divisor 306.
		Assert.Equal(190 * 1.6f * 300 / 306, Inset("RightPad").width, 2);
		Relaunch(480, 320);
		Map(1);
		float pad = 210 * 0.6f, acc = pad * 1.27f * 0.62f, pad32 = 20 * 0.6f, bt = 80 * 0.6f * 1.2f;
		// At 480 × 320 the sizes use a 0.6 factor, and left-handed mode swaps the pads: RightPad
		// sits at the left margin and LeftPad against the right edge.
		Assert.Equal(new Rect(pad32, pad32, pad, pad), Inset("RightPad"));
		Assert.Equal(480 - pad32 - acc, Inset("LeftPad").x, 3);
		Assert.Equal(480 - acc - 2 * pad32 - bt, Inset("SecondButton").x, 3);
		Relaunch(800, 480);
		Map();
		// At 800 × 480 the pad is 203 with a 32 margin and no further scaling.
		Assert.Equal(800 - 203 - 32, Inset("RightPad").x, 3);
		Assert.Equal(32 + 203 * 1.27f * 0.62f + 32, Inset("SecondButton").x, 3);
	}

	/// <summary>
	/// Builds a fresh test instance, so the base class set-up runs again, then sets the new screen
	/// size at 160 dpi.
	/// </summary>
	static void Relaunch(int width, int height)
	{
		new HudTests();
		Host.SetScreen(width, height, 160f);
	}

	[Fact]
	public void SecondButtonShowsTheMissionsToolOnAndOff()
	{
		Map();
		ManageGUI gui = Find<ManageGUI>("GuiControl");
		// Each mission type maps to a tool texture whose name ends in 1 when on and 0 when off.
		foreach ((int type, string tool) in new[] { (34, "ladder"), (35, "bucket"), (37, "docker"), (39, "docker"), (30, "rocket"), (40, "rocket"), (41, "docker") })
		{
			Config.currentMISSION = new OneMission { Type = type };
			gui.RefreshSecondBTTexture(true);
			Assert.Equal(tool + "1", gui.guiBreak.texture.name);
			gui.RefreshSecondBTTexture(false);
			Assert.Equal(tool + "0", gui.guiBreak.texture.name);
		}
	}

	[Fact]
	public void FreeStarsButtonAsksJavaAndItsCallbackAddsFive()
	{
		PlayerPrefs.SetInt("stars", 7);
		Map();
		Host.Run(2f);
		Scenes.Click("AdsBtn");
		// The button only logs a request; the AddStarts message is what adds the 5 stars, raising
		// 7 to 12 and saving them.
		Assert.Contains(Host.Log, l => l.Contains("msg is 151"));
		GameObject.Find("GuiControl").SendMessage("AddStarts");
		Assert.Equal(12, Config.STARS);
		Assert.Equal(12, PlayerPrefs.GetInt("stars"));
	}
}
