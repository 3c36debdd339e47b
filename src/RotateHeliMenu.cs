using UnityEngine;

/// <summary>
/// Spins up to four rotor transforms. The first and third turn about local Y at 200 degrees per
/// second times CoefPale1. The second turns about negative Z, and the fourth about X, at 300 times
/// CoefPale2. The third and fourth are skipped when unassigned.
/// </summary>
public class RotateHeliMenu : MonoBehaviour
{
	private float rotateDegree1;
	private float rotateDegree2;

	private float rotateDegree3;
	private float rotateDegree4;

	private float RotarSpeed1 = 200f;
	private float RotarSpeed2 = 300f;

	private Vector3 OriginalRotate1;
	private Vector3 OriginalRotate2;

	private Vector3 OriginalRotate3;
	private Vector3 OriginalRotate4;

	public Transform transform1;
	public Transform transform2;
	public Transform transform3;
	public Transform transform4;

	public float CoefPale1 = 1f;
	public float CoefPale2 = 1f;


	void Start ()
	{
		OriginalRotate1 = transform1.localEulerAngles;
		OriginalRotate2 = transform2.localEulerAngles;

		rotateDegree1 = OriginalRotate1.y;
		// OriginalRotate3 and OriginalRotate4 keep their zero defaults, so the third and fourth
		// rotors spin from a zero base orientation.
		rotateDegree3 = OriginalRotate3.y;
	}
	void Update ()
	{
		rotateDegree1 += RotarSpeed1 * Time.deltaTime * CoefPale1;
		
		// Wrapping keeps each angle below 360 plus one frame's step, so the values never grow
		// without bound.
		if (rotateDegree1 > 360)
		{
			rotateDegree1 -= 360;
		}
		
		rotateDegree2 += RotarSpeed2 * Time.deltaTime * CoefPale2;
		
		if (rotateDegree2 > 360)
		{
			rotateDegree2 -= 360;
		}
		
		rotateDegree3 += RotarSpeed1 * Time.deltaTime * CoefPale1;
		
		if (rotateDegree3 > 360)
		{
			rotateDegree3 -= 360;
		}
		
		rotateDegree4 += RotarSpeed2 * Time.deltaTime * CoefPale2;
		
		if (rotateDegree4 > 360)
		{
			rotateDegree4 -= 360;
		}

		transform1.localRotation = Quaternion.Euler(OriginalRotate1.x, rotateDegree1, OriginalRotate1.z);
		transform2.localRotation = Quaternion.Euler(OriginalRotate2.x, OriginalRotate2.y, -rotateDegree2);
		if (transform3)
			transform3.localRotation = Quaternion.Euler(OriginalRotate3.x, rotateDegree3, OriginalRotate3.z);
		if (transform4)
			transform4.localRotation = Quaternion.Euler(rotateDegree4, OriginalRotate4.y, OriginalRotate4.z);
	}
}
