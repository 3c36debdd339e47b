using UnityEngine;

/// <summary>
/// On the player, for ManageMission: stops the copter and makes it whole again.
/// </summary>
public class PlayerMoveCopter2 : MonoBehaviour
{
	private Rigidbody myRigidbody;
	private HelicopterController myControl;

	void Awake()
	{
		myRigidbody = GetComponent<Rigidbody>();
		myControl = GetComponent<HelicopterController>();
	}

	public void Reset()
	{
		myRigidbody.velocity = Vector3.zero;
		myRigidbody.angularVelocity = Vector3.zero;
	}

	public void Repair()
	{
		myControl.setCan();
	}
}
