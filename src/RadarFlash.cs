/*
 * Fires a lens-flare flash with a sound when the player's car comes within 80 units at a speed
 * above 32, at most once every six seconds.
 */
using UnityEngine;

public class RadarFlash : MonoBehaviour {
	public LensFlare white;
	private float timeFlash;
	public float maxBright = 15f;
	public bool enableFlash = false;
	private float lastTimeFlash = 6f;
	private CarPhysics myCar;
	private Transform thisTransform;
	private Transform myPlayer;
	private int sensFlash = 1;

	void Start () {
		myCar = (CarPhysics)GameObject.Find("Player").GetComponent(typeof(CarPhysics));
		myPlayer = myCar.transform;
		thisTransform = transform;

		// Setting this far in the past keeps the six-second cooldown from blocking the first
		// flash.
		lastTimeFlash = -1000f;
	}

	void Update ()
	{
		if (enableFlash)
		{
			// timeFlash rises at 10 per second to 1.5 and then falls back. Brightness is clamped,
			// so it holds at full from 1 to 1.5.
			timeFlash += Time.deltaTime * 10f * sensFlash;
			if (timeFlash > 1.5f)
			{
				sensFlash = -1;
			}
			else if (timeFlash < 0f)
			{
				enableFlash = false;
			}
			
			white.brightness = maxBright * Mathf.Clamp01(timeFlash);
		}

		if (Time.time - lastTimeFlash < 6f || Config.refreshObjectQuality)
			return;
		
		if (myCar.Speed > 32f)
		{
			float dist = GarnonoUtils.DistanceFast(myPlayer.position, thisTransform.position);
			if (dist < 80f)
			{
				activeFlash ();
			}
		}
	}

	public void activeFlash ()
	{
		lastTimeFlash = Time.time;
		enableFlash = true;
		sensFlash = 1;
		timeFlash = 0;

		GetComponent<AudioSource>().Play ();
	}
}
