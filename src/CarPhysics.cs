using UnityEngine;

/// <summary>
/// On the player: measures its speed, keeps the distance and top-speed records, starts play on the
/// first move, and loses the mission when the copter falls in the water.
/// </summary>
public class CarPhysics : MonoBehaviour
{
	// In m/s; the menu shows it times Config.SpeedAdjust as km/h.
	public float Speed;

	private Rigidbody myRigidbody;
	private bool isFailedWater = false;

	// Above this speed in m/s the copter has moved, which starts play.
	private const float speedFirstMove = 1f;

	void Awake()
	{
		myRigidbody = GetComponent<Rigidbody>();
	}

	void FixedUpdate()
	{
		Speed = myRigidbody.velocity.magnitude;

		// Every respawn or retry passes through step 1 or 5, so a new loss in the water can
		// count again.
		if(Config.Step == Config.stepInGame || Config.Step == Config.stepInGameButNotReady)
		{
			isFailedWater = false;
		}

		if(Config.Step == Config.stepInGameButNotReady && Speed > speedFirstMove)
		{
			Config.Step = Config.stepInGame;
		}

		if(Config.Step == Config.stepInGame)
		{
			if(Speed > Config.MaxSpeed)
			{
				Config.MaxSpeed = Speed;
			}

			// From speed, not from positions, so a respawn does not count as distance.
			Config.DistanceKM += Speed * Time.fixedDeltaTime / 1000f;
		}
	}

	public void FailedWater()
	{
		if(isFailedWater)
			return;

		isFailedWater = true;
		GameObject.Find("Missions").GetComponent<ManageMission>().LostMission();
	}
}
