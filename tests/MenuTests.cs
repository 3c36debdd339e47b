/*
 * Tests for the main menu scene, built on Play's helpers. Each test starts the Menu scene and
 * drives it with simulated key presses, button clicks and frame steps from Host. It then checks
 * which panels exist through Shown, and also reads label texts, PlayerPrefs keys and Config
 * statics. StartMenu and Reload give a fresh or reopened menu, and because PlayerPrefs survive a
 * Reload, saved settings can be checked across it. Serve puts a local HTTP server behind
 * UNITY_WWW_HOST so that the tests can inspect the launch statistics request and control the
 * game's reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	static Menu46 Menu() { return Find<Menu46>("Menu46"); }

	/// <summary>
	/// Steps one frame after starting the scene, so that assertions see the menu as it stands after
	/// its first update rather than right after loading.
	/// </summary>
	static Menu46 StartMenu()
	{
		Scenes.Start("Menu");
		Host.Step();
		return Menu();
	}

	static void Escape() { Host.PressKey(KeyCode.Escape); }

	/// <summary>
	/// Loads Menu again and steps two frames. PlayerPrefs are not cleared, so this acts like a
	/// player reopening the menu with everything saved still in place.
	/// </summary>
	static void Reload()
	{
		Application.LoadLevel("Menu");
		Host.Steps(2);
	}

	[Fact]
	public void MenuShowsTotalsAndEscapeOpensQuitThenBack()
	{
		// The labels format these values: 12.34 is shown with one decimal as "12.3 km", and the
		// stored max speed of 20 appears as 80 km/h, four times the stored figure.
		PlayerPrefs.SetFloat("distancekm", 12.34f);
		PlayerPrefs.SetFloat("maxspeed", 20f);
		PlayerPrefs.SetInt("stars", 7);
		Menu46 menu = StartMenu();
		Assert.True(Shown("UIMenu") && Shown("Player"));
		Assert.False(Shown("UIOption") || Shown("ChooseMap") || Shown("UILoading") || Shown("UIPub"));
		Assert.Equal("background1", menu.background.sprite.name);
		Assert.Equal("Total distance: 12.3 km", Find<Text>("KMtext").text);
		Assert.Equal("Max speed: 80 km/h", Find<Text>("Speedtext").text);
		Assert.Equal(": 7", Find<Text>("StarNbLabel").text);

		// Escape on the main panel swaps it for the plain quit confirmation and hides the Player.
		// A second Escape closes that confirmation and brings the menu back.
		Escape();
		Assert.True(Shown("UIPubQuitYN"));
		Assert.False(Shown("UIMenu") || Shown("UIPubIas") || Shown("UIPubQuitYNR") || Shown("Player"));
		Escape();
		Assert.True(Shown("UIMenu") && !Shown("UIPub"));
	}

	[Fact]
	public void EscapeOnEachPanelGoesBackOrAbortsLoading()
	{
		// Each panel sets its own background sprite. Options uses background2, the map chooser
		// uses background4 and the loading panel uses background3.
		Menu46 menu = StartMenu();
		Scenes.Click("btOption");
		Assert.Equal("background2", menu.background.sprite.name);
		Escape();
		Assert.True(Shown("UIMenu") && !Shown("UIOption"));

		Scenes.Click("btPlay");
		Assert.True(Shown("ChooseMap") && !Shown("UIMenu"));
		Assert.Equal("background4", menu.background.sprite.name);
		Escape();
		Assert.True(Shown("UIMenu") && !Shown("ChooseMap"));

		Scenes.Click("btPlay");
		Scenes.Click("btMap1");
		Assert.Equal("background3", menu.background.sprite.name);
		// Escape during map loading reloads the Menu scene rather than just closing a panel. The
		// old component is destroyed, so Unity's overloaded equality makes it compare equal to
		// null.
		Escape();
		Assert.True(menu == null);
		Assert.True(Config.toMenu);
		Assert.Null(Menu46.loadingLevel);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Shown("UIMenu"));
	}

	[Fact]
	public void OptionsMuteAndLeftHandAreSaved()
	{
		Menu46 menu = StartMenu();
		Scenes.Click("btOption");
		// Flip switches the toggle and calls the handler passed to it. Both settings must reach
		// Config and PlayerPrefs, and mute must also pause the AudioListener.
		Scenes.Flip("optSound", menu.onClickOptionSound);
		Scenes.Flip("optLefthand", menu.onClickOptionLefthand);
		Assert.True(Config.muteAll && AudioListener.pause && Config.leftHand);
		Assert.Equal(1, PlayerPrefs.GetInt("muteall"));
		Assert.Equal(1, PlayerPrefs.GetInt("lefthand"));

		// After a reload, the toggles must be restored from the saved keys.
		Reload();
		Scenes.Click("btOption");
		Assert.True(Find<Toggle>("optSound").isOn && Find<Toggle>("optLefthand").isOn);
	}

	[Fact]
	public void SavedMuteKeepsListenerPausedAndTogglesTurnOff()
	{
		// A saved mute must pause the listener from startup. Reading with a default of 1
		// afterwards proves that 0 was actually written, because a deleted or missing key would
		// return the default instead.
		PlayerPrefs.SetInt("muteall", 1);
		PlayerPrefs.SetInt("lefthand", 1);
		Menu46 menu = StartMenu();
		Assert.True(AudioListener.pause);
		Scenes.Click("btOption");
		Scenes.Flip("optSound", menu.onClickOptionSound);
		Scenes.Flip("optLefthand", menu.onClickOptionLefthand);
		Assert.False(Config.muteAll || AudioListener.pause || Config.leftHand);
		Assert.Equal(0, PlayerPrefs.GetInt("muteall", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("lefthand", 1));
	}

	[Fact]
	public void ChoosingAMapLoadsItAndGoPlaysIt()
	{
		// The loading panel shows the saved bonus stars for map 1 against the total, so 3 is shown
		// as "3 / 10".
		PlayerPrefs.SetInt("findstars1", 3);
		StartMenu();
		Scenes.Click("btPlay");
		Scenes.Click("btMap1");
		// Right after the map is chosen, the loading button shows and Go does not. One frame later
		// they swap.
		Assert.True(Shown("UILoading") && Shown("btLoading") && !Shown("btGo") && !Shown("ChooseMap"));
		Assert.Equal("Bonus stars found: 3 / 10", Find<Text>("Startext").text);
		Host.Step();
		Assert.True(Shown("btGo") && !Shown("btLoading"));

		// Go is clicked twice before any frame runs, and the result must still be a single load
		// that ends in FreeFlight1 with the helicopter player.
		Scenes.Click("btGo");
		Scenes.Click("btGo");
		Host.Step();
		Assert.Equal("FreeFlight1", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Player").GetComponent<HelicopterController>());
	}

	[Fact]
	public void WithAdsTheLoadingDotsCycleAndGoWaitsAndAbortReturns()
	{
		StartMenu();
		// Ads are enabled only after the menu starts, so the loading panel takes its timed path.
		// With 0.25 s frames the dots climb to three and then fall back.
		Config.NOADS = false;
		Scenes.Click("btPlay");
		Scenes.Click("btMap1");
		List<string> dots = new List<string>();
		for (int i = 0; i < 6; i++)
		{
			Host.Step(0.25f);
			dots.Add(Find<Text>("LoadingText").text);
		}
		Assert.Equal(new[] { "Loading", "Loading.", "Loading..", "Loading...", "Loading..", "Loading." }, dots);
		// At 3.5 s after the map click Go is still hidden, and by 4 s it has appeared.
		Host.Run(2f, 0.25f);
		Assert.False(Shown("btGo"));
		Host.Run(0.5f, 0.25f);
		Assert.True(Shown("btGo") && !Shown("btLoading"));

		// Loading is aborted twice, the second time after choosing the map again. Each abort must
		// land back on the menu.
		for (int abort = 0; abort < 2; abort++)
		{
			if (abort > 0) { Scenes.Click("btPlay"); Scenes.Click("btMap1"); }
			Scenes.Click("btAbortLoading");
			Host.Steps(2);
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.True(Shown("UIMenu"));
		}
	}

	[Fact]
	public void QuitPanelNoReturnsAndYesQuits()
	{
		StartMenu();
		Escape();
		Scenes.Click("btQuitNo");
		Assert.True(Shown("UIMenu") && !Shown("UIPub"));
		Escape();
		Scenes.Click("btQuitYes");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void RateVariantPastSixStarsOpensTheStoreOnce()
	{
		// Missions 1 and 4 give 3 + 3 = 6 stars, which still shows the plain quit panel. Adding 1
		// star on mission 2 makes 7 and switches to the rate variant.
		PlayerPrefs.SetInt("mission_1", 3);
		PlayerPrefs.SetInt("mission_4", 3);
		StartMenu();
		Escape();
		Assert.True(Shown("UIPubQuitYN") && !Shown("UIPubQuitYNR"));

		PlayerPrefs.SetInt("mission_2", 1);
		Reload();
		Escape();
		Assert.True(Shown("UIPubQuitYNR") && !Shown("UIPubQuitYN"));
		Scenes.Click("btRate");
		// The rate button opens the store page exactly once. After quitting and reloading, the
		// plain panel returns, so the rate variant does not come back.
		Assert.Equal(new[] { "market://details?id=com.example.HelicopterFlyingRescueSimulator" }, Host.OpenedUrls);
		Scenes.Click("btQuitYesR");
		Assert.True(Host.QuitRequested);

		Reload();
		Escape();
		Assert.True(Shown("UIPubQuitYN"));
	}

	/// <summary>
	/// Binding a TcpListener to port 0 lets the OS choose a free port. That port is released and
	/// then reused for the HttpListener. A background loop records each request's path and query
	/// and answers with the given body. The environment variable holds the server address only
	/// while play runs and is cleared in the finally block even if play throws.
	/// </summary>
	static List<string> Serve(string answer, Action play)
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		List<string> requests = new List<string>();
		using HttpListener http = new HttpListener();
		http.Prefixes.Add("http://127.0.0.1:" + port + "/");
		http.Start();
		Task.Run(async () =>
		{
			while (http.IsListening)
			{
				HttpListenerContext context = await http.GetContextAsync();
				// The handler runs on a pool thread while the test thread later reads the list,
				// hence the lock.
				lock (requests) requests.Add(context.Request.Url.PathAndQuery);
				byte[] body = Encoding.UTF8.GetBytes(answer);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		});
		Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "127.0.0.1:" + port);
		try { play(); }
		finally { Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null); }
		return requests;
	}

	/// <summary>
	/// DEBUG makes the game log the statistics result. Frames are stepped with 10 ms pauses, up to
	/// 500 times (about five seconds), until a log line starting with "Stat " shows up, and then
	/// one more frame applies the answer.
	/// </summary>
	static void StartMenuUntilStat()
	{
		Config.DEBUG = true;
		Scenes.Start("Menu");
		for (int i = 0; i < 500 && !Host.Log.Any(l => l.StartsWith("Stat ")); i++)
		{
			Host.Step();
			Thread.Sleep(10);
		}
		Host.Step();
	}

	[Fact]
	public void LaunchStatAnswerSetsAdProviderAndFrequency()
	{
		// On a first launch the request uses do=new. The reply "2\n3" gives the ad provider on its
		// first line, which is also saved to PlayerPrefs, and the frequency on its second.
		List<string> requests = Serve("2\n3", StartMenuUntilStat);
		Assert.Equal(new[] { "/heli/version.php?do=new&type=copteroffroadi6" }, requests);
		Assert.Contains("Stat Ok : FirstLaunch", Host.Log);
		Assert.Equal(2, Config.PubProvider);
		Assert.Equal(2, PlayerPrefs.GetInt("pubprovider"));
		Assert.Equal(3, Config.PubHz);
	}

	[Fact]
	public void RelaunchStatSameProviderAndFrequencyOutOfRangeSentOnce()
	{
		// A saved firstlaunch key turns the request into do=visit. Provider 0 leaves the
		// pubprovider key unwritten, and frequency 9 is rejected so PubHz keeps 1.
		PlayerPrefs.SetInt("firstlaunch", 1);
		// A reload, a 300 ms wait and another frame give any second request time to arrive, and
		// only one request may be recorded.
		List<string> requests = Serve("0\n9", () => { StartMenuUntilStat(); Reload(); Thread.Sleep(300); Host.Step(); });
		Assert.Equal(new[] { "/heli/version.php?do=visit&type=copteroffroadi6" }, requests);
		Assert.Contains("Stat Ok : ReLaunch", Host.Log);
		Assert.False(PlayerPrefs.HasKey("pubprovider"));
		Assert.Equal(0, Config.PubProvider);
		Assert.Equal(1, Config.PubHz);
	}

	[Fact]
	public void GarageButtonSavesMusicAndLoadsTheGarage()
	{
		Menu46 menu = StartMenu();
		// The music position must be stored in Config when leaving for the garage, and the scene
		// switch happens on the next frame.
		menu.GetComponent<AudioSource>().time = 12f;
		Scenes.Click("btGarage");
		Assert.False(Shown("UIMenu") || Shown("Player"));
		Assert.Equal(12f, Config.AudioTime);
		Host.Step();
		Assert.Equal("Garage", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Main Camera").GetComponent<CamGarage>());
	}

	[Fact]
	public void GoGarageFlagLeavesTheMenuOnce()
	{
		StartMenu();
		// The static flag set from outside makes the menu's next frame load the Garage and clear
		// the flag, so it only fires once.
		Menu46.GoGarage = true;
		Host.Step();
		Assert.Equal("Garage", Application.loadedLevelName);
		Assert.False(Menu46.GoGarage);
	}
}
