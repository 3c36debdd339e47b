using UnityEngine;

/// <summary>
/// Drives a car (AIMain) toward a goal through its Rigidbody, on the flat (XZ).
/// </summary>
public class AIMoveToPoint : MonoBehaviour
{
	// In m/s.
	public float speed = 15;

	private Rigidbody myRigidbody;

	// Turn rate in degrees per second.
	private const float turnSpeed = 120f;

	void Awake()
	{
		myRigidbody = GetComponent<Rigidbody>();
	}

	/// <summary>
	/// Turns toward the goal and drives forward; returns the distance still to go in XZ.
	/// </summary>
	public float go(Vector3 goal)
	{
		Vector3 toGoal = goal - transform.position;
		toGoal.y = 0;
		float dist = toGoal.magnitude;

		if(dist > 0.01f)
		{
			Vector3 euler = transform.eulerAngles;
			float goalYaw = Mathf.Atan2(toGoal.x, toGoal.z) * Mathf.Rad2Deg;
			euler.y = Mathf.MoveTowardsAngle(euler.y, goalYaw, turnSpeed * Time.deltaTime);
			transform.eulerAngles = euler;
		}

		// Forward on the flat; the vertical speed is kept so gravity still acts.
		Vector3 forward = transform.forward;
		forward.y = 0;
		Vector3 velocity = forward.normalized * speed;
		velocity.y = myRigidbody.velocity.y;
		myRigidbody.velocity = velocity;

		return dist;
	}

	public void Stop()
	{
		myRigidbody.velocity = Vector3.zero;
	}
}
