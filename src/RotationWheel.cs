/*
 * Spins the object about its local X axis at a fixed 60 degrees per second.
 */
using UnityEngine;

public class RotationWheel : MonoBehaviour
{
	private Transform thisTransform;
	private Vector3 direction = new Vector3(1.0f, 0.0f, 0.0f);
	private float speed = 60.0f;

	void Awake()
	{
		thisTransform = transform;
	}

	void Update()
	{
		thisTransform.Rotate(direction, speed * Time.deltaTime);
	}
}
