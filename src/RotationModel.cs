/*
 * Rotates the object about direction at speed degrees per second.
 */
using UnityEngine;

public class RotationModel : MonoBehaviour
{

	private Transform thisTransform;
	public Vector3 direction = new Vector3(0.0f, 1.0f, 0.0f);
	public float speed = 1.0f;
	public float initSpeed = 800f;

	void Awake()
	{
		thisTransform = transform;
	}

	void Update()
	{
		thisTransform.Rotate(direction, speed * Time.deltaTime);
	}

	public void setSpeed(float s)
	{
		// The argument is added to initSpeed, so setSpeed(200) gives 1000 degrees per second.
		speed = initSpeed + s;
	}

	public void setSpeedAbs(float s)
	{
		speed = s;
	}
}
