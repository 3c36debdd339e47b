/*
 * Drives gameplay scripts through the Host frame loop and checks their effects: quality and
 * distance settings, gangster cars on AIChecks routes, crashes and escapes that end a mission, and
 * a speed camera. Scenes are built by hand. Map opens the map and steps once. Enter walks into a
 * mission marker, presses btGoMission and attaches the mission component itself. Check and Car put
 * routes and kinematic cars together. Time passes only through Host.Step, Steps and Run, so each
 * assertion follows a known amount of simulated time and then reads Config, PlayerPrefs or
 * components directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AiTests : Play
{
	/// <summary>
	/// A child is attached with worldPositionStays false before its world position is set, so pos
	/// ends up as its world position under any parent.
	/// </summary>
	static GameObject Obj(string name, Vector3 pos, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.position = pos;
		return go;
	}

	static void Map(Action design = null)
	{
		OpenMap(design);
		Host.Step();
	}

	/// <summary>
	/// Opens the map and enters mission id, returning the component that Enter adds.
	/// </summary>
	static T Launch<T>(int id, Action design = null) where T : NoescapeMain
	{
		Map(design);
		return Enter<T>(id);
	}

	/// <summary>
	/// Waits 2.1 s in the marker before pressing btGoMission. The mission component goes on a new
	/// Mission object under the M{id}-prefab object. If Find returns null, Obj leaves the object
	/// unparented.
	/// </summary>
	static T Enter<T>(int id) where T : NoescapeMain
	{
		EnterMarker(id);
		Host.Run(2.1f);
		Scenes.Click("btGoMission");
		Host.Step();
		return Obj("Mission", Vector3.zero, GameObject.Find("M" + id + "-prefab")).AddComponent<T>();
	}

	/// <summary>
	/// Each extra point becomes a child named Point, created before AIChecks is added, so the
	/// children already exist when the component is attached.
	/// </summary>
	static AIChecks Check(Vector3 pos, params Vector3[] points)
	{
		GameObject go = Obj("Check", pos);
		foreach (Vector3 p in points) Obj("Point", p, go);
		return go.AddComponent<AIChecks>();
	}

	/// <summary>
	/// The Rigidbody is kinematic, so the car moves only through its scripts. The speed is set on
	/// AIMoveToPoint, and firstCheck is assigned after AIMain is added.
	/// </summary>
	static AIMain Car(float x, AIChecks first, float speed = 15f)
	{
		GameObject go = Obj("Gangster", new Vector3(x, 0, 0));
		go.AddComponent<Rigidbody>().isKinematic = true;
		go.AddComponent<AIMoveToPoint>().speed = speed;
		AIMain ai = go.AddComponent<AIMain>();
		ai.firstCheck = first;
		return ai;
	}

	/// <summary>
	/// A bare collider whose layer is the only thing that differs. The tests hand it to
	/// OnTriggerEnter or a Collision to pick the crash case.
	/// </summary>
	static Collider Wall(int layer) { return new GameObject("Wall") { layer = layer }.AddComponent<Collider>(); }

	/// <summary>
	/// Gives the player a forward speed of 2 and steps twice. Until then a car stays at its start,
	/// as the route test shows after a full second.
	/// </summary>
	static void Go() { Find<Rigidbody>("Player").velocity = Vector3.forward * 2f; Host.Steps(2); }

	static Terrain Ground() { return new GameObject("Terrain").AddComponent<Terrain>(); }

	/// <summary>
	/// Quality -1 sets the terrain and camera values below, and Config.ObjectDistance becomes 300.
	/// Objects at 250 and 350 ahead of the camera, plus a mini one at 110, are all still active
	/// after one step. Only after a second, on the beat, is the one at 250 kept while the one at
	/// 350 and the mini one at 110 are switched off.
	/// </summary>
	[Fact]
	public void LowQualitySetsTheTerrainAndCameraAndTheBeatCullsObjectsByDistance()
	{
		PlayerPrefs.SetInt("quality", -1);
		Terrain terrain = null;
		GameObject[] objs = new GameObject[3];
		Map(() =>
		{
			terrain = Ground();
			for (int i = 0; i < 3; i++) objs[i] = new GameObject("Culled");
			objs[0].AddComponent<DistanceObject>();
			objs[1].AddComponent<DistanceObject>();
			objs[2].AddComponent<DistanceObjectMini>();
		});
		Assert.Equal(new[] { 200f, 700f, 500f, 20f, 10f, 0f, 0f }, new[] { terrain.heightmapPixelError, terrain.basemapDistance,
			terrain.treeDistance, terrain.treeBillboardDistance, terrain.treeCrossFadeLength, terrain.detailObjectDistance, terrain.detailObjectDensity });
		Assert.Equal(1500f, Camera.main.farClipPlane);
		Assert.Equal(AnisotropicFiltering.Disable, QualitySettings.anisotropicFiltering);
		Assert.Equal(300f, Config.ObjectDistance);
		Vector3 cam = Camera.main.transform.position;
		objs[0].transform.position = cam + Vector3.forward * 250f;
		objs[1].transform.position = cam + Vector3.forward * 350f;
		objs[2].transform.position = cam + Vector3.forward * 110f;
		Host.Step();
		Assert.True(objs[1].activeSelf && objs[2].activeSelf);
		Host.Run(1f);
		Assert.True(objs[0].activeSelf);
		Assert.False(objs[1].activeSelf || objs[2].activeSelf);
	}

	/// <summary>
	/// Checks at z 30 and z 60 accept the car within 2 units. At speed 15 it passes z 25 within 2 s
	/// of Go and finishes by 5 s. The escape sets stepFinFailed, and LostUI appears after 1.1 s
	/// more.
	/// </summary>
	[Fact]
	public void GangsterCarDrivesItsRouteAndItsEscapeLosesTheMission()
	{
		Launch<NoescapeMain>(2);
		AIChecks last = Check(new Vector3(0, 0, 60), new Vector3(0, 0, 60));
		AIChecks first = Check(new Vector3(0, 0, 30));
		first.nextId = last;
		first.minDistanceOK = last.minDistanceOK = 2f;
		AIMain car = Car(0, first);
		Host.Run(1f);
		Assert.Equal(Vector3.zero, car.transform.position);
		Go();
		Host.Run(2f);
		Assert.True(car.transform.position.z > 25f);
		Assert.False(car.isFinnish);
		Host.Run(3f);
		Assert.True(car.isFinnish);
		Assert.Equal(Config.stepFinFailed, Config.Step);
		Host.Run(1.1f);
		Assert.NotNull(GameObject.Find("LostUI"));
	}

	/// <summary>
	/// Each car crashes on a layer 4 wall in the same frame. After three crashes the mission is won
	/// with 3 stars, WinUI appears one step later, and mission_2 is saved as 3.
	/// </summary>
	[Fact]
	public void ThreeCrashedGangstersWinTheMissionWithStarsForTheTime()
	{
		Launch<NoescapeMain>(2);
		AIChecks check = Check(new Vector3(0, 0, 5000));
		AIMain[] cars = { Car(0, check), Car(10, check), Car(-10, check) };
		Go();
		foreach (AIMain car in cars) car.SendMessage("OnTriggerEnter", Wall(4));
		Assert.Equal(3, Config.winNbStar);
		Assert.Equal(Config.stepWinMission, Config.Step);
		Host.Step();
		Assert.NotNull(GameObject.Find("WinUI"));
		Assert.Equal(3, PlayerPrefs.GetInt("mission_2"));
	}

	/// <summary>
	/// The radar sits 50 units to the side, and the player moves at 40. Two 0.1 s steps start the
	/// flash and the click. The flare reaches brightness 15 on the next step and is back at 0 with
	/// the flash off 0.4 s later.
	/// </summary>
	[Fact]
	public void SpeedCameraFlashesAtAFastPlayerNearby()
	{
		Map();
		GameObject radar = Obj("Radar", Find<Transform>("Player").position + Vector3.right * 50f);
		AudioSource click = radar.AddComponent<AudioSource>();
		RadarFlash flash = radar.AddComponent<RadarFlash>();
		flash.white = radar.AddComponent<LensFlare>();
		Find<Rigidbody>("Player").velocity = Vector3.up * 40f;
		Host.Steps(2, 0.1f);
		Assert.True(flash.enableFlash && click.isPlaying);
		Host.Step(0.1f);
		Assert.Equal(15f, flash.white.brightness);
		Host.Run(0.4f, 0.05f);
		Assert.False(flash.enableFlash);
		Assert.Equal(0f, flash.white.brightness);
	}

	/// <summary>
	/// Level 5 runs first, so its row shows the values an unknown level leaves in place. Levels 0
	/// and 1 each set their own terrain, far plane and anisotropic values.
	/// </summary>
	[Fact]
	public void EachQualityLevelSetsItsOwnValuesAndAnUnknownOneLeavesThem()
	{
		foreach (int q in new[] { 5, 0, 1 })
		{
			PlayerPrefs.SetInt("quality", q);
			Config.Quality = q;
			Terrain terrain = null;
			Map(() => terrain = Ground());
			float[] want = q == 0 ? new[] { 1250f, 0f, 0f, 2500f } : q == 1 ? new[] { 2000f, 150f, 0.4f, 2500f } : new[] { 5000f, 80f, 1f, 1000f };
			Assert.Equal(want, new[] { terrain.treeDistance, terrain.detailObjectDistance, terrain.detailObjectDensity, Camera.main.farClipPlane });
			Assert.Equal(q == 5 ? AnisotropicFiltering.Disable : AnisotropicFiltering.Enable, QualitySettings.anisotropicFiltering);
		}
	}

	/// <summary>
	/// After three 0.3 s steps (0.9 s) the flag is off. The step that crosses 1 s sets it, and the
	/// next step clears it again.
	/// </summary>
	[Fact]
	public void TheRefreshFlagLastsOneFrame()
	{
		Map();
		Host.Steps(3, 0.3f);
		Assert.False(Config.refreshObjectQuality);
		Host.Step(0.3f);
		Assert.True(Config.refreshObjectQuality);
		Host.Step(0.3f);
		Assert.False(Config.refreshObjectQuality);
	}

	/// <summary>
	/// The house is at z 100, and the player is moved 1300 away. The child stays active for one
	/// more step and only goes off within the next second, when the border is shown. Moving 1300
	/// the other way keeps the border shown. Coming back restores the child and hides the border.
	/// </summary>
	[Fact]
	public void DetailAndLimitFollowThePlayerOnlyOnTheBeat()
	{
		GameObject child = null, border = null;
		Map(() =>
		{
			child = new GameObject("Child");
			Obj("House", new Vector3(0, 5, 100)).AddComponent<ManageObjectDetail>().allActive = new[] { child };
			border = new GameObject("Border");
			new GameObject("Limit").AddComponent<ManageLimit>().thisGameobject = border;
		});
		Assert.True(child.activeSelf);
		Assert.False(border.activeSelf);
		Transform player = Find<Transform>("Player");
		player.position = new Vector3(1300, 5, 100);
		Host.Step();
		Assert.True(child.activeSelf);
		Host.Run(1f);
		Assert.False(child.activeSelf);
		Assert.True(border.activeSelf);
		player.position = new Vector3(0, 5, -1300);
		Host.Run(1f);
		Assert.True(border.activeSelf);
		player.position = new Vector3(0, 5, 100);
		Host.Run(1f);
		Assert.True(child.activeSelf);
		Assert.False(border.activeSelf);
	}

	/// <summary>
	/// The target is 5000 away, yet it stays active after finishOK while the mission is running. It
	/// is culled only within 1.1 s after btLostAbort is clicked.
	/// </summary>
	[Fact]
	public void MissionObjectsAreCulledOnlyOutsideAMission()
	{
		GameObject target = null;
		NoescapeMain mission = Launch<NoescapeMain>(2, () =>
		{
			new GameObject("Near").AddComponent<DistanceObject>();
			new GameObject("Mini").AddComponent<DistanceObjectMini>();
			target = new GameObject("Target");
			target.AddComponent<DistanceObjectMission>();
		});
		target.transform.position = new Vector3(0, 0, 5000);
		mission.finishOK();
		Host.Run(1.1f);
		Assert.True(target.activeSelf);
		Scenes.Click("btLostAbort");
		Host.Run(1.1f);
		Assert.False(target.activeSelf);
	}

	/// <summary>
	/// A check with no points gives its own position, here (7,0,7). With mode 1, route gives the
	/// point nearest the car at x 19, which is the one at x 20. Over 30 calls, mode 2 gives more
	/// than one point, and last, which has no nextId, gives all three even with mode 1.
	/// </summary>
	[Fact]
	public void ChecksPickTheNearestPointOrARandomOne()
	{
		Map();
		Vector3[] points = { new Vector3(10, 0, 0), new Vector3(20, 0, 0), new Vector3(30, 0, 0) };
		AIChecks last = Check(Vector3.zero, points), route = Check(Vector3.zero, points);
		route.nextId = last;
		Assert.Equal(new Vector3(7, 0, 7), Check(new Vector3(7, 0, 7)).getGoal(1, Vector3.zero));
		Vector3 car = new Vector3(19, 0, 50);
		Assert.Equal(points[1], route.getGoal(1, car));
		HashSet<Vector3> picks = new HashSet<Vector3>(), lastPicks = new HashSet<Vector3>();
		for (int i = 0; i < 30; i++) { picks.Add(route.getGoal(2, car)); lastPicks.Add(last.getGoal(1, car)); }
		Assert.True(picks.Count > 1);
		Assert.Equal(new HashSet<Vector3>(points), lastPicks);
	}

	/// <summary>
	/// A layer 11 hit counts only when canExplose is set, and the rocket's later layer 4 hit adds
	/// nothing, so the score is 1. The car at speed 0.5 is not finished 3.9 s after Go but is out
	/// by 4.1 s, bringing the score to 2.
	/// </summary>
	[Fact]
	public void GangstersCrashOnStallLayerFourOrAnExplosiveLayerElevenOnly()
	{
		Launch<NoescapeMain>(2);
		AIChecks far = Check(new Vector3(0, 0, 5000));
		AIMain stalled = Car(0, far, 0.5f), rock = Car(10, far), rocket = Car(20, far);
		Host.Step();
		rock.SendMessage("OnTriggerEnter", Wall(11));
		Assert.Equal(0f, Config.currentScore);
		rocket.canExplose = true;
		rocket.SendMessage("OnTriggerEnter", Wall(11));
		rocket.SendMessage("OnTriggerEnter", Wall(4));
		Assert.Equal(1f, Config.currentScore);
		Go();
		Host.Run(3.9f);
		Assert.False(stalled.isFinnish);
		Host.Run(0.2f);
		Assert.True(stalled.inOUT);
		Assert.Equal(2f, Config.currentScore);
	}

	/// <summary>
	/// The hit car, the forced finish and the waiting car score nothing and leave the mission in
	/// stepInGame. The car with waitBegin 1 is still at x 20 after 0.9 s and has moved within the
	/// next 4 s.
	/// </summary>
	[Fact]
	public void AHitAForcedFinishOrAWaitHoldsAGangsterWithoutAnOutcome()
	{
		Launch<NoescapeMain>(2);
		AIChecks near = Check(new Vector3(0, 0, 30));
		AIMain hit = Car(0, near), forced = Car(10, near), late = Car(20, Check(new Vector3(0, 0, 5000)));
		hit.Smoke = hit.gameObject.AddComponent<ParticleEmitter>();
		hit.Smoke.emit = false;
		late.waitBegin = 1f;
		Go();
		hit.PlayerHitAI();
		forced.ForceFinnish();
		Host.Run(0.9f);
		Assert.Equal(new Vector3(20, 0, 0), late.transform.position);
		Host.Run(4f);
		Assert.NotEqual(new Vector3(20, 0, 0), late.transform.position);
		Assert.True(hit.Smoke.emit);
		Assert.Equal(0f, Config.currentScore);
		Assert.Equal(Config.stepInGame, Config.Step);
	}

	/// <summary>
	/// With opt1 at 2 laps, two passes leave isGoal false and the third sets it.
	/// </summary>
	[Fact]
	public void TheGoalCountsAfterOneMorePassThanTheLaps()
	{
		Launch<NoescapeMain>(2);
		AIMain car = Car(0, Check(Vector3.zero));
		Config.currentMISSION.opt1 = 2;
		car.passGoal();
		car.passGoal();
		Assert.False(car.isGoal);
		car.passGoal();
		Assert.True(car.isGoal);
	}

	/// <summary>
	/// After 80 s in 0.5 s steps, isOUT(false) counts nothing. The first isOUT(true) keeps the game
	/// running, and the second wins with 2 stars. After finishOK, a further isOUT(true) leaves
	/// stepWinMission and a score of 2.
	/// </summary>
	[Fact]
	public void TwoMagnetCrashesWinOnceWithStarsForTheTime()
	{
		NoescapeMain mission = Launch<NoEscapeMagnet>(4);
		Go();
		Host.Run(80f, 0.5f);
		mission.isOUT(false);
		mission.isOUT(true);
		Assert.Equal(Config.stepInGame, Config.Step);
		mission.isOUT(true);
		Assert.Equal(2, Config.winNbStar);
		mission.finishOK();
		mission.isOUT(true);
		Assert.Equal(Config.stepWinMission, Config.Step);
		Assert.Equal(2f, Config.currentScore);
	}

	/// <summary>
	/// Three isOUT(true) calls after 200 s win with 1 star. On the second run, a collision at speed
	/// 30 is sent to the player's copter, after which isOUT and finishOK add no score and LostUI
	/// appears 1.1 s later.
	/// </summary>
	[Fact]
	public void ARocketMissionNeedsThreeAndNothingCountsAfterACopterCrash()
	{
		NoescapeMain mission = Launch<NoEscapeRocket>(3);
		Go();
		Host.Run(200f, 0.5f);
		mission.isOUT(true);
		mission.isOUT(true);
		Assert.Equal(Config.stepInGame, Config.Step);
		mission.isOUT(true);
		Assert.Equal(1, Config.winNbStar);
		Scenes.Click("btWinEnd");
		Host.Step();
		mission = Enter<NoEscapeRocket>(3);
		Go();
		Find<HelicopterController>("Player").SendMessage("OnCollisionEnter", new Collision(Wall(0), Vector3.up * 30f));
		mission.isOUT(true);
		mission.finishOK();
		Assert.Equal(0f, Config.currentScore);
		Host.Run(1.1f);
		Assert.NotNull(GameObject.Find("LostUI"));
	}

	/// <summary>
	/// pass puts the player dist units beside the radar at the given speed, runs the given seconds
	/// and reports the flash. At 30 there is no flash, and at 40 there is one. After that flash,
	/// 5.5 s and then 0.2 s more show none, and the next 0.3 s (6 s in all) flashes again. After 6
	/// s more, 85 units is too far, but 75 flashes.
	/// </summary>
	[Fact]
	public void SpeedCameraWaitsSixSecondsAndIgnoresSlowOrFarPlayers()
	{
		Map();
		Transform player = Find<Transform>("Player");
		RadarFlash flash = Obj("Radar", player.position + Vector3.right * 50f).AddComponent<RadarFlash>();
		flash.gameObject.AddComponent<AudioSource>();
		flash.white = flash.gameObject.AddComponent<LensFlare>();
		Func<float, float, float, bool> pass = (dist, speed, seconds) =>
		{
			player.position = flash.transform.position + Vector3.right * dist;
			player.GetComponent<Rigidbody>().velocity = Vector3.forward * speed;
			Host.Run(seconds);
			return flash.enableFlash;
		};
		Assert.False(pass(50f, 30f, 0.5f));
		Assert.True(pass(50f, 40f, 0.1f));
		Assert.False(pass(50f, 40f, 5.5f) || pass(50f, 40f, 0.2f));
		Assert.True(pass(50f, 40f, 0.3f));
		Host.Run(6f);
		Assert.False(pass(85f, 40f, 0.2f));
		Assert.True(pass(75f, 40f, 0.1f));
	}
}
