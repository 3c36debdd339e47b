/*
 * Checks small behaviour scripts on bodies, rockets, rotors, lights, billboards, debug helpers and
 * the Java bridge. Each test builds bare objects, steps the Host loop by exact amounts and
 * compares velocities, angles, colours, objects and log lines. Put adds the optional Rigidbody
 * before the script, so the body is already there when the script is attached. Launch arms a
 * homing rocket toward a fresh target object. Most tests first start the Menu scene or open the
 * map so a scene and its Player exist, and Near and R absorb float noise in the comparisons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BodyTests : Play
{
	static GameObject Map()
	{
		OpenMap();
		return GameObject.Find("Player");
	}

	static T Put<T>(string name, bool body = false) where T : Component
	{
		GameObject go = new GameObject(name);
		if (body) go.AddComponent<Rigidbody>();
		return go.AddComponent<T>();
	}

	static readonly Color Warn = new Color(1f, 0f, 0f);

	/// <summary>
	/// Rounds to the nearest whole number, so a brightness of 5.98 compares as 6.
	/// </summary>
	static float R(float f) { return (float)System.Math.Round(f); }

	static Rigidbody Body(Component c) { return c.GetComponent<Rigidbody>(); }

	/// <summary>
	/// Compares by distance, so the tolerance bounds the whole vector difference and not each axis.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True((expected - actual).magnitude < tolerance, expected + " != " + actual);
	}

	/// <summary>
	/// Both turn rates are 5, and the Boom object is the explosion that the rocket copies, which
	/// shows up later as Boom(Clone).
	/// </summary>
	static Rocket Launch(Vector3 target)
	{
		GameObject boom = new GameObject("Boom");
		Rocket rocket = Put<Rocket>("Rocket", true);
		rocket.rocketExplosion = boom.transform;
		rocket.isTeteChercheuse = true;
		rocket.VitesseChercheuseX = rocket.VitesseChercheuseY = 5f;
		rocket.currentTarget = new GameObject("Target").transform;
		rocket.currentTarget.position = target;
		return rocket;
	}

	/// <summary>
	/// Cosine of the angle between the rocket's forward and the direction to its target. The 0.995
	/// threshold used below means within about 5.7 degrees.
	/// </summary>
	static float Aim(Rocket r)
	{
		return Vector3.Dot(r.transform.forward, (r.currentTarget.position - r.transform.position).normalized);
	}

	/// <summary>
	/// The border with X 1, Z -1 and force 50 leaves the player moving at (1,0,-1) after three
	/// steps. The crate falls at 0.16 after one 0.02 s step, which is 8 units per second per second
	/// in all. The held body turns dynamic when the player hits it.
	/// </summary>
	[Fact]
	public void BodiesArePushedPulledReleasedBoostedCappedAndRocketsHome()
	{
		GameObject player = Map();
		Collider hull = player.GetComponent<Collider>();

		RepousseLimite border = Put<RepousseLimite>("Limit");
		border.X = 1; border.Z = -1; border.force = 50f;
		Host.Step();
		border.SendMessage("OnTriggerStay", hull);
		Host.Steps(3);
		Near(new Vector3(1f, 0f, -1f), Body(hull).velocity);

		AddGravity heavy = Put<AddGravity>("Crate", true);
		BeginKine held = Put<BeginKine>("Held", true);
		Body(held).isKinematic = true;
		held.SendMessage("OnCollisionEnter", new Collision(hull, Vector3.one));
		Host.Step(0.02f);
		Near(new Vector3(0f, -0.16f, 0f), Body(heavy).velocity);
		Assert.False(Body(held).isKinematic);

		// Pressing E makes the jumper rise at 6. Pressing N fires the impulse nitro along its
		// forward, which a 90 degree yaw turns to +x, so it moves at 10.
		EVP.RigidbodyImpulse jump = Put<EVP.RigidbodyImpulse>("Jumper", true);
		VehicleNitro nitro = Put<VehicleNitro>("Car", true);
		nitro.mode = VehicleNitro.Mode.Impulse;
		nitro.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Host.PressKey(KeyCode.E);
		Host.PressKey(KeyCode.N);
		Near(new Vector3(0f, 6f, 0f), Body(jump).velocity);
		Near(new Vector3(10f, 0f, 0f), Body(nitro).velocity);

		// The cap set to 5 clamps a speed of 40 along z down to 5 on the next step and clears
		// changed.
		changeMaxSpeed cap = Put<changeMaxSpeed>("Cap");
		cap.helicontroll = player.GetComponent<HelicopterController>();
		cap.maxSpeed = 5f;
		cap.changed = true;
		Host.Step();
		Body(hull).velocity = new Vector3(0f, 0f, 40f);
		Host.Step();
		Near(new Vector3(0f, 0f, 5f), Body(hull).velocity);
		Assert.False(cap.changed);

		Rocket rocket = Launch(new Vector3(100f, 0f, 0f));
		Host.Run(1.5f);
		Assert.True(Aim(rocket) > 0.995f, "aim " + Aim(rocket));
	}

	/// <summary>
	/// A prop that is not the player leaves both the border and the held body untouched. Holding N
	/// for a second brings the continuous nitro to about 5 along z. An impulse press then leaves
	/// that capped velocity unchanged.
	/// </summary>
	[Fact]
	public void BodiesIgnoreOtherLayersAndNitroKeepsItsModeAndCap()
	{
		Map();
		Collider prop = new GameObject("Prop").AddComponent<Collider>();
		RepousseLimite border = Put<RepousseLimite>("Limit");
		border.X = 1; border.force = 50f;
		BeginKine held = Put<BeginKine>("Held", true);
		Body(held).isKinematic = true;
		Host.Step();
		border.SendMessage("OnTriggerStay", prop);
		held.SendMessage("OnCollisionEnter", new Collision(prop, Vector3.one));
		Host.Step();
		Assert.Equal(Vector3.zero, Body(GameObject.Find("Player").transform).velocity);
		Assert.True(Body(held).isKinematic);

		VehicleNitro nitro = Put<VehicleNitro>("Car", true);
		nitro.maxVelocity = 5f;
		Host.Key(KeyCode.N, true);
		Host.Run(1f);
		Vector3 capped = Body(nitro).velocity;
		Near(new Vector3(0f, 0f, 5f), capped, 0.21f);
		nitro.mode = VehicleNitro.Mode.Impulse;
		Host.Key(KeyCode.N, false);
		Host.PressKey(KeyCode.N);
		Assert.Equal(capped, Body(nitro).velocity);
	}

	/// <summary>
	/// The target is behind and above the rocket. Within 2.5 s the rocket faces it and climbs with
	/// forward.y above 0.2. A layer 0 trigger is ignored, while a layer 12 one destroys the rocket
	/// and spawns Boom(Clone). A collision and a Life of 0.5 s end two more rockets, for three
	/// explosions in all.
	/// </summary>
	[Fact]
	public void RocketHomesBehindAndAboveAndBlowsUpOnHitsTriggersAndAge()
	{
		Scenes.Start("Menu");
		Rocket rocket = Launch(new Vector3(-60f, 40f, -60f));
		Host.Run(2.5f);
		Assert.True(Aim(rocket) > 0.995f, "aim " + Aim(rocket));
		Assert.True(rocket.transform.forward.y > 0.2f);

		Collider other = new GameObject("Zone").AddComponent<Collider>();
		rocket.SendMessage("OnTriggerEnter", other);
		Assert.False(rocket == null);
		other.gameObject.layer = 12;
		rocket.SendMessage("OnTriggerEnter", other);
		Host.Step();
		Assert.True(rocket == null);
		Assert.NotNull(GameObject.Find("Boom(Clone)"));

		Rocket hit = Launch(Vector3.forward);
		hit.isTeteChercheuse = false;
		Host.Step();
		hit.SendMessage("OnCollisionEnter", new Collision(other, Vector3.one));
		Rocket old = Launch(Vector3.forward);
		old.Life = 0.5f;
		Host.Run(0.6f);
		Assert.True(hit == null && old == null);
		Assert.Equal(3, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Boom(Clone)"));
	}

	/// <summary>
	/// One 0.1 s step turns each part to the angles below. After setSpeedAbs(100), the model gains
	/// another 10 degrees in the next 0.1 s. The steering wheel reaches 150 degrees at full
	/// steering.
	/// </summary>
	[Fact]
	public void RotorsAndSpinnersTurnAtTheirRatesInOneFrame()
	{
		Scenes.Start("Menu");
		RotateY fan = Put<RotateY>("Fan");
		RotationModel model = Put<RotationModel>("Model");
		model.setSpeed(-700f);
		RotationWheel wheel = Put<RotationWheel>("Wheel");
		SinRotate sway = Put<SinRotate>("Sway");
		sway.HzX = 5f * Mathf.PI;
		GameObject car = new GameObject("Kart");
		EVP.VehicleController drive = car.AddComponent<EVP.VehicleController>();
		drive.steerAngle = drive.maxSteerAngle;
		EVP.VehicleVisuals visuals = car.AddComponent<EVP.VehicleVisuals>();
		visuals.steeringWheel = new GameObject("SteeringWheel").transform;
		Host.Step(0.1f);
		Near(new Vector3(0f, 20f, 0f), GameObject.Find("MainRotor").transform.localEulerAngles);
		Near(new Vector3(0f, 0f, 330f), GameObject.Find("TailRotor").transform.localEulerAngles);
		Near(new Vector3(0f, 50f, 0f), fan.transform.eulerAngles);
		Near(new Vector3(0f, 10f, 0f), model.transform.eulerAngles);
		Near(new Vector3(6f, 0f, 0f), wheel.transform.eulerAngles);
		Near(new Vector3(0f, 45f, 0f), sway.transform.eulerAngles);
		Near(new Vector3(0f, 0f, 150f), visuals.steeringWheel.localEulerAngles);
		model.setSpeedAbs(100f);
		Host.Step(0.1f);
		Near(new Vector3(0f, 20f, 0f), model.transform.eulerAngles);
	}

	/// <summary>
	/// The first step is π/30 s long. After it, the sign shows the warning colour, the three lights
	/// sit at 6, 3 and 0, and the rings that started at heights 10 and 50 are at 89 and 29. The
	/// siren plays one of its two clips at volume 0.47. The LOD switches between billboard, nothing
	/// and mesh.
	/// </summary>
	[Fact]
	public void LightsBlinkPulseAndRingsFallAndSirensPlay()
	{
		Scenes.Start("Menu");
		Clignote sign = Put<Renderer>("Sign").gameObject.AddComponent<Clignote>();
		sign.colorWarn = Warn;
		Gyrophare gyro = Put<Gyrophare>("Gyro");
		gyro.red = Put<LensFlare>("Red");
		gyro.white = Put<LensFlare>("White");
		gyro.blue = Put<LensFlare>("Blue");
		Siren siren = Put<AudioSource>("Siren").gameObject.AddComponent<Siren>();
		siren.a = new[] { new AudioClip(), new AudioClip() };
		Beacon beacon = Put<Beacon>("Beacon");
		beacon.maxY = 100f;
		foreach (float y in new[] { 10f, 50f })
		{
			BeaconRing ring = Put<BeaconRing>("Ring");
			ring.transform.SetParent(beacon.transform);
			ring.transform.position = new Vector3(0f, y, 0f);
		}
		BillboardOne lod = Put<BillboardOne>("Lod");
		lod.theMesh = new GameObject("Mesh");
		lod.theBB = new GameObject("BB");

		Host.Step(Mathf.PI / 30f);
		Color Sign() { return sign.GetComponent<Renderer>().material.color; }
		Assert.Equal(Warn, Sign());
		Assert.Equal(new[] { 6f, 3f, 0f }, new[] { gyro.red, gyro.white, gyro.blue }.Select(f => R(f.brightness)));
		Assert.Equal(new[] { 89f, 29f }, beacon.GetComponentsInChildren<BeaconRing>().Select(r => R(r.transform.position.y)));
		AudioSource horn = siren.GetComponent<AudioSource>();
		Assert.Equal(0.47f, horn.volume);
		siren.Play();
		Assert.True(horn.isPlaying && siren.a.Contains(horn.clip));
		siren.Stop();
		Assert.False(horn.isPlaying);
		lod.SetBB();
		Assert.True(!lod.theMesh.activeSelf && lod.theBB.activeSelf);
		lod.SetNO();
		Assert.False(lod.theMesh.activeSelf || lod.theBB.activeSelf);
		lod.SetMESH();
		Assert.True(lod.theMesh.activeSelf && !lod.theBB.activeSelf);

		// One second later the sign is white, and 0.6 s after that it is back to the warning
		// colour.
		Host.Run(1f);
		Assert.Equal(Color.white, Sign());
		Host.Run(0.6f);
		Assert.Equal(Warn, Sign());
	}

	/// <summary>
	/// Both billboards take the camera's forward and up. The second singleton is destroyed, and the
	/// spark outlives 2.9 s but not 3.1 s. Reloading Menu removes the billboard but keeps Keep and
	/// the first singleton, which stays the Instance.
	/// </summary>
	[Fact]
	public void BillboardsFaceTheCameraAndObjectsLiveAsLongAsTold()
	{
		Scenes.Start("Menu");
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.transform.rotation = Quaternion.Euler(20f, 70f, 10f);
		Transform bill = Put<BillBoard>("Bill").transform, look = Put<BillboardLook>("Look").transform;
		DestroyTime spark = Put<DestroyTime>("Spark");
		Put<DontDestroy>("Keep");
		MyUnitySingleton first = Put<MyUnitySingleton>("Single");
		MyUnitySingleton second = Put<MyUnitySingleton>("Single");
		Host.Run(2.9f);
		foreach (Transform t in new[] { bill, look })
		{
			Near(cam.transform.forward, t.forward);
			Near(cam.transform.up, t.up);
		}
		Assert.True(second == null && spark != null);
		Host.Run(0.2f);
		Assert.True(spark == null);
		Application.LoadLevel("Menu");
		Host.Step();
		Assert.True(bill == null && GameObject.Find("Keep") != null && first != null);
		Assert.Same(first, MyUnitySingleton.Instance);
	}

	/// <summary>
	/// setWarning(true) restarts the cycle at white, which lasts past 0.55 s, with the warning
	/// colour by 0.65 s. After setWarning(false) the sign stays white. SetActive(false) disables
	/// the gyro and its light and leaves the brightness as it was.
	/// </summary>
	[Fact]
	public void BlinkerRestartsItsCycleAndSwitchedOffLightsStayOff()
	{
		Scenes.Start("Menu");
		Clignote sign = Put<Renderer>("Sign").gameObject.AddComponent<Clignote>();
		sign.colorWarn = Warn;
		Gyrophare gyro = Put<Gyrophare>("Gyro");
		gyro.red = Put<LensFlare>("Red");
		Host.Run(0.5f);
		Color Sign() { return sign.GetComponent<Renderer>().material.color; }
		sign.setWarning(true);
		Assert.Equal(Color.white, Sign());
		Host.Run(0.55f);
		Assert.Equal(Color.white, Sign());
		Host.Run(0.1f);
		Assert.Equal(Warn, Sign());
		sign.setWarning(false);
		gyro.SetActive(false);
		float bright = gyro.red.brightness;
		Host.Run(2f);
		Assert.Equal(Color.white, Sign());
		Assert.False(gyro.enabled || gyro.red.enabled);
		Assert.Equal(bright, gyro.red.brightness);
	}

	/// <summary>
	/// Opening the pause screen saves the distance, top speed and fuel. The fuel check allows it to
	/// drop slightly below 300.
	/// </summary>
	[Fact]
	public void UiShownSavesDistanceSpeedAndFuel()
	{
		Map();
		Config.DistanceKM = 12.5f;
		Config.MaxSpeed = 80f;
		Find<ToolBoard>("ToolBoard").FillFuelCL = 300f;
		PauseButton();
		Assert.NotNull(GameObject.Find("PauseUI"));
		Assert.Equal(12.5f, PlayerPrefs.GetFloat("distancekm"));
		Assert.Equal(80f, PlayerPrefs.GetFloat("maxspeed"));
		Assert.InRange(PlayerPrefs.GetFloat("fuel"), 299.9f, 300f);
	}

	/// <summary>
	/// Entering the garage sends messages 999 and 666. Each is logged, together with the bridge's
	/// exception, which mentions JNI. The quit request is logged, but no SendMsg_exit line follows.
	/// </summary>
	[Fact]
	public void JavaBridgeFailsOffAPhoneAndIsLogged()
	{
		Scenes.Start("Menu");
		Host.Step();
		Scenes.Click("btGarage");
		Host.Step();
		Assert.Equal("Garage", Application.loadedLevelName);
		foreach (string msg in new[] { "999", "666" })
		{
			Assert.Contains("SendMsgToAndroid u3dToJava_msg and msg is " + msg, Host.Log);
			Assert.Contains(Host.Log, l => l.StartsWith("gmst_sendMsgToAndroid=" + msg + "=") && l.Contains("JNI"));
		}
		bradaTia.gm__2.lz_gmst_SendMessageToJava(null, "Main Camera", "Quit");
		Assert.Contains("SendMsgToAndroid u3dToJava_exit and msg is ", Host.Log);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("SendMsg_exit"));
	}

	/// <summary>
	/// The path is built from the root down, and a Text component is appended as
	/// ----Text-&gt;content. The anchor numbers 5 and 9 give MiddleCenter and LowerRight, so they
	/// count the nine anchors from 1. Missing objects and missing Text components are logged as
	/// failures.
	/// </summary>
	[Fact]
	public void DebugHelpersReportPathsTextsScriptsAndKeys()
	{
		Scenes.Start("Menu");
		GameObject menu = GameObject.Find("UIMenu"), label = menu.transform.Find("btPlay/Text").gameObject;
		Assert.Equal("Canvas/UIMenu/btPlay/Text----Text->Play", bradaTia.gm.gmst_getThePath(label));
		Assert.Equal("Canvas/UIMenu", bradaTia.gm__1.gmst_getThePath(menu));
		bradaTia.gm__2.gmst_findChangeText2(null, "KMtext", "42", 5);
		bradaTia.gm.gmst_findChangeText2(menu, "btPlay/Text", "Fly", 9);
		bradaTia.gm__1.gmst_findChangeText2(null, "Nope", "x");
		bradaTia.gm__1.gmst_findChangeText2(menu, "btPlay", "x");
		Assert.Equal(TextAnchor.MiddleCenter, Find<Text>("KMtext").alignment);
		Assert.Equal("Fly", label.GetComponent<Text>().text);
		Assert.Equal(TextAnchor.LowerRight, label.GetComponent<Text>().alignment);
		Assert.Contains("gMi_findChangeText-->fail-->no GameOBJ-->Nope", Host.Log);
		Assert.Contains("gMi_findChangeText-->fail-->no Text-->btPlay", Host.Log);
		bradaTia.gm__2.lz_gmst_GetTextFromChild(menu);
		bradaTia.gm.lz_gmst_GetTextFromChild(GameObject.Find("MainRotor"));
		Assert.Contains("Lz_Ugui_gm_GetTextFromChild  Query completed, 9 locations found", Host.Log);
		Assert.Contains("Lz_Ugui_gm_GetTextFromChild  Sorry I Can't Find Text with this GameObj", Host.Log);
		GameObject script = GameObject.Find("Menu46");
		foreach (System.Action<GameObject> listScripts in new System.Action<GameObject>[] { bradaTia.gm.gmst_getGameObjectScript, bradaTia.gm__1.gmst_getGameObjectScript, bradaTia.gm__2.gmst_getGameObjectScript })
		{
			Host.Log.Clear();
			listScripts(script);
			Assert.Contains("Ugui_getGameObjectScript-->Menu46 (Menu46)", Host.Log);
		}

		// With X held for 180 frames, gmst_keydown has not fired by frame 59 and fires once in
		// all, while gmst_keydownX runs on every frame.
		int fired = 0, held = 0;
		Host.Key(KeyCode.X, true);
		for (int i = 1; i <= 180; i++)
		{
			Host.Step();
			bradaTia.gm__2.gmst_keydown(() => fired++);
			bradaTia.gm.gmst_keydownX(() => held++);
			if (i == 59) Assert.Equal(0, fired);
		}
		Assert.Equal(1, fired);
		Assert.Equal(180, held);
	}

	/// <summary>
	/// Values are checked to two decimal places, including angles wrapped from plus or minus 4π,
	/// where 4π + π/6 gives 0.5.
	/// </summary>
	[Fact]
	public void FastSineAndCosineWrapAnyAngle()
	{
		Scenes.Start("Menu");
		Assert.Equal(1f, CosSinFast.Sine(Mathf.PI / 2f), 2);
		Assert.Equal(-1f, CosSinFast.Cose(Mathf.PI), 2);
		Assert.Equal(-1f, CosSinFast.Sine(-Mathf.PI / 2f), 2);
		Assert.Equal(0.5f, CosSinFast.Sine(4f * Mathf.PI + Mathf.PI / 6f), 2);
		Assert.Equal(1f, CosSinFast.Cose(-4f * Mathf.PI), 2);
	}
}
