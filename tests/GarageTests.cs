/*
 * Drives the Garage scene through the test host and checks what the player sees and what gets
 * saved: browsing, lock rules, the three unlock paths (stars, ads, payment), colour painting,
 * camera motion and leaving the garage. Garage opens the scene, first loading Menu when Config is
 * not yet initialized, and can change Heli2's CarInfo before the scene's first updates run. Heli2
 * builds on it to land on the second helicopter with a chosen unlock rule. State carries between
 * steps through Config statics and PlayerPrefs, so several tests set a pref before opening the
 * scene and read it back after acting.
 */
using System;
using System.Linq;
using ProgressBar;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : Play
{
	static CamGarage Garage(Action<CarInfo> heli2 = null)
	{
		if (!Config.isInitialized) { Scenes.Start("Menu"); Host.Step(); }
		Scenes.Start("Garage");
		// The callback runs after the scene is built but before any step, so a rule set on Heli2's
		// CarInfo is already in place when the garage first evaluates locks.
		heli2?.Invoke(Find<CarInfo>("Heli2"));
		Host.Steps(3);
		return Find<CamGarage>("Main Camera");
	}

	/// <summary>
	/// Waits 0.3 s, longer than the 0.2 s slide the first test measures, so the next helicopter is
	/// fully shown when this returns.
	/// </summary>
	static void Next() { Scenes.Click("btNext"); Host.Run(0.3f); }

	static bool Logged(string text) { return Host.Log.Any(l => l.Contains(text)); }

	[Fact]
	public void NextShowsTheNextHelicopterWithItsPointNameBarsAndStarsNeeded()
	{
		CamGarage garage = Garage();
		GameObject heli1 = garage.allCars[0], heli2 = garage.allCars[1];
		Scenes.Click("btNext");
		Host.Step();
		// One frame after the click both models are still up: the old one is active and the new
		// one is still growing from a scale below 1.
		Assert.True(heli1.activeSelf && heli2.transform.localScale.x < 1f);
		Host.Run(0.2f);
		Assert.False(heli1.activeSelf);
		Assert.Equal(Vector3.one, heli2.transform.localScale);
		Assert.Equal("pointOff", Find<Image>("point1").sprite.name);
		Assert.Equal("pointOn", Find<Image>("point2").sprite.name);
		Assert.Equal("Helicopter 2", Find<Text>("carName").text);
		Assert.Equal(new[] { 80f, 70f, 70f }, new[] { "progressAcc", "progressSpeed", "progressHand" }.Select(p => Find<ProgressBarBehaviour>(p).Value));
		Assert.Equal("需要10", Find<Text>("txtStarU").text);
	}

	[Fact]
	public void AStarLockedHelicopterShowsItsLockAndAFreeOneIsChosenWithItsSavedColour()
	{
		PlayerPrefs.SetFloat("color-heli1-g", 1f);
		Garage();
		Next();
		Assert.True(Shown("Lock") && Shown("btStarUnlock"));
		// Landing on a locked helicopter must not select it, so the chosen car stays 1.
		Assert.Equal(1, Config.CAR);
		Scenes.Click("btPrevious");
		Host.Run(0.3f);
		Assert.False(Shown("Lock"));
		Assert.Equal(1, PlayerPrefs.GetInt("car"));
		Assert.Equal(new Color(124f / 255f, 1f, 0f), Config.COLORCAR);
		Assert.Equal(1f, PlayerPrefs.GetFloat("color-g"));
	}

	[Fact]
	public void BuyingWithStarsSpendsThemAndChoosesTheHelicopter()
	{
		PlayerPrefs.SetInt("stars", 12);
		Garage();
		Next();
		Scenes.Click("btStarUnlock");
		Host.Step();
		// Twelve stars less heli2's price leaves 2, so the price is 10, and the same count is
		// mirrored in Config, the pref and the label.
		Assert.Equal(2, Config.STARS);
		Assert.Equal(2, PlayerPrefs.GetInt("stars"));
		Assert.Equal("2", Find<Text>("txtStars").text);
		Assert.Equal(2, PlayerPrefs.GetInt("car"));
		Assert.Equal(1, PlayerPrefs.GetInt("iap-heli2"));
		Assert.False(Shown("Lock"));
	}

	[Fact]
	public void DraggingOnTheColourWheelPaintsTheHelicopterAndSavesItsColour()
	{
		CamGarage garage = Garage();
		// Swaps in a 281×281 texture with a single green pixel at the right edge of the middle
		// row, so the colour saved after the drag shows which pixel the release point sampled.
		garage.txtColorPick = new Texture2D(281, 281);
		garage.txtColorPick.SetPixel(280, 140, Color.green);
		Host.Mouse(new Vector2(744, 424), true);
		Host.Step();
		Assert.Equal(200f, Find<GUITexture>("ColorPick").pixelInset.width);
		Host.Mouse(new Vector2(784, 364), true);
		Host.Step();
		Host.Mouse(new Vector2(784, 364), false);
		Host.Step();
		Assert.Equal(80f, Find<GUITexture>("ColorPick").pixelInset.width);
		Assert.Equal(Color.green, Config.COLORCAR);
		Assert.Equal(1f, PlayerPrefs.GetFloat("color-g"));
		Garage();
		Assert.Equal(Color.green, Find<CamGarage>("Main Camera").allCars[0].GetComponent<CarInfo>().MainTexture.color);
		Assert.Equal(new Color(124f / 255f, 0f, 0f), Find<CamGarage>("Main Camera").allCars[1].GetComponent<CarInfo>().MainTexture.color);
	}

	[Fact]
	public void TheCameraTurnsAroundTheHelicopterAndFollowsADrag()
	{
		Transform cam = Garage().transform;
		float yaw = cam.eulerAngles.y;
		Host.Run(1f);
		// With no input the camera turns about 10 degrees per second while keeping a 5.6 distance
		// from the point (0, 0.5, 0).
		Assert.Equal(10f, Mathf.DeltaAngle(yaw, cam.eulerAngles.y), 1);
		Assert.Equal(5.6f, Vector3.Distance(cam.position, new Vector3(0f, 0.5f, 0f)), 3);
		Host.Mouse(new Vector2(400, 400), true);
		Host.Step();
		yaw = cam.eulerAngles.y;
		Host.Mouse(new Vector2(300, 0), true);
		Host.Step();
		// Dragging 100 pixels left turns the camera by -10 degrees in one frame and tilts it to
		// about 26.74 degrees.
		Assert.Equal(-10f, Mathf.DeltaAngle(yaw, cam.eulerAngles.y), 1);
		Assert.Equal(26.74f, cam.eulerAngles.x, 1);
		Host.Mouse(new Vector2(300, 0), false);
		Host.Step();
		yaw = cam.eulerAngles.y;
		Host.Run(1f);
		// After release the automatic turn keeps the drag's direction, now -10 degrees per second
		// instead of +10.
		Assert.Equal(-10f, Mathf.DeltaAngle(yaw, cam.eulerAngles.y), 1);
	}

	[Fact]
	public void TwoAdsOrAPaymentUnlockTheHelicopter()
	{
		GameObject cam = Garage().gameObject;
		Assert.False(Shown("btBuy"));
		Assert.Equal("观看", GameObject.Find("Panel").transform.Find("btBuy").Find("Text").GetComponent<Text>().text);
		Next();
		// The first ad reward only shows a message and leaves the car unchanged; the second one
		// unlocks and selects heli2.
		cam.SendMessage("UnlockThisCar");
		Host.Step();
		Assert.True(Drawn("再观看一次广告即可解锁！"));
		Assert.Equal(1, Config.CAR);
		cam.SendMessage("UnlockThisCar");
		Host.Step();
		Assert.True(Drawn("解锁成功"));
		Assert.Equal(2, PlayerPrefs.GetInt("car"));
		Next();
		Assert.True(Shown("LockMap"));
		Assert.Equal("20元购买", GameObject.Find("BuyBtn").transform.Find("Text").GetComponent<Text>().text);
		Scenes.Click("BuyBtn");
		// The buy button only logs a request; the purchase completes when UnlockThisCarByRMB
		// arrives, which hides the button and stores both the car and iap-heli3.
		Assert.True(Logged("msg is 2"));
		cam.SendMessage("UnlockThisCarByRMB");
		Host.Step();
		Assert.False(Shown("BuyBtn"));
		Assert.Equal(3, PlayerPrefs.GetInt("car"));
		Assert.Equal(1, PlayerPrefs.GetInt("iap-heli3"));
	}

	[Fact]
	public void LeavingGoesBackToTheMenuOrOnToTheMapAndEndsTheSession()
	{
		Scenes.Start("Menu");
		Host.Step();
		Scenes.Click("btPlay");
		Scenes.Click("btMap2");
		Host.Run(1f);
		Scenes.Click("btGo");
		Host.Steps(2);
		// Zeroes the analytics gameplay timer before the garage confirmation is clicked.
		GarageAnalytics.gameplayTime = 0f;
		Host.Step();
		Scenes.Click("btGarageOk");
		Host.Run(2.5f);
		Assert.Equal("Garage", Application.loadedLevelName);
		Scenes.Click("btBack");
		Host.Steps(2);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Logged("Just ExitGarage"));
		Assert.False(GarageAnalytics.startSession);
		// Map 2 was picked on the way in, so the garage's Play loads FreeFlight2, and the garage
		// has now been visited twice.
		Assert.Equal("FreeFlight2", PlayFromGarage());
		Assert.Equal(2, PlayerPrefs.GetInt("VisitGarageCount"));
		// Started again, no map chosen yet: the garage's Play opens map 1.
		Relaunch();
		Scenes.Start("Menu");
		Host.Step();
		Assert.Equal("FreeFlight1", PlayFromGarage());

		string PlayFromGarage()
		{
			Scenes.Click("btGarage");
			Host.Steps(2);
			Scenes.Click("btPlayGarage");
			Host.Step();
			return Application.loadedLevelName;
		}
	}

	[Fact]
	public void AFinishedPurchaseTurnsAdsOffAndGivesTheHelicopter()
	{
		GameObject cam = Garage().gameObject;
		Next();
		Next();
		// setAchat acts on whatever SKU is current, so it is set to heli3 and the no-ads flags are
		// cleared to prove the purchase sets them again.
		cam.GetComponent<Iap>().currentSKU = "heli3";
		Config.NOADS = false;
		PlayerPrefs.SetInt("nosda", 0);
		cam.SendMessage("setAchat");
		Host.Step();
		Assert.True(Drawn("Thank you for your purchase!"));
		Assert.True(Config.NOADS);
		Assert.Equal(1, PlayerPrefs.GetInt("nosda"));
		Assert.Equal(3, Config.CAR);
		Garage();
		Assert.False(Shown("LockMap"));
		Assert.Equal("Helicopter 3", Find<Text>("carName").text);
	}

	/// <summary>
	/// Sets Config.CAR to 1 so the garage opens on the first helicopter, applies the rule to Heli2,
	/// then steps once onto it; a null rule leaves Heli2 as loaded.
	/// </summary>
	static void Heli2(Action<CarInfo> rule)
	{
		Config.CAR = 1;
		Garage(rule);
		Next();
	}

	[Fact]
	public void EachUnlockRuleShowsItsLockOrChoosesTheHelicopter()
	{
		Scenes.Start("Menu");
		Host.Step();
		double now = (DateTime.UtcNow - new DateTime(2010, 1, 1)).TotalSeconds;
		// First launch is half a second ago, so a one-day rule still shows a countdown of 172799.5
		// s, displayed as 47 : 59 : 59.
		PlayerPrefs.SetString("secfirstlaunch", (now - 0.5).ToString());
		Heli2(c => { c.TimeToUnlock = true; c.TimeToUnlockDay = 1f; });
		Assert.True(Shown("LockTime"));
		Assert.Equal("47 : 59 : 59", Find<Text>("txtTimeUnlock").text);
		// Four steps of 0.75 s take 3 s off, so the display reads 47 : 59 : 56 while the car stays
		// 1.
		Host.Steps(4, 0.75f);
		Assert.Equal("47 : 59 : 56", Find<Text>("txtTimeUnlock").text);
		Assert.Equal(1, Config.CAR);
		// First launch moved back just over two days (2 × 86400 + 1 s), so the same rule now
		// unlocks and selects heli2.
		PlayerPrefs.SetString("secfirstlaunch", (now - 2 * 86400 - 1).ToString());
		Heli2(c => { c.TimeToUnlock = true; c.TimeToUnlockDay = 1f; });
		Assert.Equal(2, Config.CAR);
		Heli2(c => c.DateToUnlock = true);
		Assert.True(Shown("LockDate"));
		Heli2(c => c.CompleteMapUnlock = true);
		Assert.True(Shown("LockMap") && Shown("BuyBtn"));
		Assert.Equal(1, Config.CAR);
		// A stored purchase flag lifts the map-completion lock, and heli2 is selected.
		PlayerPrefs.SetInt("iap-heli2", 1);
		Heli2(c => c.CompleteMapUnlock = true);
		Assert.Equal(2, Config.CAR);
		Heli2(null);
		Assert.False(Shown("Lock"));
		Assert.Equal(2, Config.CAR);
	}

	[Fact]
	public void BuyingNeedsAtLeastTheStarsAsked()
	{
		PlayerPrefs.SetInt("stars", 12);
		Heli2(c => c.StarToUnlock = 13);
		Scenes.Click("btStarUnlock");
		Host.Step();
		// One star short is refused and changes nothing, so the stars and the lock stay as they
		// were.
		Assert.True(Drawn("Not enough stars!"));
		Assert.Equal(12, Config.STARS);
		Assert.True(Shown("Lock"));
		Heli2(c => c.StarToUnlock = 12);
		Scenes.Click("btStarUnlock");
		// Exactly the asked 12 is enough, leaving 0: the check accepts equality.
		Assert.Equal(0, Config.STARS);
		Assert.Equal(2, Config.CAR);
	}

	[Fact]
	public void BrowsingStopsAtBothEndsAndIgnoresPressesDuringTheAnimation()
	{
		CamGarage garage = Garage();
		Scenes.Click("btPrevious");
		// Previous on the first helicopter does nothing and the first model stays active.
		Host.Run(0.3f);
		Assert.True(garage.allCars[0].activeSelf);
		Assert.Equal("Helicopter 1", Find<Text>("carName").text);
		Scenes.Click("btNext");
		// The second click lands during the slide and is ignored, so only one step is taken.
		Scenes.Click("btNext");
		Host.Run(0.3f);
		Assert.Equal("Helicopter 2", Find<Text>("carName").text);
		Next();
		// From heli2 the first Next reaches heli3 and the second is a no-op at the last of the
		// three.
		Next();
		Assert.True(garage.allCars[2].activeSelf);
		Assert.Equal("pointOn", Find<Image>("point3").sprite.name);
		Assert.Equal("Helicopter 3", Find<Text>("carName").text);
	}

	[Fact]
	public void ColourIsLockedUntilBoughtAndOffForHelicoptersThatCannotBePainted()
	{
		PlayerPrefs.SetInt("iap-color", 0);
		// Heli2 cannot be painted, while the first helicopter shown still can, only behind the
		// colour purchase.
		GameObject cam = Garage(c => c.canColor = false).gameObject;
		Assert.True(Shown("ColorPickLock"));
		Host.Mouse(new Vector2(744, 424), true);
		Host.Step();
		Assert.True(Shown("LockColor"));
		// A press on the locked wheel shows the colour lock panel instead of enlarging the wheel.
		Assert.Equal(80f, Find<GUITexture>("ColorPick").pixelInset.width);
		Host.Mouse(new Vector2(744, 424), false);
		Host.Step();
		cam.GetComponent<Iap>().currentSKU = "color";
		cam.SendMessage("setAchat");
		Assert.False(Shown("LockColor") || Shown("ColorPickLock"));
		Assert.Equal(1, PlayerPrefs.GetInt("iap-color"));
		Host.Mouse(new Vector2(744, 424), true);
		Host.Step();
		Assert.Equal(200f, Find<GUITexture>("ColorPick").pixelInset.width);
		Host.Mouse(new Vector2(744, 424), false);
		Next();
		// Moving to heli2, whose canColor is false, hides the wheel altogether.
		Assert.False(Shown("ColorPick"));
	}

	[Fact]
	public void AnActionInTheSessionIsCountedAndEscapeLeavesWithoutJustExit()
	{
		GarageAnalytics.startSession = true;
		Garage();
		Host.Mouse(new Vector2(744, 424), true);
		Host.Step();
		Host.Mouse(new Vector2(744, 424), false);
		Host.Step();
		// A session started beforehand counts the colour change as action step 1.
		Assert.True(Logged("Action Number Step 1 Change Color Car Number 1"));
		Host.PressKey(KeyCode.Escape);
		Assert.Equal("Menu", Application.loadedLevelName);
		// Escape goes to Menu without the exit log that the back button writes.
		Assert.False(Logged("Just ExitGarage"));
	}
}
