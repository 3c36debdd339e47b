using UnityEngine;

public class SinRotate : MonoBehaviour
{
	private Transform thisTransform;

	private float timeX = 0f;

	private float Init = 0f;
	public float HzX = 1f;
	public float DistX = 45f;

	void Start ()
	{
		thisTransform = transform;
		Init = transform.eulerAngles.y;
	}
	
	void Update ()
	{
		timeX += Time.deltaTime * HzX;
		// Wrapping keeps the phase within 0..2π so float precision holds over long sessions.
		if (timeX > 2f * Mathf.PI)
		{
			timeX -= 2f*Mathf.PI;
		}

		// DistX 45 swings ±45 degrees around Init. HzX 1 gives a period of 2π, about 6.3 seconds.
		float posX = (Mathf.Sin(timeX) * DistX)+Init;

		Vector3 tpos = thisTransform.localEulerAngles;
		tpos.y = posX;
		thisTransform.localEulerAngles = tpos;
	}
}
