using UnityEngine;

public class SinRotate : MonoBehaviour
{
	private Transform thisTransform;

	private float timeX = 0f;

	private float startAngleY = 0f;
	public float HzX = 1f;
	public float DistX = 45f;

	void Start ()
	{
		thisTransform = transform;
		startAngleY = transform.eulerAngles.y;
	}
	
	void Update ()
	{
		timeX += Time.deltaTime * HzX;
		// Wrapping keeps the phase within 0..2π so float precision holds over long sessions.
		if (timeX > 2f * Mathf.PI)
		{
			timeX -= 2f*Mathf.PI;
		}

		// DistX 45 swings ±45 degrees around startAngleY. HzX 1 gives a period of 2π, about 6.3 seconds.
		float angleY = (Mathf.Sin(timeX) * DistX)+startAngleY;

		Vector3 angles = thisTransform.localEulerAngles;
		angles.y = angleY;
		thisTransform.localEulerAngles = angles;
	}
}
