/*
 * Spins the object about its Y axis at 500 degrees per second, because Start overrides the
 * inspector speed.
 */
using UnityEngine;

public class RotateY : MonoBehaviour {
	private Transform thisTransform;
	public float rotationSpeedInit = 400f;
	private Vector3 rotation;

	void Start () {
		rotationSpeedInit = 500f;
		rotation = new Vector3 (0, rotationSpeedInit, 0);
		thisTransform = transform;
	}

	void Update () {
		thisTransform.Rotate(rotation * Time.deltaTime);
	}
}
