using UnityEngine;

/// <summary>
/// On the player: holds the copter under its speed limit, stops its sounds, and loses the mission
/// on a hard crash.
/// </summary>
public class HelicopterController : MonoBehaviour
{
	// Applied by ChangeAllMaxspeed, in m/s.
	public float FORWARD_MAXSPEED = 50;

	// A collision faster than this, in m/s, crashes the copter.
	public float crashSpeed = 15;

	public bool CanCrash = true;

	private Rigidbody myRigidbody;
	private float maxSpeed;
	private bool isCrashed = false;

	void Awake()
	{
		myRigidbody = GetComponent<Rigidbody>();
		ChangeAllMaxspeed();
	}

	void FixedUpdate()
	{
		if(myRigidbody.velocity.magnitude > maxSpeed)
		{
			myRigidbody.velocity = Vector3.ClampMagnitude(myRigidbody.velocity, maxSpeed);
		}
	}

	public void ChangeAllMaxspeed()
	{
		maxSpeed = FORWARD_MAXSPEED;
	}

	public void StopSounds()
	{
		foreach(AudioSource source in GetComponents<AudioSource>())
		{
			source.Stop();
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if(isCrashed || !CanCrash)
			return;

		if(Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady)
			return;

		if(collision.relativeVelocity.magnitude > crashSpeed)
		{
			// Crashes once: setCan arms it again when the copter is repaired or play retried.
			isCrashed = true;
			StopSounds();
			GameObject.Find("Missions").GetComponent<ManageMission>().LostMission();
		}
	}

	public void setCan()
	{
		isCrashed = false;
	}

	/// <summary>
	/// The mission starts in the air, so play begins at once without waiting for a first move.
	/// </summary>
	public void StartAir()
	{
		Config.Step = Config.stepInGame;
	}
}
