/*
 * Setting changed applies maxSpeed to the helicopter controller on the next frame and then clears
 * the flag.
 */
using UnityEngine;

public class changeMaxSpeed : MonoBehaviour
{
	public HelicopterController helicontroll;

	public float maxSpeed;

	public  bool changed;

	void Update()
	{
		if(changed == true)
		{
			helicontroll.FORWARD_MAXSPEED=maxSpeed;
			helicontroll.ChangeAllMaxspeed();

			changed = false;
		}
	}
}
