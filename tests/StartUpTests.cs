/*
 * Starts the game on a 2048×1536 screen at 264 dpi with saved settings, then checks that the
 * device class, the screen ratios, the settings and the shared objects are in place. It also
 * checks that the player spawns at its saved position and heading when the map loads.
 */
using UnityEngine;
using Xunit;

public class StartUpTests : Play
{
	[Fact]
	public void StartUpReadsDeviceAndSettingsAndSpawnsThePlayerAtItsSavedPlace()
	{
		// The width ratio is 2048 / 800 = 2.56, and the virtual height is then 1536 / 2.56 = 600.
		Host.SetScreen(2048, 1536, 264f);
		PlayerPrefs.SetInt("stars", 12);
		PlayerPrefs.SetInt("car", 2);
		PlayerPrefs.SetInt("lefthand", 1);
		PlayerPrefs.SetInt("muteall", 1);
		PlayerPrefs.SetInt("tutorial", 0);
		PlayerPrefs.SetFloat("lastposx1", 100f);
		PlayerPrefs.SetFloat("lastposy1", 20f);
		PlayerPrefs.SetFloat("lastposz1", -50f);
		PlayerPrefs.SetFloat("lastroty1", 90f);

		Scenes.Start("Menu");

		Assert.True(PlayerPrefs.HasKey("secfirstlaunch"));
		Assert.True(Config.Tablette);
		Assert.False(Config.MiniTablette || Config.Mini);
		Assert.Equal(2048f / 800f, Config.WidthRealRatio, 4);
		Assert.Equal(600f, Config.FictifHeight, 4);
		Assert.Equal(2048f / 800f, Config.HeightRatio, 4);
		Assert.Equal(12, Config.STARS);
		Assert.Equal(2, Config.CAR);
		Assert.True(Config.leftHand && Config.muteAll && AudioListener.pause);
		Assert.False(Config.missionTutorial);
		Assert.NotNull(Config.guiskin.GetStyle("PauseBT"));
		Assert.NotNull(GameObject.Find("ClicButton").GetComponent<Toast>());
		Assert.NotNull(GameObject.Find("IASController"));
		Assert.NotNull(GameObject.Find("Admob"));
		Assert.Equal(0f, CosSinFast.Sine(0f), 4);

		// Mission data and localization are ready only after the first frame.
		Host.Step();
		Assert.Equal(4, Config.AllMissions.Count);
		Assert.Equal("Loading", FPLocalization.Instance.GetTS("loading"));

		// Only one Toast must exist after the map loads.
		Application.LoadLevel("FreeFlight1");
		Host.Step();
		GameObject player = GameObject.Find("Player");
		Assert.NotNull(player.GetComponent<HelicopterController>());
		Assert.Equal(new Vector3(100f, 20f, -50f), player.transform.position);
		Assert.Equal(90f, player.transform.eulerAngles.y, 3);
		Assert.Single(Object.FindObjectsOfType<Toast>());
	}
}
