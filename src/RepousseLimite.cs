using UnityEngine;

/// <summary>
/// Pushes the Rigidbody of the object named "Player" along X and Z, scaled by force, while a
/// layer-8 collider stays in this trigger.
/// </summary>
public class RepousseLimite : MonoBehaviour {
	public int X;
	public int Z;

	public float force;

	private Rigidbody playerRigidbody;

	void Start () {
		playerRigidbody = GameObject.Find ("Player").GetComponent<Rigidbody>();
	}

	public bool activeRepousse;

	void FixedUpdate () {
		if (activeRepousse)
		{
			playerRigidbody.GetComponent<Rigidbody>().AddForce(X * force, 0f, Z * force, ForceMode.Acceleration);
			// The flag is cleared every physics step, so the push lasts only while OnTriggerStay
			// keeps setting it.
			activeRepousse = false;
		}
	}

	void OnTriggerStay (Collider other) {
		if(other.gameObject.layer == 8)
		{
			activeRepousse = true;
		}
	}
}
